/*
 * Starts a Python HTTP server over the stubs folder as an xUnit collection fixture, so tests in
 * the "Servidor" collection share one running server and it is killed after them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace RocketHelp.Tests
{
    // Sobe o servidor de versões e de atualização (stubs/) em 127.0.0.1:8765 durante os testes.
    public class ServidorStub : IDisposable
    {
        /// <summary>
        /// Computed once, when the class is first used.
        /// </summary>
        public static readonly string Pasta = AcharPasta();
        private readonly Process servidor;

        public ServidorStub()
        {
            // The server's output is redirected so its request log does not mix with the test
            // output.
            servidor = Process.Start(new ProcessStartInfo("python3", "-m http.server 8765 --bind 127.0.0.1 --directory \"" + Pasta + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Waits up to 5 s (50 × 100 ms) for the port to accept a connection, returning on the
            // first success. If it never does, the constructor still returns.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 8765))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static string AcharPasta()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries until a parent contains "stubs".
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }

        public void Dispose()
        {
            // Waits for the kill to finish so the port is free for the next start.
            servidor.Kill();
            servidor.WaitForExit();
        }
    }

    [CollectionDefinition("Servidor")]
    public class ColecaoServidor : ICollectionFixture<ServidorStub>
    {
    }
}
