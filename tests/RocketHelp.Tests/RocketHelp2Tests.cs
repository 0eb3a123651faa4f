/*
 * Checks where the bar first opens, its colour and its close button, using the default settings.
 */
using System.Drawing;
using System.Windows.Forms;
using RocketHelp.Properties;
using Xunit;

namespace RocketHelp.Tests
{
    public class RocketHelp2Tests
    {
        [Fact]
        public void BarraAbreNoTopoDireitoDaTelaComACorDasConfiguracoes()
        {
            Ui.Run(() =>
            {
                using (RocketHelp2 barra = new RocketHelp2())
                {
                    barra.Show();
                    // Processes pending messages so the shown window's position and size are
                    // settled before they are read.
                    Application.DoEvents();
                    Rectangle tela = Screen.AllScreens[0].Bounds;
                    Assert.Equal(new Size(200, 34), barra.Size);
                    // Matches Realocation with the default monitor 0.
                    Assert.Equal(new Point(tela.Right - 200, tela.Top), barra.Location);
                    // ToArgb is compared because Color equality also compares names, and a colour
                    // read from settings can differ from FromArgb in name only.
                    Assert.Equal(Color.FromArgb(81, 51, 115).ToArgb(), new Settings().color.ToArgb());
                    Assert.Equal(new Settings().color, Ui.Controle<Label>(barra, "pnLateral").BackColor);
                    Ui.Controle<Button>(barra, "btnFechar").PerformClick();
                    // Either a disposed or a hidden form counts as closed.
                    Assert.True(barra.IsDisposed || !barra.Visible);
                }
            });
        }
    }
}
