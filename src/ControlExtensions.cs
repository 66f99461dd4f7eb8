namespace selrotec
{
    using System.Windows.Forms;

    public static class ControlExtensions
    {
        public static void InvokeOnUIThread(this Control control, MethodInvoker action)
        {
            // On another thread, Invoke runs the action on the control's thread and waits for it.
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
