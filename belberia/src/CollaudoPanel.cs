/*
 * Runs the registration of a unit's test from a panel with four boxes (product, serial number,
 * customer, tester) and a status line. Typing in the boxes copies their trimmed values into static
 * fields, looks up the product description and asks the register whether the product and serial
 * number already have a test, which decides between a new insertion and an update.
 * Feed_DataReceived then takes a production result, builds the record from those static fields,
 * writes or simulates it, and prints the provisional label. Every status change is shown on the
 * fifth label and raised through StatusMessageEvent.
 */
using System;
using System.Data.Odbc;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Media;
using Melsatra;

namespace belberia
{
    public class CollaudoPanel : ActivePanel
    {
        #region ENUMS
        /// <summary>
        /// The step the panel last entered: set by Reset, by typing in the product or serial box,
        /// and by Feed_DataReceived, which leaves it Unknown after a completed registration.
        /// </summary>
        private enum tCollaudoType
        {
            Unknown,
            SelezioneIniziale,
            VerificaPresenzaRegistrazione,
            InserimentoRegistrazione,
            RecuperoDescrizione
        };
        #endregion

        #region EVENTS
        public event EventHandler CollaudoResetEvent;
        protected virtual void OnCollaudoResetEvent()
        {
            // The delegate is copied before the null check, so a subscriber removed between the
            // check and the call can't turn it into a null call.
            EventHandler handler = CollaudoResetEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion

        #region PRIVATE FIELDS
        private BPEhLink link;
        private bool simulazioneRegistrazione;
        private Label labelC1;
        private TextBox textBoxC1;
        private Button buttonC1;
        private Label labelSN;
        private TextBox textBoxSN;
        private Label labelC2;
        private TextBox textBoxC2;
        private Button buttonC2;
        private Label labelC3;
        private TextBox textBoxC3;
        private Button buttonC3;
        private Label[] arrLabel;
        private TextBox[] arrTextBox;
        /// <summary>
        /// Holds the Find window opened last by FindGenerico; FromFind_DataReceived closes
        /// whichever window this holds when a row is chosen.
        /// </summary>
        private Find myFind;
        /// <summary>
        /// What the registering user may do (e.g. "RN", "RA").
        /// </summary>
        public VerbiCommand UserPermission;
        private tCollaudoType collaudoOperation;
        private ToolTip toolTip = new ToolTip();
        #endregion

        #region STRINGS INIT
        /// <summary>
        /// These fields are static, so every CollaudoPanel shares them: a change in any panel's
        /// boxes overwrites them for all panels. Only names 0 to 3 are set, and those are the only
        /// ones the constructor's loop reads.
        /// </summary>
        static string[] arrFieldNames = new string[14];
        static string codProdotto;
        static string desProdotto;
        static string numSeriale;
        static string cliente;
        static string ordineProd;
        static string collaudatore;
        static string desModifica;
        static string contenutoFileTxt;
        static string eticSource;
        /// <summary>
        /// Stays Unknown until the register answers on the serial number; while it is Unknown,
        /// Feed_DataReceived refuses to register unless the feed brings its own type.
        /// </summary>
        static tRegistrazioneType tipoRegistrazione;
        static string memoPreB;
        static string memoInsB;
        static string memoAggB;
        static string memoCplB;
        static string memoSNpresente;
        static string memoSNassente;
        static string memoVerificaSN;
        static string memoLeggiSN;
        static string memoSelCollaudatore;
        static string memoSelCliente;
        static string memoOrdineProd;

        /// <summary>
        /// Runs once, before the first instance is built, so arrFieldNames is filled before the
        /// constructor's loop reads it.
        /// </summary>
        static CollaudoPanel()
        {
            arrFieldNames[0] = "Prodotto";
            arrFieldNames[1] = "Numero seriale";
            arrFieldNames[2] = "Cliente";
            arrFieldNames[3] = "Collaudatore";
            memoPreB = "Selezionare prodotto, cliente, collaudatore e numero seriale";
            memoInsB = "Nuovo inserimento registrato";
            memoAggB = "Aggiornamento registrato";
            memoCplB = "Registrazione completata";
            memoSNpresente = "Numero seriale presente: la registrazione aggiorna il collaudo";
            memoSNassente = "Numero seriale assente: la registrazione inserisce un nuovo collaudo";
            memoVerificaSN = "Verifica del numero seriale non riuscita: ";
            memoLeggiSN = "Registrazione senza numero seriale verificato";
            memoSelCollaudatore = "Selezionare il collaudatore";
            memoSelCliente = "Selezionare il cliente";
            memoOrdineProd = "Ordine di produzione";
        }
        #endregion

        public CollaudoPanel(bool bck, string dpName, CommonSerial refCS,
            BoardFamilyContainer refBFC, VersionContainer refVC, string orientation, 
            int row, int col, int w, int h, int x, int y, bool simuRegistrazione) : base(bck, orientation, row, col, w, h, x, y) {
            this.Name = dpName;
            this.link = new BPEhLink(bck, refCS, refBFC);
            this.simulazioneRegistrazione = simuRegistrazione;
            labelC1 = new Label(); textBoxC1 = new TextBox(); buttonC1 = new Button();
            labelSN = new Label(); textBoxSN = new TextBox();
            labelC2 = new Label(); textBoxC2 = new TextBox(); buttonC2 = new Button();
            labelC3 = new Label(); textBoxC3 = new TextBox(); buttonC3 = new Button();
            // one row each: product, serial number, customer, tester; then the state of the
            // registration
            arrLabel = new Label[] { labelC1, labelSN, labelC2, labelC3, new Label() };
            arrTextBox = new TextBox[] { textBoxC1, textBoxSN, textBoxC2, textBoxC3 };
            // Null in the serial slot, because that row has no lookup list; the loop skips adding
            // a button for it.
            Button[] arrButton = new Button[] { buttonC1, null, buttonC2, buttonC3 };
            for (int i = 0; i < arrTextBox.Length; i++) {
                arrLabel[i].Text = arrFieldNames[i];
                // The rows are 28 pixels apart. For example, row 2 (customer) has its label at
                // y=62, its box at y=60 and its button at y=59.
                arrLabel[i].SetBounds(4, 6 + 28 * i, 96, 20);
                arrTextBox[i].SetBounds(102, 4 + 28 * i, 130, 22);
                arrTextBox[i].TextChanged += textBox_TextChanged;
                this.panel.Controls.Add(arrLabel[i]);
                this.panel.Controls.Add(arrTextBox[i]);
                if (arrButton[i] != null) {
                    arrButton[i].Text = "...";
                    arrButton[i].SetBounds(236, 3 + 28 * i, 30, 24);
                    this.panel.Controls.Add(arrButton[i]);
                }
            }
            // The fifth label sits below the four rows at y=118 and spans the panel width less
            // 4-pixel margins; OnStatusMessageEvent writes every message here.
            arrLabel[4].SetBounds(4, 6 + 28 * 4, w - 8, 40);
            this.panel.Controls.Add(arrLabel[4]);
            buttonC1.Click += buttonC1_Click;
            buttonC2.Click += buttonC2_Click;
            buttonC3.Click += buttonC3_Click;
            // Reset comes last because it writes to arrLabel[4], which must already exist. No
            // handler is subscribed yet, so the initial prompt appears only on the label.
            Reset();
        }
        private bool IsVerificaPresenzaRegistrazione() {
            return collaudoOperation == tCollaudoType.VerificaPresenzaRegistrazione;
        }
        private bool IsInserimentoRegistrazione() {
            return collaudoOperation == tCollaudoType.InserimentoRegistrazione;
        }
        private bool IsNuovoInserimento() {
            return tipoRegistrazione == tRegistrazioneType.NuovoInserimento;
        }
        private bool IsAggiornamento() {
            return tipoRegistrazione == tRegistrazioneType.Aggiornamento;
        }
        #region OVERRIDDEN METHODS
        public void FeedVariables(string[] arrStr) { }
        #endregion

        #region EVENTHANDLERS
        /// <summary>
        /// A new product takes its description from the register; once product and serial
        /// number are there, the register tells whether the unit was tested (an update) or not
        /// (a new insertion).
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e) {
            // Every change in any box refreshes all four static values, so customer and tester
            // stay current even though their own changes start no lookup.
            codProdotto = textBoxC1.Text.Trim();
            numSeriale = textBoxSN.Text.Trim();
            cliente = textBoxC2.Text.Trim();
            collaudatore = textBoxC3.Text.Trim();
            try {
                if (sender == textBoxC1) {
                    collaudoOperation = tCollaudoType.RecuperoDescrizione;
                    // An empty code gives a null description and an empty tooltip without querying
                    // the register.
                    desProdotto = codProdotto == "" ? null : Collaudo.RicercaDescrizione(codProdotto);
                    toolTip.SetToolTip(textBoxC1, desProdotto ?? "");
                }
                // The check runs only when product or serial changed and both are filled. For
                // example, product "A" with an empty serial does no check.
                if ((sender == textBoxC1 || sender == textBoxSN) && codProdotto != "" && numSeriale != "") {
                    collaudoOperation = tCollaudoType.VerificaPresenzaRegistrazione;
                    tipoRegistrazione = Collaudo.VerificaPresenzaCollaudo(numSeriale, codProdotto) ? tRegistrazioneType.Aggiornamento : tRegistrazioneType.NuovoInserimento;
                    OnStatusMessageEvent(IsAggiornamento() ? memoSNpresente : memoSNassente, true, tStatusMessageWarningLevel.Standard);
                }
            }
            catch (Exception ex) {
                // With Unknown, a later Feed_DataReceived throws memoLeggiSN unless the feed
                // supplies a registration type.
                tipoRegistrazione = tRegistrazioneType.Unknown;
                OnStatusMessageEvent(memoVerificaSN + ex.Message, true, tStatusMessageWarningLevel.Alarm);
            }
        }
        /// <summary>
        /// The row chosen in Find: its code goes to the box of the list searched.
        /// </summary>
        private void FromFind_DataReceived(object sender, FindDataEventArgs fdea) {
            // Setting the text first raises textBox_TextChanged. For a product, that handler looks
            // up the description, which is then replaced here by the description from the chosen
            // Find row.
            arrTextBox[fdea.indice].Text = fdea.codice;
            if (fdea.tipo == tSearch.Prodotto)
                desProdotto = fdea.descrizione;
            myFind.Close();
        }
        /// <summary>
        /// Opens Find on the list tipo of the register (all of it), sorted on a column; the row
        /// chosen comes back to FromFind_DataReceived.
        /// </summary>
        private void FindGenerico(tSearch tipo, bool showAll,
            int columnIndexSort, ListSortDirection sortDir) {
            // Maps the list to its box: Prodotto to 0, Cliente to 2, any other to 3; box 1
            // (serial) has no list.
            int indice = tipo == tSearch.Prodotto ? 0 : tipo == tSearch.Cliente ? 2 : 3;
            try {
                myFind = new Find(tipo, indice);
                // With showAll the filter is empty; otherwise the trimmed text of the matching box
                // narrows the list. All three buttons pass true.
                myFind.SetDataSource(Collaudo.RicercaItem(tipo, showAll ? "" : arrTextBox[indice].Text.Trim(), ""));
                myFind.FindData += FromFind_DataReceived;
                myFind.Show(this.FindForm());
                myFind.Sort(columnIndexSort, sortDir);
            }
            catch (Exception ex) {
                OnStatusMessageEvent(ex.Message, true, tStatusMessageWarningLevel.Alarm);
            }
        }
        private void buttonC1_Click(object sender, EventArgs e) {
            FindGenerico(tSearch.Prodotto, true, 0, ListSortDirection.Ascending);
        }
        private void buttonC2_Click(object sender, EventArgs e) {
            OnStatusMessageEvent(memoSelCliente, true, tStatusMessageWarningLevel.Standard);
            FindGenerico(tSearch.Cliente, true, 0, ListSortDirection.Ascending);
        }
        private void buttonC3_Click(object sender, EventArgs e) {
            OnStatusMessageEvent(memoSelCollaudatore, true, tStatusMessageWarningLevel.Standard);
            FindGenerico(tSearch.Collaudatore, true, 0, ListSortDirection.Ascending);
        }
        /// <summary>
        /// Back to the selection: the serial number is cleared, product, customer and tester
        /// stay.
        /// </summary>
        public void Reset() {
            // Clearing the serial raises textBox_TextChanged only if the box held text; with an
            // empty serial no register check runs, and the next lines set the state explicitly.
            textBoxSN.Text = "";
            collaudoOperation = tCollaudoType.SelezioneIniziale;
            tipoRegistrazione = tRegistrazioneType.Unknown;
            OnStatusMessageEvent(memoPreB, true, tStatusMessageWarningLevel.Standard);
            // Subscribers are told of the reset only after the prompt has been shown.
            OnCollaudoResetEvent();
        }
        /// <summary>
        /// The result of a production sequence (a DoPanel, through CrossFeed): its values
        /// (serial number, firmware version) and whether the unit is inserted anew or its test
        /// updated. The record goes to the register (not with simulazioneRegistrazione) and the
        /// provisional label is printed.
        /// </summary>
        public void Feed_DataReceived(object sender, FeedEventArgs fea) {
            string[] arrValori = (string[])fea.GetFeedObject();
            // When the value differs, this raises textBox_TextChanged, which refreshes the static
            // fields and asks the register. The register's answer therefore sets tipoRegistrazione
            // before the feed's own type may override it.
            textBoxSN.Text = arrValori[0];
            // the source may leave it to the register's answer on the serial number
            if (fea.GetTipoReg() != tRegistrazioneType.Unknown)
                tipoRegistrazione = fea.GetTipoReg();
            collaudoOperation = tCollaudoType.InserimentoRegistrazione;
            // One timestamp serves all date columns, in a sortable 24-hour format.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // values by their column in Collaudo.colNameCollaudi
            string[] record = new string[31];
            // Slots not assigned below stay null.
            record[3] = codProdotto;
            record[4] = desProdotto;
            record[5] = numSeriale;
            record[8] = cliente;
            // The second feed value is optional; with a single value this column stays null.
            record[11] = arrValori.Length > 1 ? arrValori[1] : null;
            record[13] = now;
            record[14] = desModifica;
            record[15] = collaudatore;
            record[27] = now;
            // A new insertion also fills creation columns 6 and 29 and the tester in column 30,
            // which an update leaves null.
            if (IsNuovoInserimento()) {
                record[6] = now;
                record[29] = now;
                record[30] = collaudatore;
            }
            try {
                if (!IsNuovoInserimento() && !IsAggiornamento())
                    throw new InvalidOperationException(memoLeggiSN);
                // Simulation writes nothing to the register. string.Join turns null slots into
                // empty fields, so the 31 slots always give 30 semicolons.
                if (simulazioneRegistrazione)
                    OnStatusMessageEvent("Registrazione simulata: " + string.Join(";", record), true, tStatusMessageWarningLevel.Warning);
                else if (IsNuovoInserimento() ? Collaudo.InserimentoCollaudo(record) : Collaudo.UpdateCollaudo(record)) {
                    OnStatusMessageEvent(IsNuovoInserimento() ? memoInsB : memoAggB, true, tStatusMessageWarningLevel.CompletedOK);
                    // the unit's row is there now: its next pass updates it
                    tipoRegistrazione = tRegistrazioneType.Aggiornamento;
                }
                else
                    throw new InvalidOperationException("Nessun collaudo registrato");
                // Reached only after a simulation or a successful write, since any throw above
                // skips the print. The simulation flag is passed on to the print.
                Collaudo.PrintEtichettaProvvisorio474(eticSource, numSeriale, simulazioneRegistrazione);
                collaudoOperation = tCollaudoType.Unknown;
                OnStatusMessageEvent(memoCplB, true, tStatusMessageWarningLevel.CompletedOK);
            }
            catch (Exception ex) {
                // Any failure (unknown type, refused write, lookup or print error) ends here as an
                // Alarm message; collaudoOperation then stays InserimentoRegistrazione.
                OnStatusMessageEvent(ex.Message, true, tStatusMessageWarningLevel.Alarm);
            }
        }
        #endregion

        #region EVENT MANAGING
        public event MessageEnWlEventHandler StatusMessageEvent;
        /// <summary>
        /// Shows the message on the panel and raises it.
        /// </summary>
        protected virtual void OnStatusMessageEvent(string msg, bool en,
            tStatusMessageWarningLevel level) {
            arrLabel[4].Text = msg;
            // Alarm is crimson and CompletedOK dark green; Standard and Warning both use the
            // default text colour.
            arrLabel[4].ForeColor = level == tStatusMessageWarningLevel.Alarm ? System.Drawing.Color.Crimson : level == tStatusMessageWarningLevel.CompletedOK ? System.Drawing.Color.DarkGreen : System.Drawing.SystemColors.ControlText;
            MessageEnWlEventHandler handler = StatusMessageEvent;
            if (handler != null)
                handler(this, new MessageEnWlEventArgs(msg, en, level));
        }
        public string GetPanelId() {
            // The id is the dpName given to the constructor.
            return this.Name;
        }
        public void FromChainedObject_Received(object sender, EventArgs ea) {
        }
        #endregion
    }
}
