// Stand-in for the FTP client library that NORREFEN.Data.PowerboxManagement.Ftp.FtpFileManagement
// (003) calls; the library is not in the repository and no registry serves it. It has the members
// FtpFileManagement calls, written from that caller, and does the work with the framework's
// FtpWebRequest: every request logs in with the credentials given to Connect, so the current folder
// is kept here and put into each request's URI. A refused request throws an exception whose message
// is the server's reply (for example "550 No such file or directory."). The host may carry a port
// ("127.0.0.1:2121").
using System;
using System.Collections;
using System.IO;
using System.Net;

public class FtpClient
{
    private const int BlockSize = 8192;

    private string host;
    private NetworkCredential credentials;
    private string currentDirectory = string.Empty;

    private Stream source;
    private Stream target;
    private FtpWebRequest request;
    private WebResponse response;

    /// <summary>Logs in; throws when the server refuses the login.</summary>
    public void Connect(string host, string user, string password)
    {
        this.host = host;
        credentials = new NetworkCredential(user, password);
        currentDirectory = string.Empty;
        Execute(CreateRequest(DirectoryUri(currentDirectory), WebRequestMethods.Ftp.PrintWorkingDirectory));
    }

    /// <summary>
    /// Changes the current folder ("/..." from the login folder, anything else from the current
    /// one); the folder must exist on the server.
    /// </summary>
    public void ChangeDir(string dir)
    {
        string folder = dir.StartsWith("/") ? dir.Trim('/') : (currentDirectory + "/" + dir).Trim('/');
        Execute(CreateRequest(DirectoryUri(folder), WebRequestMethods.Ftp.PrintWorkingDirectory));
        currentDirectory = folder;
    }

    /// <summary>Names of the entries of the current folder.</summary>
    public ArrayList GetFileList()
    {
        var names = new ArrayList();
        using (var reply = Send(CreateRequest(DirectoryUri(currentDirectory), WebRequestMethods.Ftp.ListDirectory)))
        using (var reader = new StreamReader(reply.GetResponseStream()))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Some servers list a name with the folder in front of it.
                line = line.Trim();
                if (line.Length > 0)
                    names.Add(line.Substring(line.LastIndexOf('/') + 1));
            }
        }
        return names;
    }

    /// <summary>Starts downloading the remote file of the current folder into the local file; DoDownload moves it.</summary>
    public void OpenDownload(string remoteFile, string localFile)
    {
        Close();
        request = CreateRequest(FileUri(remoteFile), WebRequestMethods.Ftp.DownloadFile);
        response = Send(request);
        source = response.GetResponseStream();
        target = File.Create(localFile);
    }

    /// <summary>Moves the next block of the open download and returns its size; 0 when the file is complete.</summary>
    public long DoDownload()
    {
        if (source == null)
            return 0;
        var buffer = new byte[BlockSize];
        int count = source.Read(buffer, 0, buffer.Length);
        if (count > 0)
        {
            target.Write(buffer, 0, count);
            return count;
        }
        Close();
        return 0;
    }

    /// <summary>Starts uploading the local file to the remote name in the current folder; DoUpload sends it.</summary>
    public void OpenUpload(string localFile, string remoteFile)
    {
        Close();
        source = File.OpenRead(localFile);
        request = CreateRequest(FileUri(remoteFile), WebRequestMethods.Ftp.UploadFile);
        request.ContentLength = source.Length;
        target = request.GetRequestStream();
    }

    /// <summary>Sends the next block of the open upload and returns its size; 0 when the server has taken the file.</summary>
    public long DoUpload()
    {
        if (source == null)
            return 0;
        var buffer = new byte[BlockSize];
        int count = source.Read(buffer, 0, buffer.Length);
        if (count > 0)
        {
            target.Write(buffer, 0, count);
            return count;
        }
        target.Close();
        target = null;
        var upload = request;
        Close();
        // The server's reply to the transfer; a refused upload throws here.
        Execute(upload);
        return 0;
    }

    public void RemoveFile(string remoteFile)
    {
        Execute(CreateRequest(FileUri(remoteFile), WebRequestMethods.Ftp.DeleteFile));
    }

    /// <summary>Ends the session; a transfer that is not finished is dropped.</summary>
    public void Disconnect()
    {
        if (target != null && request != null && response == null)
            request.Abort();
        Close();
    }

    private void Close()
    {
        source?.Dispose();
        target?.Dispose();
        response?.Dispose();
        source = null;
        target = null;
        response = null;
        request = null;
    }

    private Uri DirectoryUri(string folder)
    {
        return new Uri(FolderPath(folder));
    }

    private Uri FileUri(string name)
    {
        return new Uri(FolderPath(currentDirectory) + Uri.EscapeDataString(name));
    }

    private string FolderPath(string folder)
    {
        var path = "ftp://" + host + "/";
        foreach (var part in folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            path += Uri.EscapeDataString(part) + "/";
        return path;
    }

    private FtpWebRequest CreateRequest(Uri uri, string method)
    {
        var ftp = (FtpWebRequest)WebRequest.Create(uri);
        ftp.Method = method;
        ftp.Credentials = credentials;
        ftp.UseBinary = true;
        ftp.UsePassive = true;
        ftp.KeepAlive = false;
        ftp.Proxy = null;
        return ftp;
    }

    private static void Execute(FtpWebRequest ftp)
    {
        using (Send(ftp))
        {
        }
    }

    /// <summary>The server's reply; a refusal becomes an exception with the reply as its message.</summary>
    private static WebResponse Send(FtpWebRequest ftp)
    {
        try
        {
            return ftp.GetResponse();
        }
        catch (WebException ex)
        {
            var reply = ex.Response as FtpWebResponse;
            if (reply == null)
                throw;
            string message = reply.StatusDescription == null ? ex.Message : reply.StatusDescription.Trim();
            reply.Close();
            throw new Exception(message, ex);
        }
    }
}
