// Stand-in do instalador RocketHelpSetup.exe que o servidor de atualização serve: não instala
// nada, só deixa uma linha em RocketHelpSetup.log, na sua pasta, para mostrar que rodou.
using System;
using System.IO;

namespace RocketHelpSetup
{
    static class Program
    {
        static void Main()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RocketHelpSetup.log");
            File.AppendAllText(log, DateTime.Now + " RocketHelpSetup executado" + Environment.NewLine);
        }
    }
}
