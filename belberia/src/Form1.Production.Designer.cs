namespace belberia
{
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
    }
}
