using System.Windows.Forms;

namespace Privevex.Noah
{
    /// <summary>
    /// The program's WinForms-style message box; the caption comes first.
    /// </summary>
    public static class NWMessageBox
    {
        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, MessageBoxIcon.None, defaultButton);
        }
    }
}
