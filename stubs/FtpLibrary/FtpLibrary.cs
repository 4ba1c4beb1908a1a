// Stand-in for the FTP client library that the ECU flasher (005, NORREFEN.EcuFlasher.Ftp) calls; the
// library is not in the repository and no registry serves it. It has the members Ftp.cs calls, written
// from that caller, and does the work with the framework's FtpWebRequest: each call is one request
// that logs in with the given user, so the "current folder" is kept here and put into each request's
// URI. The host may carry a port ("127.0.0.1:2121").
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using NORREFEN.Common.Net;

public class FtpLibrary
{
    private const int BlockSize = 8192;

    private readonly string host;
    private readonly NetworkCredential credentials;

    // Folders below the login folder, from the top down.
    private readonly List<string> currentDirectory = new List<string>();

    private FileStream uploadSource;
    private FtpWebRequest uploadRequest;
    private Stream uploadTarget;

    public FtpLibrary(string host, string user, string password)
    {
        this.host = host;
        credentials = new NetworkCredential(user, password);
    }

    /// <summary>Bytes sent so far by the upload opened with OpenUpload.</summary>
    public long BytesTotal { get; private set; }

    /// <summary>Size of the local file of the upload opened with OpenUpload.</summary>
    public long FileSize { get; private set; }

    /// <summary>
    /// Changes the current folder. "./..." and "/..." start from the login folder, anything else
    /// from the current folder; "\" and "/" both separate folders and ".." goes up. The folder must
    /// exist on the server.
    /// </summary>
    public void ChangeDir(string path)
    {
        var folders = new List<string>(currentDirectory);
        if (path.StartsWith("./") || path.StartsWith(".\\") || path.StartsWith("/") || path.StartsWith("\\"))
            folders.Clear();

        foreach (var part in path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (part == ".")
                continue;
            if (part == "..")
            {
                if (folders.Count > 0)
                    folders.RemoveAt(folders.Count - 1);
                continue;
            }
            folders.Add(part);
        }

        // Listing the folder fails with a WebException when it does not exist.
        ReadLines(CreateRequest(DirectoryUri(folders), WebRequestMethods.Ftp.ListDirectory));

        currentDirectory.Clear();
        currentDirectory.AddRange(folders);
    }

    public void MakeDir(string directory)
    {
        Execute(CreateRequest(FileUri(directory), WebRequestMethods.Ftp.MakeDirectory));
    }

    public void RemoveFile(string file)
    {
        Execute(CreateRequest(FileUri(file), WebRequestMethods.Ftp.DeleteFile));
    }

    /// <summary>Names of the files in the current folder.</summary>
    public List<string> ListFiles()
    {
        return List(false);
    }

    /// <summary>Names of the folders in the current folder.</summary>
    public List<string> ListDirectories()
    {
        return List(true);
    }

    /// <summary>
    /// Starts uploading the local file to the given name in the current folder; DoUpload sends it.
    /// </summary>
    public void OpenUpload(string file, string remoteName)
    {
        CloseUpload();
        uploadSource = File.OpenRead(file);
        FileSize = uploadSource.Length;
        BytesTotal = 0;
        uploadRequest = CreateRequest(FileUri(remoteName), WebRequestMethods.Ftp.UploadFile);
        uploadRequest.ContentLength = FileSize;
        uploadTarget = uploadRequest.GetRequestStream();
    }

    /// <summary>
    /// Sends the next block of the open upload and returns its size; 0 when the file is sent and
    /// the server has taken it.
    /// </summary>
    public long DoUpload()
    {
        if (uploadSource == null)
            return 0;

        var buffer = new byte[BlockSize];
        int count = uploadSource.Read(buffer, 0, buffer.Length);
        if (count > 0)
        {
            uploadTarget.Write(buffer, 0, count);
            BytesTotal += count;
            return count;
        }

        uploadTarget.Close();
        uploadTarget = null;
        // The server's reply to the transfer; a refused upload throws here.
        Execute(uploadRequest);
        CloseUpload();
        return 0;
    }

    /// <summary>Ends the session: drops an upload that was not finished.</summary>
    public void Disconnect()
    {
        if (uploadTarget != null)
        {
            uploadRequest.Abort();
            uploadTarget = null;
        }
        CloseUpload();
    }

    private void CloseUpload()
    {
        uploadSource?.Dispose();
        uploadSource = null;
        uploadRequest = null;
    }

    private List<string> List(bool directories)
    {
        // The listing is read by NORREFEN.Common's parser (Unix and MS-DOS styles, lines ended
        // by CR LF).
        var listing = string.Join("\r\n", ReadLines(CreateRequest(DirectoryUri(currentDirectory), WebRequestMethods.Ftp.ListDirectoryDetails))) + "\r\n";
        var names = new List<string>();
        foreach (var style in new[] { FtpDirectoryListingStyle.Unix, FtpDirectoryListingStyle.Windows })
        {
            foreach (var entry in FtpDirectoryListing.Parse(listing, style))
            {
                if (entry.IsDirectory == directories && entry.Name != "." && entry.Name != "..")
                    names.Add(entry.Name);
            }
        }
        return names;
    }

    private Uri DirectoryUri(List<string> folders)
    {
        return new Uri(DirectoryPath(folders));
    }

    private Uri FileUri(string name)
    {
        return new Uri(DirectoryPath(currentDirectory) + Uri.EscapeDataString(name));
    }

    private string DirectoryPath(List<string> folders)
    {
        var path = "ftp://" + host + "/";
        foreach (var folder in folders)
            path += Uri.EscapeDataString(folder) + "/";
        return path;
    }

    private FtpWebRequest CreateRequest(Uri uri, string method)
    {
        var request = (FtpWebRequest)WebRequest.Create(uri);
        request.Method = method;
        request.Credentials = credentials;
        request.UseBinary = true;
        request.UsePassive = true;
        request.KeepAlive = false;
        request.Proxy = null;
        return request;
    }

    private static void Execute(FtpWebRequest request)
    {
        using (request.GetResponse())
        {
        }
    }

    private static List<string> ReadLines(FtpWebRequest request)
    {
        var lines = new List<string>();
        using (var response = request.GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                lines.Add(line);
        }
        return lines;
    }
}
