using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// Message box of the device-test pages: text only, OK button.
    /// </summary>
    public static class NRMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }
    }
}
