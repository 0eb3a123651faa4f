/*
 * Reads the server, database, user and password from a fixed configuration file, where each value
 * is stored shifted by DecryptSenha's offset. Also kills processes by name, builds a four-letter
 * code from the current day and month, and reads the running executable's product version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace RocketHelp.Shared
{
    class Functions
    {
        /// <summary>
        /// Lowers every character code by 23, so code 88 becomes 65 ('A'). Asc uses the system ANSI
        /// code page, and a code below 23 makes Convert.ToChar throw, which is rewrapped with the
        /// exception source.
        /// </summary>
        public static string DecryptSenha(string texto)
        {
            string retorno = "";

            try
            {
                int code = 0;

                for (int i = 0; i != texto.Length; i++)
                {
                    code = Microsoft.VisualBasic.Strings.Asc(texto.Substring(i, 1)) - 23;
                    retorno += System.Convert.ToChar(code);
                }

                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + " - " + ex.Source);
            }
        }
        public static string[] ReadConfigIni()
        {
            string uriConfig = @"Config.Ini";
            string[] conn = new string[4];
            string[] ret = new string[4];

            try
            {
                // Only C:\Service\Config.Ini is read. When it is missing, the method returns a
                // one-element array holding null, so callers must check Length before using
                // indexes 1 to 3.
                if (File.Exists(@"C:\Service\" + uriConfig))
                    uriConfig = @"C:\Service\" + uriConfig;
                else
                    return new string[1];

                // Encoding.Default reads the file in the system ANSI code page, and the accented
                // 'Usuário' prefix only matches when decoded that way. If a key repeats, its last
                // value wins.
                foreach (string item in File.ReadAllLines(uriConfig, Encoding.Default))
                {
                    if (item.StartsWith("Servidor=$#"))
                        conn[0] = Functions.DecryptSenha(item.Replace("Servidor=$#", "").Trim());
                    if (item.StartsWith("Banco=$#"))
                        conn[1] = Functions.DecryptSenha(item.Replace("Banco=$#", "").Trim());
                    if (item.StartsWith("Usuário=$#"))
                        conn[2] = Functions.DecryptSenha(item.Replace("Usuário=$#", "").Trim());
                    if (item.StartsWith("Senha=$#"))
                        conn[3] = Functions.DecryptSenha(item.Replace("Senha=$#", "").Trim());
                }

                // If any of the four keys is missing, its slot stays null and the whole file is
                // rejected.
                if (Array.IndexOf(conn, null) >= 0)
                {
                    throw new Exception("Arquivo de configuração inválido, selecione um arquivo válido");
                }

                ret[0] = conn[0];
                ret[1] = conn[1];
                ret[2] = conn[2];
                ret[3] = conn[3];

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static void ProcessKill(string pname)
        {
            try
            {
                var process = Process.GetProcessesByName(pname);
                // Kills every process with that name; any failure, such as access being denied, is
                // rewrapped.
                if (process.Length != 0)
                {
                    foreach (var item in process)
                    {
                        item.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao tentar fechar o processo do Service[:*]" + ex.Message);
            }
        }
        public static string GetPassword()
        {
            DateTime d = DateTime.Now;
            // Maps each digit of the 'dd-MM' text to a letter and skips the dash at index 2, so
            // '25-03' gives I, L, G, J, which is 'ILGJ'.
            return GetCharPassword(Convert.ToInt32(d.ToString("dd-MM").Substring(0, 1))) + GetCharPassword(Convert.ToInt32(d.ToString("dd-MM").Substring(1, 1))) + GetCharPassword(Convert.ToInt32(d.ToString("dd-MM").Substring(3, 1))) + GetCharPassword(Convert.ToInt32(d.ToString("dd-MM").Substring(4, 1)));
        }

        private static string GetCharPassword(int num)
        {
            // Digits 0 to 9 map in order to G through P; any other value gives 'ERRO', which a
            // digit from the date text never reaches.
            switch (num)
            {
                case 0:
                    return "G";
                case 1:
                    return "H";
                case 2:
                    return "I";
                case 3:
                    return "J";
                case 4:
                    return "K";
                case 5:
                    return "L";
                case 6:
                    return "M";
                case 7:
                    return "N";
                case 8:
                    return "O";
                case 9:
                    return "P";
                default:
                    return "ERRO";
            }
        }

        public static string GetVersionAssembly()
        {
            // ProductVersion comes from the executable file's version resource, not from the
            // assembly version attribute.
            return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
        }
    }
}
