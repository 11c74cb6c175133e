// Stand-in for the MsgBoxCheck library, which no registry serves: a message box with a
// "don't ask again" check box, remembered under HKEY_CURRENT_USER (under Mono: ~/.mono/registry).
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MsgBoxCheck
{
    public class MessageBox
    {
        // The buttons of each MessageBoxButtons value, in the order of that enumeration.
        private static readonly DialogResult[][] ButtonSets =
        {
            new[] { DialogResult.OK },
            new[] { DialogResult.OK, DialogResult.Cancel },
            new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
            new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
            new[] { DialogResult.Yes, DialogResult.No },
            new[] { DialogResult.Retry, DialogResult.Cancel },
        };

        public DialogResult Show(string registryKey, string valueName, DialogResult result, string checkText,
            string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKey))
            {
                if (key != null && key.GetValue(valueName) != null)
                    return result;
            }

            using (Form dialog = new Form())
            {
                dialog.Text = caption;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.MinimizeBox = dialog.MaximizeBox = false;
                dialog.ClientSize = new Size(380, 120);
                dialog.Controls.Add(new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), Image = IconOf(icon) });
                dialog.Controls.Add(new Label { Location = new Point(56, 12), Size = new Size(312, 40), Text = text });
                CheckBox check = new CheckBox { Location = new Point(56, 56), Size = new Size(312, 20), Text = checkText };
                dialog.Controls.Add(check);

                DialogResult[] set = ButtonSets[(int)buttons];
                for (int i = 0; i < set.Length; i++)
                {
                    Button button = new Button { Text = set[i].ToString(), DialogResult = set[i], Size = new Size(75, 23) };
                    button.Location = new Point(dialog.ClientSize.Width - (set.Length - i) * 81, 88);
                    dialog.Controls.Add(button);
                }

                DialogResult answer = dialog.ShowDialog();
                if (check.Checked && answer == result)
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKey))
                        key.SetValue(valueName, 1);
                }
                return answer;
            }
        }

        private static Image IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand: return SystemIcons.Hand.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Exclamation: return SystemIcons.Exclamation.ToBitmap();
                case MessageBoxIcon.Asterisk: return SystemIcons.Asterisk.ToBitmap();
                default: return null;
            }
        }
    }
}
