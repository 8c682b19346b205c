/*
 * Declares an empty contract, so implementers need supply no members.
 */
namespace Dormevel.Mobile.Core.BL.ABTesting.Contracts
{
	public interface IConfigRegistry
	{
	}
}
