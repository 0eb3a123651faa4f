/*
 * Opens the versions list from the bar against the local server, checks each app's row and the
 * copy and close buttons, and calls the VersionRocket formatters on sample text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RocketHelp.Controllers;
using RocketHelp.Properties;
using Xunit;

namespace RocketHelp.Tests
{
    [Collection("Servidor")]
    public class VersoesTests
    {
        /// <summary>
        /// DoEvents lets the new form appear, and Single fails if zero or several lists are open.
        /// </summary>
        private static FrmVersions AbrirLista(RocketHelp2 barra)
        {
            Ui.Controle<Button>(barra, "btnVersoes").PerformClick();
            Application.DoEvents();
            return Application.OpenForms.OfType<FrmVersions>().Single();
        }

        [Fact]
        public void BotaoDaBarraListaAsVersoesDoServidorECopiaALinha()
        {
            Ui.Run(() =>
            {
                // Guardada ontem a uma hora mais tarde que a de agora, a resposta já passou dos 20 s do cache.
                List<Tuple<string, string, DateTime>> cache = (List<Tuple<string, string, DateTime>>)typeof(Controller)
                    .GetField("ListCacheURL", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                string url = new Settings().urlVersoes + "piback.txt";
                // Existing entries for this URL are removed first, so only the planted, expired
                // one remains.
                cache.RemoveAll(t => t.Item1 == url);
                cache.Add(Tuple.Create(url, "PI - LastWriteTime         : 01/01/2020 00:00:00 - ", DateTime.Now.AddDays(-1).AddSeconds(5)));
                // If this is the first bar built, this also triggers the static app registration.
                using (RocketHelp2 barra = new RocketHelp2())
                {
                    barra.Show();
                    FrmVersions lista = AbrirLista(barra);
                    DataGridView dgv = Ui.Controle<DataGridView>(lista, "dgvApps");
                    // Each row becomes its cell values joined by "|", with empty cells left empty.
                    List<string> linhas = dgv.Rows.Cast<DataGridViewRow>()
                        .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)))
                        .ToList();
                    // Rows follow the AddApp ids 1 to 19. Apps that share mobile.txt or
                    // service.txt still get their own values.
                    Assert.Equal(new[]
                    {
                        "Service|18:32:10|12/12/2026|",
                        "OS Mobile Android|8.2.5||",
                        "OS Mobile iOS|8.2.3||",
                        "OS Supervisor Android|2.7.0||",
                        "OS Supervisor iOS|2.6.9||",
                        "Prospect Mobile Android|1.15.2||",
                        "Prospect Mobile iOS|1.15.1||",
                        "AllManager Android|3.4.1||",
                        "AllManager iOS|3.4.0||",
                        "IntegraService|4.12.0||",
                        "IntegraService Web|2.3.1||",
                        "NFS-e|3.8.2|10/12/2026|",
                        "Portal do Cliente|5.0.7||",
                        "ServiceMail|09:15:00|11/12/2026|",
                        "GR Desktop|1.9.4||",
                        "MessageHub|||INDISPONÍVEL",
                        "BI Cliente|2.1.0||",
                        "PI Back||09/12/2026|17:27:07",
                        "PI Front||08/12/2026|16:05:44",
                    }, linhas);

                    dgv.Rows[0].Selected = true;
                    Ui.Controle<Button>(lista, "btnCopy").PerformClick();
                    // The text ends in a space, even though the row's fourth cell is empty.
                    Assert.Equal("Service versão 18:32:10 atualizado em 12/12/2026 ", Clipboard.GetText());
                    dgv.Rows[11].Selected = true;
                    Ui.Controle<Button>(lista, "btnCopy").PerformClick();
                    Assert.Equal("NFS-e versão 3.8.2 atualizado em 10/12/2026 ", Clipboard.GetText());

                    Ui.Controle<Button>(lista, "btnFechar").PerformClick();
                    // Closing with the form's own button clears IsOpen.
                    Assert.False(VersionRocket.IsOpen);
                    // Reopening proves the guard was lifted. IsOpen is then reset by hand so later
                    // tests start with the list closed.
                    AbrirLista(barra).Close();
                    VersionRocket.IsOpen = false;
                }
            });
        }

        [Fact]
        public void FormatadoresSeguemAsRegrasDeCadaTexto()
        {
            // Building and disposing a bar on an STA thread runs the static registration without
            // showing anything.
            Ui.Run(() => new RocketHelp2().Dispose());
            // Fetches the versions first; the formatter calls then overwrite the Service and NFS-e
            // apps.
            VersionRocket.GetVersions();
            List<App> apps = VersionRocket.GetListVersions();
            App service = apps.Single(a => a.Type == App.AppType.Service);
            App nfse = apps.Single(a => a.Type == App.AppType.Nfse);

            // " = " e "=" valem o mesmo; só a primeira linha conta.
            VersionRocket.FormatService(service, "Service=13/12/2026 08:00:01<br>ServiceMail = 01/01/2026 00:00:00");
            Assert.Equal("13/12/2026", service.Date);
            Assert.Equal("08:00:01", service.Time);
            // Texto vazio não muda nada.
            VersionRocket.FormatService(service, "");
            Assert.Equal("08:00:01", service.Time);
            // A NFS-e ignora tabulações e as linhas depois da primeira.
            VersionRocket.FormatNfse(nfse, "3.9.0\t - 11/12/2026\n4.0.0 - 12/12/2026");
            Assert.Equal("3.9.0", nfse.NumVersion);
            Assert.Equal("11/12/2026", nfse.Date);
        }
    }
}
