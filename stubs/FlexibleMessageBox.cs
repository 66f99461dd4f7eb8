// Stand-in for JR.Utils.GUI.Forms.FlexibleMessageBox, third-party code that no package registry serves:
// a plain modal dialog with the caption, the text in FONT and the buttons asked for. Only the members the program calls.
namespace JR.Utils.GUI.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    public static class FlexibleMessageBox
    {
        public static Font FONT = SystemFonts.MessageBoxFont;

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
                // This stub shows the text in a plain label capped at 600 pixels wide, in a
                // fixed-size dialog. The library's dialog is resizable and shows the text in a
                // scrollable rich text box.
                panel.Controls.Add(new Label { Text = text, Font = FONT, AutoSize = true, MaximumSize = new Size(600, 0) });
                FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true };
                foreach (DialogResult result in results)
                    row.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
                panel.Controls.Add(row);
                form.Controls.Add(panel);
                form.ClientSize = panel.PreferredSize;
                form.AcceptButton = (Button)row.Controls[0];
                return form.ShowDialog();
            }
        }
    }
}
