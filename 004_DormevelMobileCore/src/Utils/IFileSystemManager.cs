namespace Dormevel.Mobile.Core.Utils
{
	/// <summary>
	/// Files kept in the app's storage (or read from the app bundle).
	/// </summary>
	public interface IFileSystemManager
	{
		string Combine(string path1, string path2);
		void SaveFile(string filename, byte[] fileData);
		byte[] Get(string filename, bool fromBundle = false);
		void Delete(string filename);
		bool IsFileExists(string filename);
		string GetFullPath(string partialPath);
	}
}
