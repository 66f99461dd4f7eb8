namespace CLass_KeyboardHook
{
    using System;
    using System.Windows.Forms;

    [Flags]
    public enum ModifierKey
    {
        Alt = Keys.Alt,
        Control = Keys.Control,
    }

    public class KeyPressedEventArgs : EventArgs
    {
    }

    // Raises KeyPressed when the registered key is pressed in this application with the registered
    // modifiers held: a message filter, so that it works under Mono, which has no user32 RegisterHotKey.
    public class KeyboardHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;
        private Keys modifiers;
        private Keys key;

        public event EventHandler<KeyPressedEventArgs> KeyPressed;

        public void RegisterHotKey(ModifierKey modifier, Keys key)
        {
            this.modifiers = (Keys)modifier;
            this.key = key;
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && (Keys)(m.WParam.ToInt64() & 0xFFFF) == key
                && (Control.ModifierKeys & modifiers) == modifiers && KeyPressed != null)
            {
                KeyPressed(this, new KeyPressedEventArgs());
                return true;
            }
            return false;
        }
    }
}
