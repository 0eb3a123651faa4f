/*
 * Wraps a tray NotifyIcon that becomes visible as soon as it is constructed and shows balloon
 * messages under a fixed title. Write shows a plain balloon and Warning one with the error icon.
 * Both pass the timeout straight to ShowBalloonTip, which takes milliseconds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RocketHelp.Shared
{
    public class Notify
    {        
        public string Titulo;
        public NotifyIcon notify;
        public Notify(string titulo, System.Drawing.Icon icon)
        {            
            Titulo = titulo;
            notify = new NotifyIcon();
            notify.BalloonTipTitle = Titulo;
            notify.Icon = icon;
            notify.Text = "RocketHelp";
            // Setting Visible puts the icon in the tray at once; balloons appear only while it is
            // visible.
            notify.Visible = true;            
        }
        public void Write(string msg, int segundos)
        {
            // The icon is reset on each call because Warning leaves it set to Error.
            notify.BalloonTipIcon = ToolTipIcon.None;
            notify.BalloonTipText = msg;            
            notify.ShowBalloonTip(segundos);            
        }
        public void Warning(string msg, int segundos)
        {
            notify.BalloonTipText = msg;
            notify.BalloonTipIcon = ToolTipIcon.Error;
            notify.ShowBalloonTip(segundos);
        }
    }
}
