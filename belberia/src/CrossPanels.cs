using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace belberia
{
	// The panels and helpers the rules of CrossVisible.cs act on besides parameters and
	// descriptions (notes, values, dates, selections, bit fields, pictures, lists, record lists),
	// with the members the rules use.

	public class NotePanel : ActivePanel
	{
		public ArrayList Cross1Draw = new ArrayList();
		public ArrayList Cross2Draw = new ArrayList();

		/// <summary>
		/// Redraws the note after a change of its cause.
		/// </summary>
		public void Draw(ParameterPanel sender)
		{
			Invalidate();
		}
	}

	public class ValuePanel : ActivePanel
	{
		public bool FormattingNumber;
		public bool IsLiftSheet;
		public string[][] headAndBody;
		private double value;

		public double Value
		{
			get { return value; }
			set
			{
				this.value = value;
				Text = FormattingNumber ? value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		public void SetHeadAndBody(string[][] hb)
		{
			headAndBody = hb;
		}
	}

	public class DatePanel : ActivePanel
	{
		public bool IsUpdatingTextBox = true;
		private double value;

		/// <summary>
		/// The date as an OLE automation date; the text follows while IsUpdatingTextBox.
		/// </summary>
		public double Value
		{
			get { return value; }
			set
			{
				this.value = value;
				if (IsUpdatingTextBox) Text = DateTime.FromOADate(value).ToString();
			}
		}

		public event EventHandler Executed;

		public void EventExecute(object sender)
		{
			if (Executed != null) Executed(this, EventArgs.Empty);
		}
	}

	public enum EditingType
	{
		Binary_Value,
		Model,
	}

	public class SelectionPanel : ParameterPanel
	{
		public EditingType SelectionType;
		public int SelCellValue;
		public int SelCellModel;
		public bool IsLiftSheet;
		public string[][] headAndBody;
		public SelectionBase CrossBase = new SelectionBase();

		public SelectionPanel(string nm)
			: base(false, nm, "", tBPEhParameterPanelType.Combo, null, null, null, 1, 0, false, false, "", 0, 0, 0, 0, 0)
		{
		}

		public void SetHeadAndBody(string[][] hb)
		{
			headAndBody = hb;
		}
	}

	/// <summary>
	/// The files a selection refers to, in a folder (PathFile): a record's file, or one to add.
	/// </summary>
	public class SelectionBase
	{
		public string PathFile = "";

		public string Download(long record, out ListaSession session)
		{
			session = new ListaSession();
			return Path.Combine(PathFile, record.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public DialogResult Upload(string ext, out ListaSession session)
		{
			session = new ListaSession();
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "*" + ext + "|*" + ext;
				DialogResult dr = ofd.ShowDialog();
				if (dr == DialogResult.OK) PathFile = ofd.FileName;
				return dr;
			}
		}
	}

	public class ListaSession
	{
	}

	public class BitFieldPanel : ActivePanel
	{
		public int Value;
	}

	public class SelClassPanel : ActivePanel
	{
		public void RefreshSelectionWithoutWrite()
		{
			Invalidate();
		}
	}

	public class SheetPanel : ActivePanel
	{
	}

	public class PicturePanel : ActivePanel
	{
		public bool LinkWithSheet;

		public void setVisibilityState(bool en)
		{
			Visible = en;
		}

		public void ExecuteMouseClick(object sender)
		{
			OnClick(EventArgs.Empty);
		}
	}

	public class ListBoxPanel : ActivePanel
	{
		public ListBox listBox = new ListBox();

		public ListBoxPanel()
		{
			listBox.Dock = DockStyle.Fill;
			Controls.Add(listBox);
		}

		public void BeginUpdate() { listBox.BeginUpdate(); }
		public void EndUpdate() { listBox.EndUpdate(); }
		public void ItemReset() { listBox.Items.Clear(); }
		public void ItemAdd(string str) { listBox.Items.Add(str); }
	}

	/// <summary>
	/// A record list in an INI-style file: the lines of [section], each split on commas; the
	/// first line is the header.
	/// </summary>
	public static class IniListManager
	{
		public static string[][] Load(string file, string section)
		{
			List<string[]> rows = new List<string[]>();
			bool inSection = false;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.StartsWith("["))
				{
					inSection = line.Trim('[', ']') == section;
					continue;
				}
				if (inSection && line.Length > 0 && !line.StartsWith(";"))
					rows.Add(line.Split(','));
			}
			return rows.ToArray();
		}
	}

	/// <summary>
	/// Entries are "name=value" strings; a query gives the values of a name (or of name.field).
	/// </summary>
	public static class EntryHandler
	{
		public static string[] Query(ArrayList entryList, string name)
		{
			List<string> found = new List<string>();
			if (entryList != null)
				foreach (object o in entryList)
				{
					string s = o as string;
					if (s != null && s.StartsWith(name + "="))
						found.Add(s.Substring(name.Length + 1));
				}
			return found.ToArray();
		}

		public static string[] Query(ArrayList entryList, string name, string field)
		{
			return Query(entryList, name + "." + field);
		}
	}

	/// <summary>
	/// Opening record files (text in the text editor, pictures in a window) and the count of
	/// entries still to download.
	/// </summary>
	public static class Legacy
	{
		public static int SumEntryCount;
		public static LegacySession Session;

		/// <summary>
		/// A path without extension names a text file.
		/// </summary>
		public static string OpenExt(string path)
		{
			return path + ".txt";
		}

		public static void ViewTXT(string path)
		{
			Form f = new Form();
			f.Text = path;
			TextBox tb = new TextBox();
			tb.Multiline = true;
			tb.ReadOnly = true;
			tb.ScrollBars = ScrollBars.Both;
			tb.Dock = DockStyle.Fill;
			tb.Text = File.ReadAllText(path);
			f.Controls.Add(tb);
			f.Show();
		}

		public static void ViewImage(string path)
		{
			Form f = new Form();
			f.Text = path;
			PictureBox pb = new PictureBox();
			pb.Dock = DockStyle.Fill;
			pb.SizeMode = PictureBoxSizeMode.Zoom;
			pb.Image = System.Drawing.Image.FromFile(path);
			f.Controls.Add(pb);
			f.Show();
		}
	}

	/// <summary>
	/// The record of the accesses of a session: alias, type, list, id, path per line.
	/// </summary>
	public class LegacySession
	{
		public List<string> log = new List<string>();

		public void LogAction(long alias, long type, ListaSession list, long id, string path)
		{
			log.Add(alias + ";" + type + ";" + id + ";" + path);
		}
	}

	/// <summary>
	/// Permissions by their two-letter code (e.g. "RN", "RA").
	/// </summary>
	public class VerbiCommand
	{
		private Dictionary<string, bool> granted = new Dictionary<string, bool>();

		public bool this[string code]
		{
			get { bool b; return granted.TryGetValue(code, out b) && b; }
			set { granted[code] = value; }
		}
	}

	/// <summary>
	/// The values a selection parameter takes to enable the markup, and to open a record; the
	/// extension of the record text files.
	/// </summary>
	public static class NGenerator
	{
		public const int EnableMkup = 1;
		public const int ActionOpenSec = 1;
		public const string NTXT_EXT = ".txt";
	}
}
