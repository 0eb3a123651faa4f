/*
 * Wraps MessageBox so every dialog shares the same caption, with one helper each for information,
 * error and yes/no question boxes.
 */
using System.Windows.Forms;

namespace RocketHelp.Shared
{
    public class Alert
    {
        const string _tituloMsgBox = "RocketHelp";        

        public static void InformationOK(string msg)
        {
            MessageBox.Show(msg, _tituloMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static void ErrorOK(string msg)
        {
            MessageBox.Show(msg, _tituloMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Returns true only when the user picks Yes; any other result gives false.
        /// </summary>
        public static bool QuestionYesNo(string msg)
        {
            if (MessageBox.Show(msg, _tituloMsgBox, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                return true;
            return false;
        }
    }
}
