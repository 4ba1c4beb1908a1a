using System;
using System.IO;
using System.Windows.Forms;

namespace NORREFEN.Data.PowerboxManagement.Ftp
{
    /// <summary>
    /// This class is used to access the FTP server of a Powerbox 3G.
    /// </summary>
	public static class FtpFileManagement
	{
        /// <summary>
        /// The default anonymous FTP server user name.
        /// </summary>
        public const string AnonymousCredentialsUser = "anonymous";
        /// <summary>
        /// The default anonymous FTP server password.
        /// </summary>
        public const string AnonymousCredentialsPassword = "anonymous@anonymous.org";
        /// <summary>
        /// The Powerbox 3G remote directory for the complete configuration.
        /// </summary>
        public const string ConfigRemoteDirectory = "cfg:";

        /// <summary>
        /// This event will be raised during download files. Value of propertz
        /// <see cref="ProgressChangedEventArgs.ProgressPercentage"/> is between
        /// 0 .. 100.
        /// </summary>
        public static event EventHandler<ProgressChangedEventArgs> DownloadFiles_ProgressChanged;

	    /// <summary>
		///   	<para>
        /// This function returns all file names in the specified directory.
        ///   </para> 
		///</summary>
		/// 
		/// <param name="host">
		 ///   Host name or address of the FTP server. 
		 ///</param>
        /// 
        /// <param name="dir">
         ///   Remote directory.
         ///</param>
        ///   
        /// <returns>
		 ///   	<para>
		 ///   String array with all file or null in case of an error.
         /// 
		 ///   </para> 
		///</returns>
        /// 
        /// <exception cref="ArgumentNullException">
       ///	        <para>
       ///   host or dir is null (Nothing in Visual Basic) or empty.
       /// 
       ///   </para> 
       ///</exception>
		public static string[] ListFiles(string host, string dir)
		{
            // An empty string is reported with ArgumentNullException as well, matching the
            // documented contract.
            if (String.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            if (String.IsNullOrEmpty(dir))
                throw new ArgumentNullException("dir");

            string[] toReturn;
            FtpClient ftpClient = new FtpClient();

            // Any failure in connecting, changing directory or listing is swallowed. Callers must
            // therefore check for a null result rather than catch exceptions.
            try
            {
                ftpClient.Connect(host, "anonymous", "anonymous");

                ftpClient.ChangeDir(dir);

                System.Collections.ArrayList files = ftpClient.GetFileList();

                // The list comes back as an untyped ArrayList, and it is converted to a string
                // array for callers.
                toReturn = (String[])files.ToArray(typeof(String));
            }
            catch
            {
                // A null result here means an error occurred. It is distinct from an empty array,
                // which means the directory has no files.
                toReturn = null;
            }
            finally
            {
                // Disconnect runs on every path, including the early return from the catch block,
                // so the connection is closed whether or not the work succeeded.
                if (ftpClient != null)
                {
                    ftpClient.Disconnect();
                    ftpClient = null;
                }
            }

            return toReturn;
        }

        /// <summary>
        ///   	<para>
        /// This function downloads one remote file and save it to the path
        /// passed in <paramref name="localFile"/>.
        /// This function requires that the remote files and the local path
        /// must already exist, i.e. the IP Tool will not try to create it.
        ///   </para> 
		///</summary>
		/// 
		/// <param name="host">
		 ///   Host name or address of the FTP server. 
        /// </param>
        /// 
        /// <param name="dir">
         ///   Remote directory.
         /// </param>
         /// 
         /// <param name="remoteFile">
         ///   Remote file, i.e. "DataConf.cfg".
         /// </param>
         /// 
         /// <param name="localFile">
         ///   Local file name with path, i.e. 
		 /// @"D:\MyFtpPath\DataConf.cfg"
         ///</param>
        /// 
        /// <returns>
		 ///   	<para>
		 ///  true in case of success, false in case of an error.
         /// 
		 ///   </para> 
		///</returns>
        /// 
        /// <exception cref="ArgumentNullException">
       ///	        <para>
       ///   host, dir, remoteFile or localFile is null (Nothing in Visual 
       ///   Basic) or empty.
       /// 
       ///   </para> 
       ///</exception>
		public static bool DownloadFile(string host, string dir, 
            string remoteFile, string localFile)
		{
            if (String.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            if (String.IsNullOrEmpty(dir))
                throw new ArgumentNullException("dir");

            if (String.IsNullOrEmpty(remoteFile))
                throw new ArgumentNullException("remoteFile");

            if (String.IsNullOrEmpty(localFile))
                throw new ArgumentNullException("localFile");

            FtpClient ftpClient = new FtpClient();

            // Any exception from connecting or transferring becomes a false result. The argument
            // checks above still throw, because they run before the try block.
            try 
            {
                ftpClient.Connect(host, "admin", "1234");

				ftpClient.ChangeDir(dir);

                ftpClient.OpenDownload(remoteFile, localFile);

                // DoDownload is called repeatedly until it returns 0, which marks the end of the
                // transfer.
                while (true)
                {
                    if (ftpClient.DoDownload() == 0)
                        break;
                }
            }
            catch
            {
                // The return inside catch still runs the finally block before the method exits.
                return false;
            }
            finally
            {
                if (ftpClient != null)
                {
                    ftpClient.Disconnect();
                    ftpClient = null;
                }
            }

            return true;
		}

        /// <summary>
        ///   	<para>
        /// This function downloads multiple remote files and save it to the 
        /// paths passed in <paramref name="localFiles"/>.
        /// This function requires that the remote files and the local path
        /// must already exist, i.e. the IP Tool will not try to create it.
        ///   </para> 
		///</summary>
		/// 
		/// <param name="host">
		 ///   Host name or address of the FTP server. 
        /// </param>
        /// 
        /// <param name="dir">
         ///   Remote directory.
         /// </param>
         /// 
         /// <param name="remoteFiles">
         ///   Remote files, i.e. "DataConf.cfg".
         /// </param>
         /// 
         /// <param name="localFiles">
         ///   Local file names with path, i.e. 
		 ///   @"D:\MyFtpPath\DataConf.cfg"
         ///</param>
        /// 
        /// <returns>
		 ///   	<para>
		 ///  true in case of success, false in case of an error.
         /// 
		 ///   </para> 
		///</returns>
        /// 
        /// <exception cref="ArgumentNullException">
       ///	        <para>
       ///   host, dir, remoteFiles or localFiles is null (Nothing in Visual 
       ///   Basic) or empty.
       /// 
       ///   </para> 
       /// 
       ///   <para>
       ///	        <exception cref="ArgumentOutOfRangeException">
       ///   remoteFiles and localFiles arrays must have the same length.  
       ///   </exception>
       /// 
       ///</exception>
		public static bool DownloadFiles(string host, string dir, string[] remoteFiles, string[] localFiles)
		{
            if (String.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            if (String.IsNullOrEmpty(dir))
                throw new ArgumentNullException("dir");

            // Only null is rejected here. An empty array is accepted, and the loop then downloads
            // nothing and returns true.
            if (remoteFiles == null)
                throw new ArgumentNullException("remoteFiles");

            if (localFiles == null)
                throw new ArgumentNullException("localFiles");

            // This check is made before connecting, so a mismatch never opens a connection.
            if (remoteFiles.Length != localFiles.Length)
                throw new ArgumentOutOfRangeException("remoteFiles", 
                    "remoteFiles and localFiles arrays must have the same length");

            FtpClient ftpClient = new FtpClient();

            try
            {
                ftpClient.Connect(host, "admin", "user");

				ftpClient.ChangeDir(dir);

                for (int i = 0; i < remoteFiles.Length; i++)
                {
                    // Files are paired by index, which is why both arrays must have the same
                    // length. All files go through one connection and one directory change. A
                    // failure on any file returns false, and files already written stay on disk.
                    ftpClient.OpenDownload(remoteFiles[i], localFiles[i]);

                    // Each download call transfers one part of the file. A return of 0 means the
                    // file is complete, so the loop runs until the whole file has been written.
                    while (true)
                    {
                        if (ftpClient.DoDownload() == 0)
                            break;
                    }

                    // The handler is copied to a local so that a subscriber removed on another
                    // thread between the null check and the call cannot cause a
                    // NullReferenceException. The sender is null because the event is static.
                    EventHandler<ProgressChangedEventArgs> handler = DownloadFiles_ProgressChanged;
                    if (handler != null)
                        handler(null, 
                            new ProgressChangedEventArgs((int)(100f / remoteFiles.Length * i)));
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (ftpClient != null)
                {
                    ftpClient.Disconnect();
                    ftpClient = null;
                }
            }

            return true;
		}

        /// <summary>
        ///   	<para>
        /// This function uploads a file by the specified remote file name.
        ///   </para> 
		///</summary>
		/// 
		/// <param name="host">
		 ///   Host name or address of the FTP server. 
        /// </param>
        /// 
        /// <param name="dir">
         ///   Remote directory.
         /// </param>
         /// 
         /// <param name="remoteFile">
         ///   Remote file name without path.
         /// </param>
         /// 
         /// <param name="localFile">
         ///   Local path with file name to upload.
         ///</param>
        /// 
        /// <returns>
		 ///   	<para>
		 ///  true in case of success, false in case of an error.
         /// 
		 ///   </para> 
		///</returns>
        /// 
        /// <exception cref="ArgumentNullException">
       ///	        <para>
       ///   host, dir, remoteFile or localFile is null (Nothing in Visual 
       ///   Basic) or empty.
       /// 
       ///   </para> 
       ///   
        /// <exception cref="FileNotFoundException">
        ///	        <para>
        ///   localFile not found.
        /// 
        ///   </para> 
		public static bool UploadFile(string host, string dir, 
            string remoteFile, string localFile)
		{
            if (String.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            if (String.IsNullOrEmpty(dir))
                throw new ArgumentNullException("dir");

            if (String.IsNullOrEmpty(remoteFile))
                throw new ArgumentNullException("remoteFile");

            if (String.IsNullOrEmpty(localFile))
                throw new ArgumentNullException("localFile");

            // The local file is checked before connecting. A missing source therefore throws
            // instead of returning false, and no connection is made.
            if (!File.Exists(localFile))
                throw new FileNotFoundException("File not found", localFile);

            FtpClient ftpClient = new FtpClient();

            bool success;

            try
            {
                ftpClient.Connect(host, "admin", "1234");

                ftpClient.ChangeDir(dir);

                ftpClient.OpenUpload(localFile, remoteFile);

                // The upload runs in parts until DoUpload returns 0.
                while (true)
                {
                    if (ftpClient.DoUpload() == 0)
                        break;
                }

                // The success flag is set only after the transfer loop ends without an exception.
                success = true;
            }
            catch
            {
                success = false;
            }
            finally
            {
                if (ftpClient != null)
                {
                    ftpClient.Disconnect();
                    ftpClient = null;
                }
            }

            return success;
		}

        /// <summary>
        ///   	<para>
        /// This function deletes the remote file <paramref name="remoteFile"/>
        /// in the specified directory.
        ///   </para> 
		///</summary>
		/// 
		/// <param name="host">
		 ///   Host name or address of the FTP server. 
        /// </param>
        /// 
        /// <param name="dir">
         ///   Remote directory.
         /// </param>
         /// 
         /// <param name="remoteFile">
         ///   Remote file name without path.
         ///</param>
        /// 
        /// <returns>
		 ///   	<para>
		 ///  true in case of success, false in case of an error.
         /// 
		 ///   </para> 
		///</returns>
        /// 
        /// <exception cref="ArgumentNullException">
       ///	        <para>
       ///   host, dir or remoteFile is null (Nothing in Visual 
       ///   Basic) or empty.
       /// 
       ///   </para> 
		public static bool DeleteFile(string host, string dir, string remoteFile)
		{
            if (String.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            if (String.IsNullOrEmpty(dir))
                throw new ArgumentNullException("dir");

            if (String.IsNullOrEmpty(remoteFile))
                throw new ArgumentNullException("remoteFile");

            FtpClient ftpClient = new FtpClient();

            bool success;

            try
            {
                ftpClient.Connect(host, "admin", "1234");

                ftpClient.ChangeDir(dir);

                ftpClient.RemoveFile(remoteFile);

                success = true;
            }
            catch (Exception ex)
            {
                // The server reply for a missing file is treated as success, so deleting a file
                // that is already gone reports true. The match is exact and ordinal, so a reply
                // with different wording or case counts as failure.
                if (String.Compare(ex.Message, "550 File not found.", StringComparison.Ordinal) == 0)
                    success = true;
                else
                    success = false;
            }
            finally
            {
                if (ftpClient != null)
                {
                    ftpClient.Disconnect();
                    ftpClient = null;
                }
            }

            return success;
		}


        /// <summary>
        ///   	<para>
        /// This function deletes all remote files <paramref name="remoteFiles"/>
        /// in the specified directory.
        ///   </para> 
		///</summary>
		/// 
		/// <param name="host">
		 ///   Host name or address of the FTP server. 
        /// </param>
        /// 
        /// <param name="dir">
         ///   Remote directory.
         /// </param>
         /// 
         /// <param name="remoteFiles">
         ///   Remote file names without path.
         ///</param>
        /// 
        /// <returns>
		 ///   	<para>
		 ///  true in case of success, false in case of an error.
         /// 
		 ///   </para> 
		///</returns>
        /// 
        /// <exception cref="ArgumentNullException">
       ///	        <para>
       ///   host, dir or remoteFiles is null (Nothing in Visual 
       ///   Basic) or empty.
       /// 
       ///   </para> 
		public static bool DeleteFiles(string host, string dir, string[] remoteFiles)
		{
            if (String.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            if (String.IsNullOrEmpty(dir))
                throw new ArgumentNullException("dir");

            if (remoteFiles == null)
                throw new ArgumentNullException("remoteFiles");

            FtpClient ftpClient = new FtpClient();

            bool success;

            try
            {
                // The working directory applies to every file in the array, so all names are taken
                // as relative to dir.
                ftpClient.Connect(host, "admin", "user");

                ftpClient.ChangeDir(dir);

                success = true;

                // An empty array still connects and changes directory, then returns true without
                // removing anything.
                for (int i = 0; i < remoteFiles.Length; i++)
                {
                    // Each removal has its own try block, so one failing file does not stop the
                    // remaining files from being tried.
                    try
                    {
                        ftpClient.RemoveFile(remoteFiles[i]);
                    }
                    catch (Exception ex)
                    {
                        // A missing file counts as already deleted. Any other error clears the
                        // flag, and once cleared it stays false for the rest of the loop.
                        if (String.Compare(ex.Message, "550 File not found.", StringComparison.Ordinal) == 0)
                            success = success && true;
                        else
                            success = success && false;
                    }
                }
            }
            catch
            {
                // A failure while connecting or changing directory overrides the per-file result.
                success = false;
            }
            finally
            {
                if (ftpClient != null)
                {
                    ftpClient.Disconnect();
                    ftpClient = null;
                }
            }

            return success;
		}

        /// <summary>
        ///   	<para>
        /// This function opens the FTP manager.
        ///   </para> 
		///</summary>
		public static void ShowFtpManager(IWin32Window owner)
		{
			string strDefaultAddress = null;

            // Set the device address from the last form
		    using (var objConn = new FormConnectionDetails())
		    {
                // If the connection dialog is cancelled, the file manager is never opened.
                if (objConn.ShowDialog(owner) != DialogResult.OK)
                    return;

                // The address is read before the connection form is disposed at the end of the
                // using block.
                strDefaultAddress = objConn.DeviceAddress;
		    }

			using (var objFtp = new FormFtpManager())
			{
                // Set the device address from the last form
				objFtp.DeviceAddress = strDefaultAddress;
				// The manager is shown modally, so this method returns only after the user closes
				// it.
				objFtp.ShowDialog(owner); 
			}
        }
		
	}
}
