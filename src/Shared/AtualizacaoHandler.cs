/*
 * Compares a version text published under the configured update URL with a local version file.
 * When they differ, or the local file is absent, it downloads the installer to the temp folder,
 * starts it and kills the first running process named RocketHelp. Download errors are not caught
 * and reach the caller.
 */
using System.Linq;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using RocketHelp.Properties;

namespace RocketHelp.Shared
{
    public static class AtualizacaoHandler
    {
        public static void Atualizar()
        {
            if (!ValidarVersao())
            {
                string tempFile = System.IO.Path.GetTempPath() + "SetupRocketHelp.exe";
                byte[] setup = new WebClient().DownloadData(new Settings().urlAtualizacao + "RocketHelpSetup.exe");
                File.WriteAllBytes(tempFile, setup);

                Process.Start(new ProcessStartInfo
                {
                    FileName = tempFile,
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                });

                Process[] processes = Process.GetProcessesByName("RocketHelp");
                if (processes.Length != 0)
                    processes[0].Kill();
            }
        }

        private static bool ValidarVersao() /// valida se a versão é a mesma
        {
            // The remote file is downloaded first, so a network failure throws even when no local
            // file exists.
            string versao = new WebClient().DownloadString(new Settings().urlAtualizacao + "RocketHelpVersion.txt");

            // The relative path resolves against the current working directory, not the
            // executable's folder.
            if (!File.Exists(".\\RocketHelpVersion.txt"))
            {
                return false;
            }

            string[] arquivo = File.ReadAllLines(".\\RocketHelpVersion.txt");

            // Drops the last two characters of the remote text and compares the rest with the
            // first local line only; remote text shorter than two characters makes Substring
            // throw.
            return (versao.Substring(0, versao.Length - 2) == arquivo.First());
        }
    }
}
