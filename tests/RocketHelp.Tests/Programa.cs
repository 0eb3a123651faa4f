using System;
using System.Windows.Forms;

namespace RocketHelp.Tests
{
    // Abre a barra num processo só dela, que lê o App.config do RocketHelp (RocketHelp.Tests.exe.config)
    // como o RocketHelp.exe; fecha assim que ela aparece. O teste da atualização a usa.
    static class Programa
    {
        [STAThread]
        static void Main()
        {
            RocketHelp2 barra = new RocketHelp2();
            barra.Shown += (s, e) => barra.Close();
            Application.Run(barra);
        }
    }
}
