namespace belberia
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Melsatra;

    /// <summary>
    /// The production page: a batch and its labels, a list line's password sent to the board.
    /// </summary>
    public partial class Form1
    {
        /// <summary>
        /// The last batch made here (code, first serial, pieces), the one Print prints: Send
        /// rebuilds Produzione's batch state for the one serial it sends.
        /// </summary>
        private object[] lottoUltimo = { "", 0, 0 };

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
                this.lottoUltimo = new object[] { Produzione.codiceWELRAVIALotto, (int)Produzione.inizioLottoSN, Produzione.numPezziLotto };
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
            if (this.backgroundWorkerEtichette.IsBusy || (int)this.lottoUltimo[2] == 0)
                return;
            GlobalStatic.melsatraCommonIniPath = myIniManager.GetValue(tIniKeys.melsatraCommonIniPath);
            this.buttonEtic3.Enabled = false;
            this.backgroundWorkerEtichette.RunWorkerAsync(this.lottoUltimo);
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
            this.statusMessage.Text = (e.Error == null) ? Woerter.TS_Menu_Print + ": " + this.lottoUltimo[2] : e.Error.Message;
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
