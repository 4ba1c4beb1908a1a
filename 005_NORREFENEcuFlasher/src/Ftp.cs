/*
 * Wraps an FtpLibrary connection, opened in the constructor, behind file and directory operations.
 * _root mirrors the server's current directory, so directory changes must go through
 * ChangeDirectory to stay in step. CreatePath builds nested directories one segment at a time and
 * then changes back to the directory it saved. Uploads first delete any file with the same name.
 */
using System;
using System.IO;

namespace NORREFEN.EcuFlasher
{
    public class Ftp : IFtp, IDisposable
    {
        private readonly string _host;
        private readonly string _user;
        private readonly string _password;
        /// <summary>
        /// Starts as "./" and is replaced or extended by ChangeDirectory.
        /// </summary>
        private string _root;

        private FtpLibrary _ftp;

        public Ftp(string host, string user, string password)
        {
            _host = host;
            _user = user;
            _password = password;
            _root = @"./";

            InitConnection();
        }

        private void InitConnection()
        {
            _ftp = new FtpLibrary(_host, _user, _password);
        }

        public void UploadFile(string file, string name)
        {
            RemoveFile(name);

            _ftp.OpenUpload(file, name);

            var prevProgress = -1;

            // Runs until DoUpload returns zero or less; each pass gives a percentage, e.g.
            // BytesTotal 512 of FileSize 2048 gives 25.
            while (_ftp.DoUpload() > 0)
            {
                var progress = (int) ((_ftp.BytesTotal*100)/_ftp.FileSize);

                if (prevProgress < progress)
                {
                    prevProgress = progress;
                }
            }
        }

        public bool ExistsDirectory(string directory)
        {
            var exists = false;

            foreach (var dir in _ftp.ListDirectories())
            {
                // Names are compared case-insensitively; an empty listing gives false.
                if (dir.ToString().ToLower() == directory.ToLower())
                    exists = true;
            }

            return exists;
        }

        public void CreatePath(string path)
        {
            var currentDir = _root;
            // Empty segments are dropped, so "\a\\b\" yields just "a" and "b".
            var paths = path.Split(new[] {@"\"}, StringSplitOptions.RemoveEmptyEntries);

            // Resets _root to "./" so the per-segment changes below build the tracked path from
            // that base.
            ChangeDirectory(@"./");

            for (var i = 0; i < paths.Length; i++)
            {
                var dir = paths[i];

                if (!ExistsDirectory(dir))
                    CreateDirectory(dir);

                ChangeDirectory(dir);
            }

            ChangeDirectory(currentDir);
        }

        public bool ExistsFile(string file)
        {
            var exists = false;

            foreach (var f in _ftp.ListFiles())
            {
                if (f.ToString().ToLower() == file.ToLower())
                    exists = true;
            }

            return exists;
        }

        public void CreateDirectory(string directory)
        {
            _ftp.MakeDir(directory);
        }

        public void ChangeDirectory(string path)
        {
            // A "./" path replaces the tracked path; anything else is appended, e.g. "./" plus "a"
            // gives "./a".
            if (path.StartsWith(@"./"))
                _root = path;
            else
                _root = Path.Combine(_root, path);

            _ftp.ChangeDir(path);
        }

        public void RemoveFile(string file)
        {
            // Removing a file absent from the current listing does nothing.
            if (!ExistsFile(file))
                return;

            _ftp.RemoveFile(file);
        }

        #region IDisposable

        public void Dispose()
        {
            InternalDispose(true);
            GC.SuppressFinalize(this);
        }

        private void InternalDispose(bool disposing)
        {
            if (!disposing) return;

            _ftp.Disconnect();
        }

        #endregion

    }
}
