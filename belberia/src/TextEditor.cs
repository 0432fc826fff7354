/*
 * Keeps the text of one working file in memory, with a status that follows its life: blank, open,
 * modified, off. Load reads the file named as the last working file, Replace edits the text,
 * PrintCopy sends it to the printer and Quit drops it. Load must succeed before Replace or
 * PrintCopy, since both use the loaded text.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace belberia
{
	public class TextEditor
	{
		private tStatusTerminalEdit statusTE;

		private string lastOpenedFile;
		private string lastSavedFile;
		private string lastWorkingFile;
		private string text;

		public TextEditor ()
		{
		}

		public void SetLastWorkingFile(string name) {
			this.lastWorkingFile = name;
		}

		public string GetLastWorkingFile() {
			return this.lastWorkingFile;
		}

		public void SetLastOpenedFile(string name) {
			this.lastOpenedFile = name;
		}

		public string GetLastOpenedFile() {
			return this.lastOpenedFile;
		}

		public void SetLastSavedFile(string name) {
			this.lastSavedFile = name;
		}

		public string GetLastSavedFile() {
			return this.lastSavedFile;
		}

		public void SetStatusTE(tStatusTerminalEdit st) {
			this.statusTE = st;
		}

		public tStatusTerminalEdit GetStatusTE() {
			return this.statusTE;
		}

		/// <summary>
		/// The file Load reads, e.g. a label copied from its template.
		/// </summary>
		public void SetNewWorkingFileDefault(string name) {
			this.lastWorkingFile = name;
			this.text = null;
			this.statusTE = tStatusTerminalEdit.Blank;
		}

		/// <summary>
		/// Reads the working file (ISO-8859-15, as the production files); false when it cannot be
		/// read.
		/// </summary>
		public bool Load() {
			try {
				this.text = File.ReadAllText(this.lastWorkingFile, Encoding.GetEncoding("iso-8859-15"));
			}
			catch (Exception) {
				// On failure the previous text and status stay as they were.
				return false;
			}
			this.statusTE = tStatusTerminalEdit.Open;
			return true;
		}

		public void Replace(string oldValue, string newValue) {
			this.text = this.text.Replace(oldValue, newValue);
			this.statusTE = tStatusTerminalEdit.Modified;
		}

		/// <summary>
		/// Prints the text, line by line, on the default printer.
		/// </summary>
		public void PrintCopy() {
			// Listing "\r\n" before "\n" makes a Windows line ending split as one separator,
			// leaving no stray '\r' at the end of each line.
			string[] lines = this.text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
			// Captured by the page handler, so it carries the next unprinted line from one page to
			// the next.
			int next = 0;
			using (PrintDocument pd = new PrintDocument())
			using (Font font = new Font(FontFamily.GenericMonospace, 10)) {
				pd.PrintPage += delegate (object sender, PrintPageEventArgs e) {
					float y = e.MarginBounds.Top;
					float h = font.GetHeight(e.Graphics);
					// A line is drawn only if it fits wholly above the bottom margin; the rest
					// waits for the next page, which is requested while HasMorePages is true.
					while (next < lines.Length && y + h <= e.MarginBounds.Bottom) {
						e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
						y += h;
					}
					e.HasMorePages = next < lines.Length;
				};
				pd.Print();
			}
		}

		public void Quit() {
			this.text = null;
			this.statusTE = tStatusTerminalEdit.Off;
		}
	}
}
