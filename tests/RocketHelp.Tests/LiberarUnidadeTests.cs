/*
 * Exercises the unit-release panel, both through the bar's buttons and by calling LiberaService
 * directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RocketHelp.Controllers;
using RocketHelp.Shared;
using Xunit;

namespace RocketHelp.Tests
{
    public class LiberarUnidadeTests
    {
        [Fact]
        public void PainelDaChaveCopiaOCodigoDeLiberacao()
        {
            Ui.Run(() =>
            {
                using (RocketHelp2 barra = new RocketHelp2())
                {
                    barra.Show();
                    Button chave = Ui.Controle<Button>(barra, "btnLiberarUnidade");
                    chave.PerformClick();
                    // Opening the panel grows the bar from 200×34 to 200×180.
                    Assert.Equal(new Size(200, 180), barra.Size);
                    Assert.Same(chave, Controller.btnSelected);

                    // Chave 1234, data 131226. Módulo 10 (da direita, pesos 2,1,2,... e soma dos algarismos):
                    // 1234131226 soma 33, dígito 10-3 = 7; 12347131226 soma 36, dígito 4.
                    // 123471312264 + 1234 = 123471313498; 1234 + os últimos 10 = 12343471313498;
                    // cada algarismo + 23 (0 vira G): HIJKJKNHJHJKPO.
                    Ui.Controle<TextBox>(barra, "txtChave").Text = "1234";
                    Ui.Controle<TextBox>(barra, "txtData").Text = "131226";
                    Ui.Controle<Button>(barra, "btnLiberar").PerformClick();
                    Assert.Equal("HIJKJKNHJHJKPO", Clipboard.GetText());

                    Ui.Controle<Button>(barra, "btnGerarChave").PerformClick();
                    // The key button shifts each character of "1234" in the same way, giving
                    // "HIJK".
                    Assert.Equal("HIJK", Clipboard.GetText());

                    // With an empty key, neither button may copy anything, so the clipboard still
                    // holds "HIJK".
                    Ui.Controle<TextBox>(barra, "txtChave").Text = "";
                    Ui.Controle<Button>(barra, "btnLiberar").PerformClick();
                    Ui.Controle<Button>(barra, "btnGerarChave").PerformClick();
                    Assert.Equal("HIJK", Clipboard.GetText());

                    // A second click on the same button collapses the bar again.
                    chave.PerformClick();
                    Assert.Equal(new Size(200, 34), barra.Size);
                }
            });
        }

        [Fact]
        public void RegrasDoCodigoDeLiberacao()
        {
            LiberaService liberaService = new LiberaService();
            // 1234131220 soma 30: o dígito 10 vira 0 (G); 12340131220 soma 28, dígito 2.
            // 123401312202 + 1234 = 123401313436.
            Assert.Equal("HIJKJKGHJHJKJM", liberaService.GeradorLiberacaoService("1234", "131220"));
            // A chave desloca cada caractere 23 posições.
            Assert.Equal("XHg", liberaService.GeraChave("A1P"));
            // Assert.Throws needs the exact type, so the empty key must raise a plain Exception,
            // not a subclass.
            Assert.Throws<Exception>(() => liberaService.GeradorLiberacaoService("", "131226"));
        }
    }
}
