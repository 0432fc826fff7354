using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// Holds editor state and file names. Each value is null until its setter runs.
	/// </summary>
	public class TextEditor
	{
		private tStatusTerminalEdit statusTE;

		private string lastOpenedFile;
		private string lastSavedFile;
		private string lastWorkingFile;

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
	}
}
