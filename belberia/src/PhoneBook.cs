using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace belberia
{
	/// <summary>
	/// The phone book: the numbers to call and their descriptions, kept in BELBERIASettings.xml
	/// (element phongroup, one phonedescr per number: attribute number, text the description).
	/// The list goes around as records "number;description" ended by CR LF. Save writes the file
	/// and closes the form with OK; Cancel closes it and writes nothing.
	/// </summary>
	public class PhoneBook : Form
	{
		public const string fileName = "BELBERIASettings.xml";
		private static char[] separatorRecord = new char[] { '\r', '\n' };
		private static char[] separatorFields = new char[] { ';' };
		private static QuestionSetReadAndScratchedMessage readAndScratchedMessage;
		private string filePath;
		private DataGridView dataGridView1;
		private Label labelCurrentNumber;
		private Button buttonSave;
		private Button buttonCancel;
		private ToolTip toolTip1;
		/// <summary>
		/// The row of the current number: an edit of it changes the current number.
		/// </summary>
		private DataGridViewRow currentRow;

		/// <summary>
		/// The form on phoneList, saving to path; current is the number to dial now.
		/// </summary>
		public PhoneBook(string phoneList, string current, string path)
		{
			filePath = path;
			InitializeComponent();
			labelCurrentNumber.Text = Woerter.PhoneBook_CurrentNumber + ": " + current;
			foreach (string record in phoneList.Split(separatorRecord, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] fields = record.Split(separatorFields);
				int n = dataGridView1.Rows.Add(fields[0], fields.Length > 1 ? fields[1] : "");
				if (fields[0] == current)
					currentRow = dataGridView1.Rows[n];
			}
		}

		private void InitializeComponent()
		{
			dataGridView1 = new DataGridView();
			labelCurrentNumber = new Label();
			buttonSave = new Button();
			buttonCancel = new Button();
			toolTip1 = new ToolTip();
			SuspendLayout();
			dataGridView1.Location = new Point(12, 36);
			dataGridView1.Name = "dataGridView1";
			dataGridView1.Size = new Size(420, 220);
			dataGridView1.Columns.Add("Number", Woerter.PhoneBook_Number);
			dataGridView1.Columns.Add("Description", Woerter.PhoneBook_Description);
			dataGridView1.Columns[0].Width = 150;
			dataGridView1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			labelCurrentNumber.Location = new Point(12, 10);
			labelCurrentNumber.Size = new Size(420, 20);
			buttonSave.Location = new Point(246, 266);
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new Size(90, 24);
			buttonSave.Text = Woerter.Button_Save;
			buttonSave.Click += new EventHandler(buttonSave_Click);
			buttonCancel.Location = new Point(342, 266);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(90, 24);
			buttonCancel.Text = Woerter.Button_Cancel;
			buttonCancel.DialogResult = DialogResult.Cancel;
			toolTip1.SetToolTip(buttonSave, Woerter.TT_44_PhoneBookSave);
			toolTip1.SetToolTip(buttonCancel, Woerter.TT_45_PhoneBookCancel);
			ClientSize = new Size(444, 300);
			Controls.Add(labelCurrentNumber);
			Controls.Add(dataGridView1);
			Controls.Add(buttonSave);
			Controls.Add(buttonCancel);
			CancelButton = buttonCancel;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PhoneBook";
			StartPosition = FormStartPosition.CenterParent;
			Text = Woerter.PhoneBook;
			ResumeLayout(false);
		}

		/// <summary>
		/// The grid's numbers as the phone list; rows without a number are left out.
		/// </summary>
		public string GetPhoneList()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				string number = Convert.ToString(row.Cells[0].Value).Trim();
				if (row.IsNewRow || number.Length == 0)
					continue;
				sb.Append(number + ";" + Convert.ToString(row.Cells[1].Value).Trim() + "\r\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The current number and its description as edited; null when its row was deleted or its
		/// number cleared.
		/// </summary>
		public string[] GetCurrentRecord()
		{
			if (currentRow == null || currentRow.Index < 0 || Convert.ToString(currentRow.Cells[0].Value).Trim().Length == 0)
				return null;
			return new string[] { Convert.ToString(currentRow.Cells[0].Value).Trim(), Convert.ToString(currentRow.Cells[1].Value).Trim() };
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			dataGridView1.EndEdit();
			SavePhoneList(filePath, GetPhoneList());
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The phone list of the settings file at path; "" when there is no file.
		/// </summary>
		public static string ReadPhoneList(string path)
		{
			if (!File.Exists(path))
				return "";
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			StringBuilder sb = new StringBuilder();
			foreach (XmlElement phone in doc.SelectNodes("/*/phongroup/phonedescr"))
				sb.Append(phone.GetAttribute("number") + ";" + phone.InnerText + "\r\n");
			return sb.ToString();
		}

		/// <summary>
		/// Writes phoneList as the phongroup of the settings file at path; the file's other
		/// settings stay.
		/// </summary>
		public static void SavePhoneList(string path, string phoneList)
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(path))
				doc.Load(path);
			else
				doc.AppendChild(doc.CreateElement("BELBERIASettings"));
			XmlNode group = doc.DocumentElement.SelectSingleNode("phongroup");
			if (group != null)
				doc.DocumentElement.RemoveChild(group);
			group = doc.DocumentElement.AppendChild(doc.CreateElement("phongroup"));
			foreach (string record in phoneList.Split(separatorRecord, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] fields = record.Split(separatorFields);
				XmlElement phone = doc.CreateElement("phonedescr");
				phone.SetAttribute("number", fields[0]);
				phone.InnerText = fields.Length > 1 ? fields[1] : "";
				group.AppendChild(phone);
			}
			doc.Save(path);
		}

		/// <summary>
		/// The last message read from the SIM and deleted there, with what it means; null until
		/// one is read.
		/// </summary>
		public static QuestionSetReadAndScratchedMessage GetQuestionSetReadAndScratchedMessage()
		{
			return readAndScratchedMessage;
		}
	}

	/// <summary>
	/// A message read from the SIM and deleted there.
	/// </summary>
	public class QuestionSetReadAndScratchedMessage
	{
		public QuestionSection MyReadMessage;
	}

	/// <summary>
	/// One message: the event it tells of (Denominator) and its text.
	/// </summary>
	public class QuestionSection
	{
		public string Denominator;
		public string Message;
	}
}
