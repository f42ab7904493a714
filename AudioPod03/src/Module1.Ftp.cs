/*
 * The FTP transfers of the library manager over Winsock: a passive-mode RETR of one file from the
 * manager's server (root/dir/file) into its local folder (dir/file), or a STOR of a local file
 * there, with the server's login and transfer timing kept.
 *
 * apFtpManager (52 bytes): +12 apServer*, +16 local folder (malloc'd C string), +20 the control
 * socket while a transfer runs (0 when idle), +24 status, +28 timeout in seconds, +32 fraction
 * done (double), +40 cancelled (byte), +44 the data socket, +48 ready.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private const uint InvalidSocket = 0xFFFFFFFFu;

    /// <summary>Stops the running transfer: marks it cancelled and closes its sockets.</summary>
    internal static void AbortFtpTransfer(apFtpManager* c, int reason)
    {
        ((sbyte*)((IntPtr)c + 40))[0] = 1;
        ((int*)((IntPtr)c + 24))[0] = reason;
        int data = ((int*)((IntPtr)c + 44))[0];
        if (data != 0)
        {
            ((int*)((IntPtr)c + 44))[0] = 0;
            closesocket((uint)data);
        }
    }

    /// <summary>
    /// Fetches file from the server's folder dir into the local folder, trying up to retries
    /// times. Returns 0 on success, else the last FTP reply code (or -1 where no server answered).
    /// </summary>
    internal static int FtpRetrieve(apFtpManager* c, sbyte* directory, sbyte* fileName, int retries)
    {
        return FtpTransfer(c, directory, fileName, null, retries);
    }

    /// <summary>Sends the local file to the server's folder dir as fileName; 0 on success, as FtpRetrieve.</summary>
    internal static int FtpStore(apFtpManager* c, sbyte* directory, sbyte* fileName, string localFile)
    {
        return FtpTransfer(c, directory, fileName, localFile, 3);
    }

    /// <summary>
    /// Runs a fetch (localFile null) or a store up to retries times; the status at +24 ends 1
    /// after an abort, 2 where no server answered, else 0 (a refused file is no failed connection).
    /// </summary>
    private static int FtpTransfer(apFtpManager* c, sbyte* directory, sbyte* fileName, string localFile, int retries)
    {
        // One transfer at a time: the workers and the window share the managers' sockets.
        lock (FtpLock)
        {
            return FtpTransferLocked(c, directory, fileName, localFile, retries);
        }
    }

    private static readonly object FtpLock = new object();

    private static int FtpTransferLocked(apFtpManager* c, sbyte* directory, sbyte* fileName, string localFile, int retries)
    {
        int result = -1;
        ((sbyte*)((IntPtr)c + 40))[0] = 0;
        for (int attempt = 0; attempt < retries; attempt++)
        {
            result = FtpTransferOnce(c, directory, fileName, localFile);
            if (result == 0 || ((sbyte*)((IntPtr)c + 40))[0] != 0)
            {
                break;
            }
        }
        ((int*)((IntPtr)c + 24))[0] = result == 0 ? 0 : ((sbyte*)((IntPtr)c + 40))[0] != 0 ? 1 : result < 0 ? 2 : 0;
        return result;
    }

    /// <summary>Fetches a book's file that the workspace lacks (books/NOLOT/name on the server) through the manager.</summary>
    static partial void FetchMissing(apFileManager* manager, string nolot, string name)
    {
        apFtpManager* ftp = manager == null ? null : (apFtpManager*)*(int*)((nint)manager + 32);
        if (ftp == null || *(int*)((nint)ftp + 12) == 0)
        {
            return;
        }
        sbyte* directory = NativeText(nolot);
        sbyte* file = NativeText(name);
        FtpRetrieve(ftp, directory, file, 2);
        free(file);
        free(directory);
    }

    /// <summary>Connects a TCP socket to host:port; InvalidSocket when it can't.</summary>
    internal static uint ConnectSocket(sbyte* host, int port, int timeoutSeconds)
    {
        WSAData data;
        WSAStartup(0x0101, &data);
        hostent* entry = gethostbyname(host);
        if (entry == null)
        {
            return InvalidSocket;
        }
        uint socket_ = socket(2, 1, 6);
        if (socket_ == InvalidSocket)
        {
            return InvalidSocket;
        }
        int timeout = timeoutSeconds * 1000;
        setsockopt(socket_, 0xFFFF, 0x1006, (sbyte*)&timeout, 4);
        setsockopt(socket_, 0xFFFF, 0x1005, (sbyte*)&timeout, 4);
        byte* address = stackalloc byte[16];
        for (int index = 0; index < 16; index++)
        {
            address[index] = 0;
        }
        *(ushort*)address = 2;
        *(ushort*)(address + 2) = htons((ushort)port);
        *(int*)(address + 4) = **(int**)*(int*)((byte*)entry + 12);
        if (connect(socket_, (sockaddr*)address, 16) != 0)
        {
            closesocket(socket_);
            return InvalidSocket;
        }
        return socket_;
    }

    /// <summary>Reads one FTP reply (its last line when it runs over several) and returns its code.</summary>
    private static int FtpReply(uint control, out string text)
    {
        System.Text.StringBuilder reply = new System.Text.StringBuilder();
        sbyte one;
        text = "";
        while (true)
        {
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            while (recv(control, &one, 1, 0) == 1 && one != '\n')
            {
                if (one != '\r')
                {
                    line.Append((char)(byte)one);
                }
            }
            if (line.Length == 0)
            {
                return -1;
            }
            string current = line.ToString();
            if (current.Length >= 4 && char.IsDigit(current[0]) && current[3] == ' ')
            {
                text = current;
                return int.Parse(current.Substring(0, 3), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    private static int FtpCommand(uint control, string command, out string text)
    {
        sbyte* line = NativeText(command + "\r\n");
        send(control, line, (int)strlen(line), 0);
        free(line);
        return FtpReply(control, out text);
    }

    private static int FtpTransferOnce(apFtpManager* c, sbyte* directory, sbyte* fileName, string localFile)
    {
        apServer* server = (apServer*)((int*)((IntPtr)c + 12))[0];
        if (server == null || GetDnsName(server) == null || fileName == null)
        {
            return -1;
        }
        int port = GetPort(server) > 0 ? GetPort(server) : 21;
        int timeout = Math.Max(((int*)((IntPtr)c + 28))[0], 10);
        uint started = GetTickCount();
        uint control = ConnectSocket(GetCString(GetDnsName(server)), port, timeout);
        if (control == InvalidSocket)
        {
            AddHeavyPenalty(server);
            return -1;
        }
        ((int*)((IntPtr)c + 20))[0] = (int)control;
        ((double*)((IntPtr)c + 32))[0] = 0.0;
        string text;
        int code = FtpReply(control, out text);
        if (code == 220)
        {
            code = FtpCommand(control, "USER anonymous", out text);
        }
        if (code == 331)
        {
            code = FtpCommand(control, "PASS audiopod@", out text);
        }
        if (code == 230)
        {
            RecordResponseTime(server, (int)(GetTickCount() - started));
            code = FtpCommand(control, "TYPE I", out text);
        }
        string folder = (GetRootDir(server) == null ? "" : ManagedText(GetCString(GetRootDir(server)))).TrimEnd('/');
        string sub = ManagedText(directory).Trim('/');
        string path = folder + "/" + (sub.Length > 0 ? sub + "/" : "") + ManagedText(fileName);
        if (localFile != null && code == 200)
        {
            // A store may need its folder; a folder that is there already answers 550.
            FtpCommand(control, "MKD " + folder + "/" + sub, out text);
        }
        long size = 0;
        if (code == 200 && localFile == null && FtpCommand(control, "SIZE " + path, out text) == 213)
        {
            long.TryParse(text.Substring(4).Trim(), out size);
        }
        uint data = InvalidSocket;
        if (code == 200)
        {
            code = FtpCommand(control, "PASV", out text);
            System.Text.RegularExpressions.Match numbers = System.Text.RegularExpressions.Regex.Match(text, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
            if (code == 227 && numbers.Success)
            {
                sbyte* host = NativeText(string.Join(".", numbers.Groups[1].Value, numbers.Groups[2].Value, numbers.Groups[3].Value, numbers.Groups[4].Value));
                data = ConnectSocket(host, int.Parse(numbers.Groups[5].Value) * 256 + int.Parse(numbers.Groups[6].Value), timeout);
                free(host);
            }
        }
        int result = code;
        if (data != InvalidSocket)
        {
            ((int*)((IntPtr)c + 44))[0] = (int)data;
            started = GetTickCount();
            code = FtpCommand(control, (localFile == null ? "RETR " : "STOR ") + path, out text);
            result = code;
            if (code == 150 || code == 125)
            {
                result = localFile == null ? ReceiveFile(c, data, System.IO.Path.Combine(sub, ManagedText(fileName)), size) : SendFile(c, data, localFile, out size);
                if (((int*)((IntPtr)c + 44))[0] != 0)
                {
                    ((int*)((IntPtr)c + 44))[0] = 0;
                    closesocket(data);
                }
                int done = FtpReply(control, out text);
                if (result == 0 && done != 226)
                {
                    result = done;
                }
                if (result == 0)
                {
                    RecordRequestLatency(server, (int)(GetTickCount() - started), (int)size);
                }
                else
                {
                    AddMediumPenalty(server);
                }
            }
            else if (((int*)((IntPtr)c + 44))[0] != 0)
            {
                ((int*)((IntPtr)c + 44))[0] = 0;
                closesocket(data);
            }
        }
        FtpCommand(control, "QUIT", out text);
        closesocket(control);
        ((int*)((IntPtr)c + 20))[0] = 0;
        return result;
    }

    /// <summary>Sends the local file through the data socket and closes it; 0 once all has gone.</summary>
    private static int SendFile(apFtpManager* c, uint data, string localFile, out long size)
    {
        byte[] content = System.IO.File.ReadAllBytes(localFile);
        size = content.Length;
        int sent = 0;
        fixed (byte* bytes = content)
        {
            while (sent < content.Length && ((sbyte*)((IntPtr)c + 40))[0] == 0)
            {
                int count = send(data, (sbyte*)bytes + sent, Math.Min(8192, content.Length - sent), 0);
                if (count <= 0)
                {
                    break;
                }
                sent += count;
                ((double*)((IntPtr)c + 32))[0] = (double)sent / Math.Max(1, content.Length);
            }
        }
        if (((int*)((IntPtr)c + 44))[0] != 0)
        {
            ((int*)((IntPtr)c + 44))[0] = 0;
            closesocket(data);
        }
        return sent == content.Length ? 0 : -1;
    }

    /// <summary>Writes what the data socket sends to fileName under the local folder; 0 once all has come.</summary>
    private static int ReceiveFile(apFtpManager* c, uint data, string fileName, long size)
    {
        sbyte* folder = (sbyte*)((int*)((IntPtr)c + 16))[0];
        string target = System.IO.Path.Combine(ManagedText(folder), fileName);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
        string partial = target + ".part";
        sbyte* name = NativeText(partial);
        sbyte* mode = NativeText("wb");
        _iobuf* file = fopen(name, mode);
        free(mode);
        free(name);
        if (file == null)
        {
            return -1;
        }
        sbyte* buffer = stackalloc sbyte[8192];
        long received = 0;
        int read;
        while ((read = recv(data, buffer, 8192, 0)) > 0)
        {
            fwrite(buffer, 1u, (uint)read, file);
            received += read;
            if (size > 0)
            {
                ((double*)((IntPtr)c + 32))[0] = Math.Min(1.0, (double)received / size);
            }
        }
        fclose(file);
        bool complete = ((sbyte*)((IntPtr)c + 40))[0] == 0 && read == 0 && (size <= 0 || received == size);
        if (!complete)
        {
            System.IO.File.Delete(partial);
            return -1;
        }
        if (System.IO.File.Exists(target))
        {
            System.IO.File.Delete(target);
        }
        System.IO.File.Move(partial, target);
        ((double*)((IntPtr)c + 32))[0] = 1.0;
        return 0;
    }
}
