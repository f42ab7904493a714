/*
 * Starts a Python FTP server and a Python web server on free loopback ports, both serving a fresh
 * temporary folder. The constructor waits until both ports accept connections. Dispose stops both
 * processes and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace AudioPod.Tests
{
    /// <summary>
    /// The library's servers on this machine for a test: an FTP server (pyftpdlib, anonymous,
    /// writable) and a web server (Python's http.server), both serving one folder.
    /// </summary>
    internal sealed class LibraryServers : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each instance its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "audiopod-library-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both ports are chosen by field initialisers, before the constructor body starts the
        /// servers on them.
        /// </summary>
        public readonly int FtpPort = FreePort();
        public readonly int WebPort = FreePort();
        private readonly Process ftp;
        private readonly Process web;

        public LibraryServers()
        {
            Directory.CreateDirectory(Folder);
            // -w lets the FTP server accept writes, and -d sets the served folder.
            ftp = Start("-m pyftpdlib -i 127.0.0.1 -p " + FtpPort + " -w -d " + Folder);
            web = Start("-m http.server " + WebPort + " --bind 127.0.0.1 --directory " + Folder);
            WaitFor(FtpPort);
            WaitFor(WebPort);
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is read back before the
        /// listener stops.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static Process Start(string arguments)
        {
            var start = new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            var process = Process.Start(start);
            // Empty handlers with asynchronous reads keep draining both output pipes, so a full
            // pipe does not block the server process.
            process.ErrorDataReceived += (sender, e) => { };
            process.OutputDataReceived += (sender, e) => { };
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            return process;
        }

        private static void WaitFor(int port)
        {
            // 100 attempts 50 ms apart give each server about 5 seconds to start listening.
            for (int attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
            throw new InvalidOperationException("no server on port " + port);
        }

        /// <summary>The workspace's settings pointed at this FTP server.</summary>
        public string Settings(string workspace)
        {
            // ServerFolder=/ puts books at the root of the served folder.
            return "Workspace=" + workspace + "\nServerHost=127.0.0.1\nServerPort=" + FtpPort + "\nServerFolder=/\n";
        }

        public void Dispose()
        {
            foreach (var process in new[] { ftp, web })
            {
                // Each process is killed, then given up to 2 seconds to exit before the folder is
                // deleted.
                if (!process.HasExited) process.Kill();
                process.WaitForExit(2000);
            }
            Directory.Delete(Folder, true);
        }
    }
}
