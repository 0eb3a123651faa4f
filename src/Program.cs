/*
 * Starts the app only when the machine reports one fixed domain name; otherwise it shows an
 * information box and exits. Before opening the main form it keeps one running copy. While more
 * than one process named RocketHelp exists, it compares the first two returned and kills the one
 * started earlier, so the newest instance survives.
 */
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace RocketHelp
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string dominio = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            if (dominio != "lumora.example")
            {
                MessageBox.Show("A aplicação só pode ser aberta dentro do domínio da Lumora", "RocketHelp", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Process[] processStart;

            // The process list is read again in the loop condition, so the loop repeats until one
            // copy remains; three copies need at least two passes.
            do
            {
                processStart = Process.GetProcessesByName("RocketHelp");
                if (processStart.Length > 1)
                {
                    if (processStart[0].StartTime < processStart[1].StartTime)
                    {
                        processStart[0].Kill();
                    }
                    else
                    {
                        processStart[1].Kill();
                    }
                }                
            }
            while (Process.GetProcessesByName("RocketHelp").Length > 1);

            // Visual styles and the text rendering default must be set before the first window is
            // created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new RocketHelp2());
        }
    }
}
