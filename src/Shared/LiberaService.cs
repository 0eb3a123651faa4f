/*
 * Builds release passwords from a key and a date string using Luhn-style check digits and a
 * character shift. GeradorLiberacaoService puts a check digit of key plus date between them and
 * appends a second digit over that. It then adds the key numerically, keeps the last ten digits
 * and shifts the key plus those digits. CriptografaSenha and DescriptografaSenha move each
 * character code by 0x17 in opposite directions.
 */
using System;
using System.IO;
using System.Net;

namespace RocketHelp.Shared
{
    class LiberaService
    {
        /// <summary>
        /// Both inputs must be digit strings, since DigitoM10 converts each character to a number
        /// and the joined text is parsed as a double.
        /// </summary>
        public string GeradorLiberacaoService(string chave, string dataLib)
        {
            string digverificador;
            try
            {
                string aux = chave + dataLib;
                int dig_ver;
                if (Convert.ToInt32(DigitoM10(aux)) >= 10)
                {
                    dig_ver = 0;
                }
                else
                {
                    dig_ver = Convert.ToInt32(DigitoM10(aux));
                }

                // Example: key 12 and date 34 give check digit 4 for 1234, so aux becomes 12434,
                // and its second digit 7 makes 124347.
                aux = chave + dig_ver.ToString() + dataLib;
                if (Convert.ToInt32(DigitoM10(aux)) >= 10)
                {
                    aux = aux + "0";
                }
                else
                {
                    aux = aux + DigitoM10(aux);
                }
                // The text of this sum must have at least ten characters, otherwise the Substring
                // below throws.
                string soma = (Convert.ToDouble(aux) + Convert.ToDouble(chave)).ToString();
                string senha = chave + soma.Substring(soma.Length - 10, 10);

                digverificador = CriptografaSenha(senha);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // Only the first 14 shifted characters are returned, so the key must have at least
            // four characters to reach that length.
            return digverificador.Substring(0, 14);
        }
        /// <summary>
        /// Applies the same shift to arbitrary text, without any check digits.
        /// </summary>
        public string GeraChave(string texto)
        {
            try
            {
                //criptografa a string informada
                return CriptografaSenha(texto);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
        }
        private string GetModulosHabilitados(string unidade)
        {
            // Requests the enabled modules for a unit, sending the current Windows user's
            // credentials.
            WebRequest request = WebRequest.Create("https://oraculo.lumora.example/api/v1/integraservice/modulosHabilitados?unidade=" + unidade);
            request.Credentials = CredentialCache.DefaultCredentials;
            WebResponse response = request.GetResponse();
            Console.WriteLine(((HttpWebResponse)response).StatusDescription);

            using (Stream stream = response.GetResponseStream())
            {
                StreamReader reader = new StreamReader(stream);
                string aux = reader.ReadToEnd();

                string CHAVE = "Chave";
                // Takes the text from eight characters after the first "Chave" up to two before
                // the end; for a body {"Chave":"abc"} this yields abc.
                var chave = aux.Substring(aux.IndexOf(CHAVE) + 8).Substring(0, aux.Substring(aux.IndexOf(CHAVE) + 8).Length - 2);

                return chave;
            }
        }
        public static string DescriptografaSenha(string texto)
        {
            string retorno = "";
            try
            {
                int code = 0;
                for (int i = 0; i != texto.Length; i++)
                {
                    // Each character code drops by 0x17 (23); e.g. 'X' (88) becomes 'A' (65).
                    code = Convert.ToInt32(Convert.ToChar(texto.Substring(i, 1))) - 0x17;
                    retorno = retorno + Convert.ToChar(code).ToString();
                }
                return retorno;
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message + " - " + exception.Source);
            }
        }
        private string CriptografaSenha(string texto)
        {
            string retorno = "";
            try
            {
                int code = 0;
                for (int i = 0; i != texto.Length; i++)
                {
                    // Each character code rises by 0x17, reversing the method above; digits '0' to
                    // '9' become 'G' to 'P'.
                    code = Convert.ToInt32(Convert.ToChar(texto.Substring(i, 1))) + 0x17;
                    retorno = retorno + Convert.ToChar(code).ToString();
                }
                return retorno;
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message + " - " + exception.Source);
            }
        }
        /// <summary>
        /// Weights digits 2, 1, 2, ... from the rightmost. It sums the digits of each product, so
        /// 7×2=14 counts as 5, and returns what brings the total to a multiple of ten, or 0 if it
        /// already is one.
        /// </summary>
        private static string DigitoM10(string args)
        {
            int DV = 0;
            int I = 2;
            string data = args.Substring(0, args.Length - 1);
            for (int i = args.Length - 1; i >= 0; i--)
            {
                // Any non-digit character makes Convert.ToInt32 throw a FormatException.
                int mult = Convert.ToInt32(args[i].ToString()) * I;
                int sum = 0;
                if (mult.ToString().Length > 1)
                {
                    string str = mult.ToString();
                    for (int x = 0; x < str.Length; x++)
                    {
                        sum = sum + Convert.ToInt32(str[x].ToString());
                    }
                }
                else sum = mult;

                DV = DV + sum;
                I = I == 2 ? 1 : 2;
            }
            DV %= 10;
            DV = 10 - DV;

            if (DV == 10) { DV = 0; }
            return DV.ToString();
        }
    }


}
