/*
 * Registers system-wide key combinations through user32 RegisterHotKey and UnregisterHotKey, bound
 * to a form's window handle. Constants supplies modifier flags that are OR-combined into the
 * modifier argument, plus fixed message parameter values for the form to compare against. One
 * instance is made per combination, then Register is called; Unregister works only with the same
 * id, which the constructor fixes once.
 */
using System;
using System.Windows.Forms;

namespace RocketHelp.Shared
{
    public static class Constants
    {
        public const int NOMOD = 0x0000;
        public const int ALT = 0x0001;
        public const int CTRL = 0x0002;
        public const int SHIFT = 0x0004;
        public const int WIN = 0x0008;

        public static IntPtr WM_HOTKEY_COPY_PASSWORD = new IntPtr(0x430006);
        public static IntPtr WM_HOTKEY_CLOSE_SERVICE = new IntPtr(0x580006);
        public static IntPtr WM_HOTKEY_FIXED = new IntPtr(0x460006);
        public static IntPtr WM_HOTKEY_ADICIONAL = new IntPtr(0x4C0006);
        public static IntPtr WM_HOTKEY_LEGENDS = new IntPtr(0x4C0006);
    }

    public class GlobalHotkey
    {
        private int modifier;
        private int key;
        private IntPtr hWnd;
        private int id;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        // constructor
        public GlobalHotkey(int modifier, Keys key, Form form)
        {
            this.modifier = modifier;
            this.key = (int)key;
            // Reading Handle creates the form's window if needed, and the hotkey messages are
            // posted to that window.
            this.hWnd = form.Handle;
            // The id is computed once; e.g. CTRL (2) with Keys.A (65) gives 67 XOR the handle, so
            // different combinations on one window get different ids.
            id = GetHashCode();
        }

        public override int GetHashCode()
        {
            return modifier ^ key ^ hWnd.ToInt32();
        }

        // registers the hot key
        public bool Register()
        {
            // Returns false when registration fails, for example when another window already holds
            // the same combination.
            return RegisterHotKey(hWnd, id, modifier, key);
        }

        // unregisters the hot key
        public bool Unregister()
        {
            return UnregisterHotKey(hWnd, id);
        }
    }
}
