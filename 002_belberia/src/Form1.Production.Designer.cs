namespace belberia
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Melsatra;

    partial class Form1
    {
        /// <summary>
        /// The production page ("Running Productions", in the production environment only): a
        /// batch of a product code from a first serial number, its ZPL labels through the print
        /// server, and the password of a selected list line sent to the board.
        /// </summary>
        private void InitializeProduction()
        {
            this.provvisorioInitProduzione_parte1();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBoxEtic0 = new System.Windows.Forms.GroupBox();
            this.comboBoxEtic = new System.Windows.Forms.ComboBox();
            this.labelEtic1 = new System.Windows.Forms.Label();
            this.textBox241 = new System.Windows.Forms.TextBox();
            this.labelEtic2 = new System.Windows.Forms.Label();
            this.textBox242 = new System.Windows.Forms.TextBox();
            this.buttonEtic1 = new System.Windows.Forms.Button();
            this.buttonEtic3 = new System.Windows.Forms.Button();
            this.groupBoxTxtProd = new System.Windows.Forms.GroupBox();
            this.textBoxTxtProd = new System.Windows.Forms.TextBox();
            this.buttonTxtProd = new System.Windows.Forms.Button();
            this.buttonTxtProdClear = new System.Windows.Forms.Button();
            this.backgroundWorkerEtichette = new System.ComponentModel.BackgroundWorker();
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBoxTxtProd);
            this.tabPage2.Controls.Add(this.groupBoxEtic0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = Woerter.tabPage_Produzione;
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBoxEtic0
            // 
            this.groupBoxEtic0.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.comboBoxEtic, this.labelEtic1, this.textBox241, this.labelEtic2, this.textBox242, this.buttonEtic1, this.buttonEtic3});
            this.groupBoxEtic0.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEtic0.Height = 56;
            this.groupBoxEtic0.Name = "groupBoxEtic0";
            // 
            // comboBoxEtic
            // 
            this.comboBoxEtic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEtic.Location = new System.Drawing.Point(10, 22);
            this.comboBoxEtic.Name = "comboBoxEtic";
            this.comboBoxEtic.Width = 90;
            // 
            // labelEtic1
            // 
            this.labelEtic1.AutoSize = true;
            this.labelEtic1.Location = new System.Drawing.Point(110, 25);
            this.labelEtic1.Name = "labelEtic1";
            this.labelEtic1.Text = "S/N";
            // 
            // textBox241
            // 
            this.textBox241.Location = new System.Drawing.Point(145, 22);
            this.textBox241.Name = "textBox241";
            this.textBox241.Width = 80;
            // 
            // labelEtic2
            // 
            this.labelEtic2.AutoSize = true;
            this.labelEtic2.Location = new System.Drawing.Point(235, 25);
            this.labelEtic2.Name = "labelEtic2";
            this.labelEtic2.Text = "N";
            // 
            // textBox242
            // 
            this.textBox242.Location = new System.Drawing.Point(255, 22);
            this.textBox242.Name = "textBox242";
            this.textBox242.Text = "1";
            this.textBox242.Width = 40;
            // 
            // buttonEtic1
            // 
            this.buttonEtic1.Location = new System.Drawing.Point(310, 20);
            this.buttonEtic1.Name = "buttonEtic1";
            this.buttonEtic1.Text = Woerter.Button_New;
            this.buttonEtic1.Click += new System.EventHandler(this.buttonEtic1_Click);
            // 
            // buttonEtic3
            // 
            this.buttonEtic3.Location = new System.Drawing.Point(395, 20);
            this.buttonEtic3.Name = "buttonEtic3";
            this.buttonEtic3.Text = Woerter.TS_Menu_Print;
            this.buttonEtic3.Click += new System.EventHandler(this.buttonEtic3_Click);
            // 
            // groupBoxTxtProd
            // 
            this.groupBoxTxtProd.Controls.Add(this.textBoxTxtProd);
            this.groupBoxTxtProd.Controls.Add(this.buttonTxtProd);
            this.groupBoxTxtProd.Controls.Add(this.buttonTxtProdClear);
            this.groupBoxTxtProd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTxtProd.Name = "groupBoxTxtProd";
            this.groupBoxTxtProd.Text = Woerter.groupBox_TxtProd;
            this.groupBoxTxtProd.VisibleChanged += new System.EventHandler(this.groupBoxTxtProd_VisibleChanged);
            // 
            // textBoxTxtProd
            // 
            this.textBoxTxtProd.Multiline = true;
            this.textBoxTxtProd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTxtProd.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.textBoxTxtProd.Name = "textBoxTxtProd";
            this.textBoxTxtProd.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxTxtProd.WordWrap = false;
            this.toolTip1.SetToolTip(this.textBoxTxtProd, Woerter.TT_24_TextBoxTxtProd);
            // 
            // buttonTxtProd
            // 
            this.buttonTxtProd.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonTxtProd.Name = "buttonTxtProd";
            this.buttonTxtProd.Text = Woerter.Button_Send;
            this.toolTip1.SetToolTip(this.buttonTxtProd, Woerter.TT_25_buttonTxtProd);
            this.buttonTxtProd.Click += new System.EventHandler(this.buttonTxtProd_Click);
            // 
            // buttonTxtProdClear
            // 
            this.buttonTxtProdClear.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonTxtProdClear.Name = "buttonTxtProdClear";
            this.buttonTxtProdClear.Text = Woerter.Button_Clear;
            this.buttonTxtProdClear.Click += new System.EventHandler(this.buttonTxtProdClear_Click);
            // 
            // backgroundWorkerEtichette
            // 
            this.backgroundWorkerEtichette.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEtichette_DoWork);
            this.backgroundWorkerEtichette.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEtichette_RunWorkerCompleted);

            if (myVC.IsProduzione())
            {
                this.tabControl1.Controls.Add(this.tabPage2);
                string[] codici = myProd.GetCodiciWELRAVIA() == null ? new string[0] : Etichette.GetSettings().codiciWelravia;
                this.comboBoxEtic.Items.AddRange(codici);
                if (codici.Length > 0)
                    this.comboBoxEtic.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A new batch: one file per piece, the batch list (shown) and the upload packet.
        /// </summary>
        private void buttonEtic1_Click(object sender, EventArgs e)
        {
            try
            {
                Produzione.codiceWELRAVIALotto = this.comboBoxEtic.Text;
                myProd.GetCodiciWELRAVIA();
                myProd.ProduciEtichetteLotto(this.comboBoxEtic.Text, UInt64.Parse(this.textBox241.Text), int.Parse(this.textBox242.Text));
                this.textBoxTxtProd.Text = myProd.ShowListUltimoLotto();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Woerter.tabPage_Produzione);
            }
        }

        /// <summary>
        /// The ZPL label of every piece of the last batch, to the print server (from the print
        /// server's common.ini named in the INI).
        /// </summary>
        private void buttonEtic3_Click(object sender, EventArgs e)
        {
            if (this.backgroundWorkerEtichette.IsBusy || Produzione.numPezziLotto == 0)
                return;
            GlobalStatic.melsatraCommonIniPath = myIniManager.GetValue(tIniKeys.melsatraCommonIniPath);
            this.buttonEtic3.Enabled = false;
            this.backgroundWorkerEtichette.RunWorkerAsync(new object[] { Produzione.codiceWELRAVIALotto, (int)Produzione.inizioLottoSN, Produzione.numPezziLotto });
        }

        private void backgroundWorkerEtichette_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] lot = (object[])e.Argument;
            GlobalStatic.melsatraIniDictionary = ZetaIni.RetrieveDictionaryFromIni(GlobalStatic.melsatraCommonIniPath);
            for (int i = 0; i < (int)lot[2]; i++)
                ZetaIni.PrintEtichettaSingola((string)lot[0], (int)lot[1] + i, false);
        }

        private void backgroundWorkerEtichette_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.buttonEtic3.Enabled = true;
            this.statusMessage.Text = (e.Error == null) ? Woerter.TS_Menu_Print + ": " + Produzione.numPezziLotto : e.Error.Message;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, Woerter.TS_Menu_Print);
        }

        /// <summary>
        /// The list line holding the cursor (name;n;S/N;label;PWD-1;PWD-2) gives the serial and
        /// its passwords; PWD-2 goes to the board on the open port.
        /// </summary>
        private void buttonTxtProd_Click(object sender, EventArgs e)
        {
            try
            {
                // The caret's line is counted in the text before it: GetLineFromCharIndex gives
                // another line under Mono than under Windows.
                string[] record = this.textBoxTxtProd.Lines[this.textBoxTxtProd.Text.Substring(0, this.textBoxTxtProd.SelectionStart).Split('\n').Length - 1].Split(';');
                string line = myProd.ProduciListaPwd(this.comboBoxEtic.Text, new string[] { "", record[2], record[4], record[5] });
                myGenInfoDue.UpLoadPwd(myProd.GetActualWB1Pwd());
                this.statusMessage.Text = Woerter.Button_Send + ": " + line.Trim();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Woerter.TT_25_buttonTxtProd);
            }
        }

        private void buttonTxtProdClear_Click(object sender, EventArgs e)
        {
            this.textBoxTxtProd.Clear();
        }

        /// <summary>
        /// Mono keeps a multiline text box docked in a group box at its first height (one line)
        /// until it has a window: once the page is shown, the list is laid out again over it.
        /// </summary>
        private void groupBoxTxtProd_VisibleChanged(object sender, EventArgs e)
        {
            this.groupBoxTxtProd.PerformLayout();
        }
    }
}
