// Stand-in for the Plugin.FilePicker Xamarin plugin (CrossFilePicker): picks the file that the
// device setting DORMEVEL_PICK_FILE names, else reports the pick as cancelled (null).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.FilePicker
{
	public static class CrossFilePicker
	{
		public static FilePickerImplementation Current { get; } = new FilePickerImplementation();
	}

	public class FilePickerImplementation
	{
		public Task<FileData> PickFile(string[] allowedTypes = null)
		{
			var path = Environment.GetEnvironmentVariable("DORMEVEL_PICK_FILE");
			return Task.FromResult(string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new FileData(path));
		}
	}

	public class FileData
	{
		private readonly string _path;

		public FileData(string path)
		{
			_path = path;
		}

		public string FileName => Path.GetFileName(_path);

		public Stream GetStream()
		{
			return File.OpenRead(_path);
		}
	}
}
