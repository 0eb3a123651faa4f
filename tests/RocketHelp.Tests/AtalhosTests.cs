/*
 * Drives the RocketHelp2 bar's hotkey handlers on a UI thread and checks what each one does to the
 * clipboard, a running process, the saved settings and a message box. Every step shares one bar
 * and one Settings instance, and the legends box is read by a timer because it blocks the hotkey
 * call. A second test checks the error for an unknown legend filter.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RocketHelp.Properties;
using RocketHelp.Shared;
using Xunit;

namespace RocketHelp.Tests
{
    public class AtalhosTests
    {
        [Fact]
        public void AtalhosCopiamSenhaFechamServiceFixamBarraEMostramLegendas()
        {
            string copia = Path.Combine(Path.GetTempPath(), "Service");
            // A copy of sleep named Service, kept alive for 60 seconds, gives the close-service
            // hotkey a process to end within the five-second wait below.
            File.Copy("/bin/sleep", copia, true);
            Process service = Process.Start(copia, "60");
            string legendas = null;
            Ui.Run(() =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                // No Mono, Save grava vazias as configurações que só têm o valor padrão: gravadas
                // antes com o seu valor, a cor e o monitor sobrevivem ao Save do atalho.
                Settings config = new Settings();
                config.color = config.color;
                config.monitor = config.monitor;
                config.Save();
                using (RocketHelp2 barra = new RocketHelp2())
                {
                    barra.Show();

                    // A senha do dia: os dígitos do dia e do mês, 0 a 9 viram G a P.
                    Ui.Atalho(barra, Constants.WM_HOTKEY_COPY_PASSWORD);
                    // For example, on 5 March "0503" becomes "GLGJ".
                    string esperada = string.Concat(DateTime.Now.ToString("ddMM").Select(c => (char)('G' + c - '0')));
                    Assert.Equal(esperada, Clipboard.GetText());

                    Ui.Atalho(barra, Constants.WM_HOTKEY_CLOSE_SERVICE);
                    Assert.True(service.WaitForExit(5000));

                    // Read before the toggle so both the window's TopMost and a freshly loaded
                    // Settings can be checked against the flipped value.
                    bool fixe = config.fixe;
                    Ui.Atalho(barra, Constants.WM_HOTKEY_FIXED);
                    Assert.Equal(!fixe, barra.TopMost);
                    Assert.Equal(!fixe, new Settings().fixe);

                    // A caixa de informação é modal: um timer lê o texto e a fecha.
                    System.Windows.Forms.Timer fechar = new System.Windows.Forms.Timer { Interval = 300 };
                    fechar.Tick += (s, e) =>
                    {
                        Form caixa = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                        // Ticks before the box opens do nothing and leave the timer running.
                        if (caixa == null)
                            return;
                        // Stopped first so no later tick looks for the box after it closes.
                        fechar.Stop();
                        legendas = (string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa);
                        caixa.Close();
                    };
                    fechar.Start();
                    Ui.Atalho(barra, Constants.WM_HOTKEY_LEGENDS);
                }
            });
            // Checked after Ui.Run returns, once the timer has captured the box text.
            Assert.Equal("M - 1101 OS Manutenção Corretiva\nV - 1102 OS Vendas Instalação\nP - 1103 OS Manutenção Preventiva\n"
                + "A - 1104 OS Vendas Ampliação\nR - 1106 OS Retirada Equipamento\nI - 1107 OS Interna", legendas);
        }

        [Fact]
        public void LegendasDeUmTipoDesconhecidoAvisam()
        {
            // An unknown filter raises a plain Exception rather than returning an empty list.
            Exception ex = Assert.Throws<Exception>(() => Legends.GetLegends("Tipos de cliente"));
            Assert.Equal("Nenhuma legendas foi retornada para o filtro informado.", ex.Message);
        }
    }
}
