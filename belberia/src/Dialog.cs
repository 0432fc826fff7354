using System.Windows.Forms;

namespace belberia
{
	public static class Dialog
	{
		/// <summary>
		/// Shows text followed by detail in an error box.
		/// </summary>
		public static void Error(string text, string detail)
		{
			MessageBox.Show(text + detail, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
