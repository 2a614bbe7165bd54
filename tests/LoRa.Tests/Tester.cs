/*
 * Starts a Python script as a child process that listens on a localhost UDP port, then sends it
 * one text command per datagram and reads back the trimmed reply. The constructor waits until the
 * process answers an identity query, and Dispose ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace LoRa.Tests
{
    // The tester stand-in (stubs/tester/tester.py) on 127.0.0.1 for one test; Ask() queries what it holds.
    public sealed class Tester : IDisposable
    {
        /// <summary>
        /// The port comes from TESTER_PORT and defaults to 5001. A value that is not a number from
        /// 0 to 65535 makes ushort.Parse throw when the class is first used.
        /// </summary>
        public static readonly ushort Port = ushort.Parse(Environment.GetEnvironmentVariable("TESTER_PORT") ?? "5001");
        public static readonly string Root = RepoRoot();
        readonly Process proc;

        public Tester(string args = "")
        {
            proc = Process.Start(new ProcessStartInfo("python3", $"{Root}/stubs/tester/tester.py --port {Port} {args}") { UseShellExecute = false });
            // This polls up to 50 times with 100 ms sleeps between tries. If the script never
            // answers, the constructor still returns, and the first Ask in the test then gets
            // null.
            for (int i = 0; i < 50 && Ask("*IDN?") == null; i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time. Going two directories
        /// up from tests/LoRa.Tests gives the repository root, where the script path is resolved.
        /// </summary>
        static string RepoRoot([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

        public string Ask(string cmd)
        {
            using (var udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 2000;
                var data = Encoding.ASCII.GetBytes(cmd + "\n");
                udp.Send(data, data.Length, "127.0.0.1", Port);
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    // Receive blocks for at most the 2000 ms timeout. A timeout throws
                    // SocketException, which is returned as null.
                    return Encoding.ASCII.GetString(udp.Receive(ref from)).Trim();
                }
                catch (SocketException)
                {
                    return null;
                }
            }
        }

        public void Dispose()
        {
            if (!proc.HasExited)
            {
                proc.Kill();
            }
            // Waiting after Kill means the port is released before the next test starts another
            // process on it.
            proc.WaitForExit();
        }
    }
}
