/*
 * Provides a search dialog over a two-column table. Text typed in either box selects,
 * case-insensitively, the rows whose first or second column contains it. A double-click or F2 on
 * the selection reports one row to listeners. The caller builds the dialog with a search type and
 * an index, fills it with SetDataSource, and may sort it or call FindAllItems. The index is kept
 * in the grid's Tag and, with the chosen row's two cells, is copied into one shared
 * FindDataEventArgs that OnFindData hands to the FindData delegate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Melsatra
{
	/// <summary>
	/// Descrizione di riepilogo per Find.
	/// </summary>
	public class Find : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxRicerca;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView dataGridViewRicerca;
		private tSearch tipoRicerca;
		private FindDataEventArgs fdEA;
		/// <summary>
		/// Listeners receive the same fdEA instance on every report, so its fields are overwritten
		/// by each later report.
		/// </summary>
		public FindDataEventHandler FindData;
		private static char[] arrBlank = {' ', '\t'};
		private System.Windows.Forms.Button buttonClear;
		
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Find(tSearch tipo, int indice)
		{
			//
			// Necessaria per il supporto della finestra di progettazione
			//
			InitializeComponent();

			// The search type decides which matching branch FindItem takes, and it is also stored
			// once in the event arguments.
			tipoRicerca = tipo;
			fdEA = new FindDataEventArgs();
			fdEA.tipo = tipo;
			groupBoxRicerca.Text = "Ricerca per " + tipo;
			textBox1.Focus();
			// Stored as a boxed int because both report handlers cast Tag back with (int).
			dataGridViewRicerca.Tag = indice;
		}

		private void ReleaseResources()
		{
			if(components != null)
				components.Dispose();
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Il contenuto del
		/// metodo deve corrispondere al contenuto del metodo 'InitializeComponent'.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridViewRicerca = new System.Windows.Forms.DataGridView();
			this.groupBoxRicerca = new System.Windows.Forms.GroupBox();
			this.buttonClear = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxRicerca.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewRicerca
			// 
			this.dataGridViewRicerca.AllowUserToAddRows = false;
			this.dataGridViewRicerca.AllowUserToDeleteRows = false;
			this.dataGridViewRicerca.AllowUserToResizeColumns = false;
			this.dataGridViewRicerca.AllowUserToResizeRows = false;
			this.dataGridViewRicerca.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | 
				System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dataGridViewRicerca.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.dataGridViewRicerca.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewRicerca.Location = new System.Drawing.Point(8, 120);
			this.dataGridViewRicerca.Name = "dataGridViewRicerca";
			this.dataGridViewRicerca.ReadOnly = true;
			this.dataGridViewRicerca.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dataGridViewRicerca.Size = new System.Drawing.Size(272, 376);
			this.dataGridViewRicerca.TabIndex = 2;
			this.dataGridViewRicerca.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewRicerca_CellMouseDoubleClick);
			this.dataGridViewRicerca.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.DataGridViewRicerca_SortCompare);
			this.dataGridViewRicerca.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGridViewRicerca_KeyDown);
			// 
			// groupBoxRicerca
			// 
			this.groupBoxRicerca.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBoxRicerca.Controls.Add(this.buttonClear);
			this.groupBoxRicerca.Controls.Add(this.textBox2);
			this.groupBoxRicerca.Controls.Add(this.textBox1);
			this.groupBoxRicerca.Controls.Add(this.label2);
			this.groupBoxRicerca.Controls.Add(this.label1);
			this.groupBoxRicerca.Location = new System.Drawing.Point(8, 0);
			this.groupBoxRicerca.Name = "groupBoxRicerca";
			this.groupBoxRicerca.Size = new System.Drawing.Size(272, 104);
			this.groupBoxRicerca.TabIndex = 3;
			this.groupBoxRicerca.TabStop = false;
			this.groupBoxRicerca.Text = "Ricerca per..";
			// 
			// buttonClear
			// 
			this.buttonClear.BackColor = System.Drawing.Color.LightGray;
			this.buttonClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonClear.Location = new System.Drawing.Point(208, 72);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(56, 24);
			this.buttonClear.TabIndex = 4;
			this.buttonClear.Text = "Annulla";
			this.buttonClear.UseVisualStyleBackColor = false;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(16, 72);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(176, 20);
			this.textBox2.TabIndex = 3;
			this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(16, 32);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(176, 20);
			this.textBox1.TabIndex = 2;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Sottolivello";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Livello";
			// 
			// Find
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.ClientSize = new System.Drawing.Size(296, 518);
			this.Controls.Add(this.groupBoxRicerca);
			this.Controls.Add(this.dataGridViewRicerca);
			this.Name = "Find";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find";
			this.groupBoxRicerca.ResumeLayout(false);
			this.groupBoxRicerca.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		
		/// <summary>
		/// Both boxes rerun the whole search on every keystroke, so clearing one box through
		/// buttonClear also re-searches.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			FindItem();
		}

		private void textBox2_TextChanged(object sender, System.EventArgs e)
		{
			FindItem();
		}

		private void FindItem()
		{
			int nRow;
			int rowIndex = dataGridViewRicerca.Rows.Count;

			// ClearSelection drops the previous matches, so only rows matching the current text
			// remain selected.
			dataGridViewRicerca.Update();
			dataGridViewRicerca.ClearSelection();

			// An empty box adds no matches, so with both boxes empty the grid ends with nothing
			// selected.
			if(textBox1.Text != string.Empty) {
				if(tipoRicerca == tSearch.Directory || tipoRicerca == tSearch.Directory
					||tipoRicerca == tSearch.Directory && textBox1.Text.StartsWith("\\\\")) {
					// Each matching row is selected and made current, so the last match in grid
					// order ends as the current row. Every cell must hold a string: a DBNull value
					// fails the cast and a null one fails ToLower.
					for(nRow = 0; nRow <= rowIndex -1; nRow++) {
						if(((string) dataGridViewRicerca.Rows[nRow].Cells[0].Value).ToLower().IndexOf(textBox1.Text.ToLower()) >= 0) {
							dataGridViewRicerca.Rows[nRow].Selected = true;
							dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[nRow].Cells[0];
						}
					}
				}
				else {
					for(nRow = 0; nRow <= rowIndex -1; nRow++) {
						if(((string) dataGridViewRicerca.Rows[nRow].Cells[0].Value).ToLower().IndexOf(textBox1.Text.ToLower()) >= 0
							|| ((string) dataGridViewRicerca.Rows[nRow].Cells[0].Value).ToLower().StartsWith(textBox1.Text.ToLower())) {
							dataGridViewRicerca.Rows[nRow].Selected = true;
							dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[nRow].Cells[0];
						}
					}
				}
			} 
			// Matches on column 1 are added to those from column 0, so a row is selected if it
			// matches either box.
			if(textBox2.Text != string.Empty) {
				for(nRow = 0; nRow <= rowIndex -1; nRow++) {
					if(((string) dataGridViewRicerca.Rows[nRow].Cells[1].Value).ToLower().IndexOf(textBox2.Text.ToLower()) >= 0
						|| ((string) dataGridViewRicerca.Rows[nRow].Cells[1].Value).ToLower().StartsWith(textBox2.Text.ToLower())) {
						dataGridViewRicerca.Rows[nRow].Selected = true;
						dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[nRow].Cells[0];
					}
				}
			}

			// The caret is moved to the column the user is filtering on. For example, with
			// textBox2 filled it lands on column 1 of the last matched row.
			if(dataGridViewRicerca.CurrentCell != null)
				if(textBox2.Text != string.Empty)
					dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[dataGridViewRicerca.CurrentRow.Index].Cells[1];
				else
					dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[dataGridViewRicerca.CurrentRow.Index].Cells[0];
		}

		public void FindAllItems()
		{
			int nRow;
			int rowIndex = dataGridViewRicerca.Rows.Count;

			dataGridViewRicerca.Update();
			dataGridViewRicerca.ClearSelection();

			// Selects every row whose column 0 contains either of two fixed texts, ignoring case,
			// with the same last-match-is-current rule as FindItem.
			for(nRow = 0; nRow < rowIndex; nRow++) {
				if(((string) dataGridViewRicerca.Rows[nRow].Cells[0].Value).ToLower().IndexOf("bpe") >= 0
						|| ((string) dataGridViewRicerca.Rows[nRow].Cells[0].Value).ToLower().IndexOf("idp") >= 0) {
					dataGridViewRicerca.Rows[nRow].Selected = true;
					dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[nRow].Cells[0];
				}
			}
			if(dataGridViewRicerca.CurrentCell != null)
				dataGridViewRicerca.CurrentCell = dataGridViewRicerca.Rows[dataGridViewRicerca.CurrentRow.Index].Cells[0];
		}

		/// <summary>
		/// The rows to search: column 0 the code (level), column 1 the description (sub-level).
		/// </summary>
		public void SetDataSource(DataTable tabella)
		{
			dataGridViewRicerca.DataSource = tabella;
		}

		public void Sort(int colIndex, ListSortDirection direction)
		{
			// Columns[colIndex] throws if the index is outside the grid's columns.
			DataGridViewColumn column = this.dataGridViewRicerca.Columns[colIndex];
			this.dataGridViewRicerca.Sort(column, direction);
		}

		private void DataGridViewRicerca_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			char[] arrCompara1 = e.CellValue1.ToString().ToCharArray();
			char[] arrCompara2 = e.CellValue2.ToString().ToCharArray();

			int nLenghtC1 = arrCompara1.Length;
			int nLenghtC2 = arrCompara2.Length;

			// Only this case is decided here: a value shorter than 3 characters sorts before one
			// longer than 5. For example, "ab" against "abcdef" gives -100, and the same pair
			// reversed gives 100.
			if(nLenghtC1 < 3 && nLenghtC2 > 5) {
				e.SortResult = -100;
				return;
			}

			if(nLenghtC2 < 3 && nLenghtC1 > 5) {
				e.SortResult = 100;
				return;
			}
		}

		private void DataGridViewRicerca_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			int nRow;
			int rowIndex = dataGridViewRicerca.Rows.Count;
			string strFileName;
			string strFileNameDir;
			int cellIndex;

			if(((DataGridView) sender).CurrentCell 	== null) return;

			if(((DataGridView) sender).CurrentCell.ColumnIndex == 0)
				cellIndex = 1;
			else
				cellIndex = 0;

			// Only the first selected row whose code or description starts with a backslash is
			// reported; any further ones are ignored.
			for(nRow = 0; nRow <= rowIndex -1; nRow++) {
				if(dataGridViewRicerca.Rows[nRow].Selected) {
					strFileName = dataGridViewRicerca.Rows[nRow].Cells[0].Value.ToString();
					strFileNameDir = dataGridViewRicerca.Rows[nRow].Cells[1].Value.ToString();

					if(strFileName.StartsWith("\\") || strFileNameDir.StartsWith("\\")) {
						fdEA.indice = (int) dataGridViewRicerca.Tag;
						fdEA.descrizione = strFileNameDir;
						// Column 0 goes to codice and column 1 to descrizione.
						fdEA.codice = strFileName;
						this.OnFindData(fdEA);
						break;
					}
				}
			}
		}

		private void DataGridViewRicerca_KeyDown(object sender, KeyEventArgs e)
		{
			int nRow;
			int rowIndex = dataGridViewRicerca.Rows.Count;
			string strFileName;
			string strFileNameDir;

			// F2 is the counterpart of a double-click: it reports the first selected row where
			// neither cell starts with a backslash.
			if(e.KeyCode != Keys.F2) return;
			
			for(nRow = 0; nRow <= rowIndex -1; nRow++) {
				if(dataGridViewRicerca.Rows[nRow].Selected) {
					strFileName = dataGridViewRicerca.Rows[nRow].Cells[0].Value.ToString();
					strFileNameDir = dataGridViewRicerca.Rows[nRow].Cells[1].Value.ToString();

					if(!(strFileName.StartsWith("\\") || strFileNameDir.StartsWith("\\"))) {
						fdEA.indice = (int) dataGridViewRicerca.Tag;
						fdEA.descrizione = strFileNameDir;
						fdEA.codice = strFileName;
						this.OnFindData(fdEA);
						break;
					}
				}
			}
		}
		
		protected virtual void OnFindData(FindDataEventArgs fdea)
		{
			if(FindData != null)
				FindData(this, fdea);
		}

		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			textBox1.Text = string.Empty;
			textBox2.Text = string.Empty;
		}

		private void dataGridViewRicerca_SortCompare(object sender, System.Windows.Forms.DataGridViewSortCompareEventArgs e)
		{

		}

		/// <summary>
		/// base.Dispose runs in finally, so the form is disposed even if releasing the component
		/// container throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				if(disposing)
					ReleaseResources();
			}
			finally {
				base.Dispose(disposing);
			}
		}
	}
}
