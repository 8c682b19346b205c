/*
 * Reads, writes, checks and deletes files under the app directory that FileUtils reports, and
 * reads packaged Android assets. Each disk operation resolves its relative name through
 * GetFullPath before FileUtils touches the disk. Errors inside the operations are logged and
 * swallowed, so callers get an empty array, false or nothing at all. An empty name makes SaveFile,
 * Delete and IsFileExists throw DormevelException, but Get answers it with an empty array.
 */
using System;
using System.IO;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.App;

namespace Dormevel.Mobile.Droid.DL.Managers
{
    class FileSystemManager : IFileSystemManager
    {
        private const string Caller = nameof(FileSystemManager);

        private ILogger _logger;

        public FileSystemManager(ILogger logger)
        {
            _logger = logger;
        }

        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        #region IFileSystemManager implementation
        /// <summary>
        /// The error tag carries the name and byte count, for example SaveFile(a.txt, byte[12]),
        /// and shows an empty count when fileData is null.
        /// </summary>
        public void SaveFile(string filename, byte[] fileData)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new DormevelException();
            }

            try
            {
                var path = GetFullPath(filename);
                FileUtils.SaveFile(path, fileData);
            }
            catch (Exception ex)
            {
                _logger.Error(
                    $"{Caller}.{nameof(SaveFile)}({filename}, byte[{fileData?.Length}])",
                    ex.Message, ex);
            }

        }

        /// <summary>
        /// With fromBundle set, the name is opened as an asset path exactly as given, not joined to
        /// the app directory. A file missing on disk gives an empty array, not null.
        /// </summary>
        public byte[] Get(string filename, bool fromBundle)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return new byte[0];
            }

            try
            {
                if (fromBundle) return GetContentFromAssets(filename);

                var path = GetFullPath(filename);
                if (FileUtils.IsFileExist(path))
                {
                    var result = FileUtils.LoadFile(path);
                    return result;
                }

                return new byte[0];
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
                return new byte[0];
            }
        }

        public void Delete(string filename)
        {
            // The debug line is written before validation, so an empty name is still logged before
            // the exception is thrown.
            var tag = $"{Caller}.{nameof(Delete)}({filename})";
            _logger.Debug(tag, string.Empty);
            if (string.IsNullOrEmpty(filename))
            {
                throw new DormevelException(nameof(filename));
            }

            try
            {
                var path = GetFullPath(filename);
                if (FileUtils.IsFileExist(path)) 
                    FileUtils.DeleteFile(path);
            }
            catch (Exception ex)
            {
                _logger.Error(tag, ex.Message, ex);
            }
        }

        public bool IsFileExists(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new DormevelException();
            }

            try
            {
                var path = GetFullPath(filename);
                return FileUtils.IsFileExist(path);
            }
            catch (Exception ex)
            {
                _logger.Error($"{Caller}.{nameof(IsFileExists)}({filename}])",
                    ex.Message, ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// If partialPath is rooted, Path.Combine returns it unchanged instead of joining it to the
        /// app directory.
        /// </summary>
        public string GetFullPath(string partialPath)
        {
            return Path.Combine(FileUtils.GetAppDirectory(), partialPath);
        }

        #region GetContentFromAssets
        private byte[] GetContentFromAssets(string filename)
        {
            var context = Android.App.Application.Context;
            var manager = context.Assets;
            using (BinaryReader br = new BinaryReader(manager.Open(filename)))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] bytes = new byte[4096];
                    int count;
                    // Copies the asset in 4096-byte chunks until Read returns 0. A 10,000-byte
                    // asset takes reads of 4096, 4096 and 1808 bytes before the final 0.
                    while ((count = br.Read(bytes, 0, bytes.Length)) != 0)
                        ms.Write(bytes, 0, count);
                    return ms.ToArray();
                }
            }
        }
        #endregion
    }
}
