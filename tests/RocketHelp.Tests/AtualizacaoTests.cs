/*
 * Starts the bar in its own process from a folder that holds a chosen local version, then checks
 * whether the setup log appears. The "Servidor" collection keeps the local server running during
 * the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace RocketHelp.Tests
{
    [Collection("Servidor")]
    public class AtualizacaoTests
    {
        /// <summary>
        /// The test expects the installer's log in the temp folder.
        /// </summary>
        private static readonly string Log = Path.Combine(Path.GetTempPath(), "RocketHelpSetup.log");

        // Abre a barra (Programa.Main) numa pasta com a versão local dada e diz se o instalador rodou.
        private static bool AbrirBarraComVersao(string versaoLocal)
        {
            // A fresh random working folder means the written version file is the only one the bar
            // finds there.
            string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            File.WriteAllText(Path.Combine(pasta, "RocketHelpVersion.txt"), versaoLocal);
            // The old log is deleted, so a log found afterwards proves this run started the
            // installer.
            File.Delete(Log);
            Process barra = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RocketHelp.Tests.exe") + "\"")
            {
                WorkingDirectory = pasta,
                UseShellExecute = false
            });
            Assert.True(barra.WaitForExit(30000));
            Directory.Delete(pasta, true);
            // Waits up to 3 s (30 × 100 ms), since the installer may finish after the bar's
            // process exits.
            for (int i = 0; i < 30 && !File.Exists(Log); i++)
                Thread.Sleep(100);
            return File.Exists(Log);
        }

        [Fact]
        public void BarraRodaOInstaladorSoQuandoAVersaoLocalDifere()
        {
            Assert.True(AbrirBarraComVersao("0.9.0"));
            // "0.9.0" must start the installer; "1.0.0" must not.
            Assert.False(AbrirBarraComVersao("1.0.0"));
        }
    }
}
