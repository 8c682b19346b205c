/*
 * Declares a single operation: copying a string to the clipboard.
 */
namespace Dormevel.Mobile.Core.Utils.Clipboard.Contracts
{
	public interface IClipboard
	{
		void CopyString(string str);
	}
}
