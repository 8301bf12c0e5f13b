using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Tests
{
    public class UpdateTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public UpdateTests()
        {
            File.Copy(Path.Combine(Root, "Update/bin/Debug/net48/Update.exe"), Path.Combine(folder, "Update.exe"));
            File.Copy(Path.Combine(Root, "stubs/MainProgram/bin/Debug/net48/TermidroidNetwork.exe"), Path.Combine(folder, "TermidroidNetwork.exe"));
        }

        string RunUpdate(int port)
        {
            var info = new ProcessStartInfo("mono", "Update.exe") { WorkingDirectory = folder, RedirectStandardOutput = true };
            info.Environment["http_proxy"] = "http://127.0.0.1:" + port;
            var update = Process.Start(info);
            string output = update.StandardOutput.ReadToEnd();
            update.WaitForExit();
            return output;
        }

        [Fact]
        public void DownloadsListedFilesDeletesListAndStartsMainProgram()
        {
            string content = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(content, "a.txt"), "new text");
            byte[] binary = { 0, 1, 2, 255, 13, 10, 0 };
            File.WriteAllBytes(Path.Combine(content, "b.bin"), binary);
            File.WriteAllText(Path.Combine(content, "nodot"), "x");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "old text");
            File.WriteAllLines(Path.Combine(folder, "ForUPDATES.txt"), new[] { "header", "a.txt", "b.bin", "nodot" });
            File.Copy("/bin/sleep", Path.Combine(folder, "chromium"));
            var chromium = Process.Start(Path.Combine(folder, "chromium"), "120");

            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var server = Process.Start("mono", Path.Combine(Root, "stubs/ContentServer/bin/Debug/net48/ContentServer.exe") + " " + content + " " + port);
            try
            {
                for (int i = 0; ; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) when (i < 100) { System.Threading.Thread.Sleep(100); }
                }

                string output = RunUpdate(port);

                Assert.Equal("new text", File.ReadAllText(Path.Combine(folder, "a.txt")));
                Assert.Equal(binary, File.ReadAllBytes(Path.Combine(folder, "b.bin")));
                Assert.False(File.Exists(Path.Combine(folder, "nodot")));
                Assert.False(File.Exists(Path.Combine(folder, "ForUPDATES.txt")));
                Assert.Contains("Count files for Updates - 3", output);
                Assert.Contains("Main program started", output);
                Assert.True(chromium.WaitForExit(5000));
            }
            finally
            {
                server.Kill();
                if (!chromium.HasExited) chromium.Kill();
            }
        }

        [Fact]
        public void EmptyListDoesNothing()
        {
            File.WriteAllText(Path.Combine(folder, "ForUPDATES.txt"), "");

            Assert.Equal("", RunUpdate(0));
            Assert.True(File.Exists(Path.Combine(folder, "ForUPDATES.txt")));
        }
    }
}
