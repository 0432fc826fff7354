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
    /// <summary>
    /// Panel where a tester picks a product, a customer and a production order, then checks whether
    /// a unit's test record already exists before creating or updating it.
    /// </summary>
    public class CollaudoPanel : ActivePanel
    {
        #region ENUMS
        /// <summary>
        /// Unknown is declared first, so it is the zero value of the enum; reordering the members
        /// changes what an unassigned value means.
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
        private Find myFind;
        /// <summary>
        /// What the registering user may do (e.g. "RN", "RA").
        /// </summary>
        public VerbiCommand UserPermission;
        /// <summary>
        /// Holds Unknown until it is first assigned, because enum fields start at their zero value.
        /// </summary>
        private tCollaudoType collaudoOperation;
        #endregion

        #region STRINGS INIT
        /// <summary>
        /// Fixed at 14 entries, so valid indices run from 0 to 13 and any other index throws
        /// IndexOutOfRangeException.
        /// </summary>
        static string[] arrFieldNames = new string[14];
        /// <summary>
        /// These fields are static, so every CollaudoPanel instance reads and writes the same
        /// values, and the values outlive any single panel.
        /// </summary>
        static string codProdotto;
        static string desProdotto;
        static string numSeriale;
        static string cliente;
        static string ordineProd;
        static string collaudatore;
        static string desModifica;
        static string contenutoFileTxt;
        static string eticSource;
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
        #endregion

        public CollaudoPanel(bool bck, string dpName, CommonSerial refCS,
            BoardFamilyContainer refBFC, VersionContainer refVC, string orientation, 
            int row, int col, int w, int h, int x, int y, bool simuRegistrazione) {
        }
        private bool IsVerificaPresenzaRegistrazione() {
            return true;
        }
        private bool IsInserimentoRegistrazione() {
            return true;
        }
        private bool IsNuovoInserimento() {
            return true;
        }
        private bool IsAggiornamento() {
            return true;
        }
        #region OVERRIDDEN METHODS
        public void FeedVariables(string[] arrStr) { }
        #endregion

        #region EVENTHANDLERS
        private void textBox_TextChanged(object sender, EventArgs e) {
        }
        private void FromFind_DataReceived(object sender, FindDataEventArgs fdea) {
        }
        private void FindGenerico(tSearch tipo, bool showAll,
            int columnIndexSort, ListSortDirection sortDir) {
        }
        private void buttonC1_Click(object sender, EventArgs e) {
        }
        private void buttonC2_Click(object sender, EventArgs e) {
        }
        private void buttonC3_Click(object sender, EventArgs e) {
        }
        public void Reset() {
        }
        public void Feed_DataReceived(object sender, FeedEventArgs fea) {
           
        }
        #endregion

        #region EVENT MANAGING
        public event MessageEnWlEventHandler StatusMessageEvent;
        protected virtual void OnStatusMessageEvent(string msg, bool en,
            tStatusMessageWarningLevel level) {
        }
        public string GetPanelId() {
            return null;
        }
        public void FromChainedObject_Received(object sender, EventArgs ea) {
        }
        #endregion
    }
}
