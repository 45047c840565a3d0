using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Win32
{
    /// <summary>
    /// Global hotkeys: a window of its own that User32 sends WM_HOTKEY to, with the id that
    /// RegisterHotKey gave out; the id's handler is then called.
    /// </summary>
    public class CHotKeyManager : NativeWindow
    {
        [Flags]
        public enum KeyModifiers
        {
            Alt = 1,
            Control = 2
        }

        private const int WM_HOTKEY = 0x0312;
        private Dictionary<int, EventHandler> handlers = new Dictionary<int, EventHandler>();
        private int lastId = 0;

        [DllImport("User32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("User32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public CHotKeyManager()
        {
            CreateParams cp = new CreateParams();
            // Mono's X11 driver throws on a null caption.
            cp.Caption = "";
            CreateHandle(cp);
        }

        public int RegisterHotKey(Keys key, KeyModifiers modifiers, EventHandler handler)
        {
            ++lastId;
            handlers[lastId] = handler;
            RegisterHotKey(Handle, lastId, (uint)modifiers, (uint)key);
            return lastId;
        }

        public void UnregisterHotKey(int id)
        {
            UnregisterHotKey(Handle, id);
            handlers.Remove(id);
        }

        protected override void WndProc(ref Message m)
        {
            EventHandler handler;
            if (m.Msg == WM_HOTKEY && handlers.TryGetValue(m.WParam.ToInt32(), out handler))
            {
                handler(this, EventArgs.Empty);
            }
            base.WndProc(ref m);
        }
    }
}
