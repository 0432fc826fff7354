using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace belberia
{
    public partial class Form1
    {
        /// <summary>
        /// The terminal's language and the keys of the plus/minus commands the device resources
        /// name (JsonExpandoResource).
        /// </summary>
        public static NeutrinoDBmanager neutrinoDBmanager = new NeutrinoDBmanager();

        private void deviceOpenDialogItem_Click(object sender, EventArgs e) { DeviceOpenDialog(); }
        private void deviceCloseItem_Click(object sender, EventArgs e) { DeviceClose(); }
        private void buttonH2_Click(object sender, EventArgs e) { CfgOpenDialog(); }
        private void buttonH22_Click(object sender, EventArgs e) { CfgSaveDialog(); }
        private void buttonH41_Click(object sender, EventArgs e) { BPEhConfigOperationStart(tBPEhOperation.Read); }
        private void buttonH42_Click(object sender, EventArgs e) { BPEhConfigOperationStart(tBPEhOperation.Upload); }
        private void buttonH43_Click(object sender, EventArgs e) { BPEhConfigOperationStart(tBPEhOperation.Check); }
        private void buttonH44_Click(object sender, EventArgs e) { BPEhConfigOperationCancel(); }

        #region BPEh part (Form1.BPEh.cs): what its methods call
        /// <summary>
        /// Sets the control's text to a translation; no translation (null) keeps the text.
        /// </summary>
        private void ReplaceText(Control c, string str)
        {
            if (c != null && str != null)
                c.Text = str;
        }

        private Label CreateLabel(Control parent)
        {
            Label l = new Label();
            l.AutoSize = true;
            return l;
        }

        private ComboBox CreateComboBx(Control parent)
        {
            ComboBox cb = new ComboBox();
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            return cb;
        }

        private Button CreateButton(Control parent)
        {
            return new Button();
        }

        private void formResize(int w, int h)
        {
            if (!isInResize)
                this.Size = new Size(w, h);
        }

        /// <summary>
        /// Shows the tab of the section asked.
        /// </summary>
        private void SectionsMask(tActiveSection section)
        {
            if (section == tActiveSection.ASebph && tabPageDevice != null && tabControl1.TabPages.Contains(tabPageDevice))
                tabControl1.SelectedTab = tabPageDevice;
        }

        private void errLogWrite(string str, int level)
        {
            System.Diagnostics.Debug.WriteLine("BPEh: " + str);
        }

        private void BPEhRefreshOnOperation()
        {
            BPEhDeviceRefresh();
        }

        private void BPEhMonitorOperationsBrutalStop()
        {
            isAcquiring = false;
        }

        private void BPEhDeviceConfigConfigStrIntoRichTextBox(int section, string str)
        {
            if (richTextBoxConfig != null)
                richTextBoxConfig.AppendText(str);
        }

        // Form1.BPEh.cs's own grid tables and plots call these; the device pages (TablesObject,
        // MonitorObject, the weight pages) show their own, so these do nothing or hand on.
        private void ShowWPCpointsAsynchJson() { }
        private void BPEh_tablesFlagsInit() { }
        private void BPEhShowPlotPerformances() { }
        private void BPEher_tablesBuild(string name, DataGridView grid, FlipComboBox dataCombo, FlipComboBox columnsCombo) { }
        private void BPEhTablesFromDataGridView(DataGridView grid, bool save) { }
        private void BPEhTablesToDataGridView(DataGridView grid, bool save) { }
        private void tableByValDataDeserToDataGridView(string name, int table, byte[] data) { }
        private void BPEhTable_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e) { }
        private void BPEhTable_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) { }
        private void BPEhTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) { }
        private void BPEhTable_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) { }
        private void BPEhTable_Modified(object sender, EventArgs e) { BPEhTableModified(); }
        private void BPEhTableName_SelectedValueChanged(object sender, EventArgs e) { }
        private void BPEhFlipVertical(object sender, EventArgs e) { }
        private void BPEhTablesToDataGridView(object sender, EventArgs e) { BPEhTablesToDataGridView(tableGrid_1, false); }
        private void BPEhTablesFromDataGridViewNoSave(object sender, EventArgs e) { BPEhTablesFromDataGridView(tableGrid_1, false); }
        #endregion
    }

    public class NeutrinoDBmanager
    {
        public HashSet<string> plusSignHashKeys = new HashSet<string>();

        /// <summary>
        /// The two-letter code of the language the program shows ("en", "it", ...).
        /// </summary>
        public string GetTerminalLanguage()
        {
            return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public void UpdatePlusSignHashKeys(string key)
        {
            plusSignHashKeys.Add(key.Trim());
        }
    }

    public enum tWinColors
    {
        Unknown,
        Red,
        Other
    }

    /// <summary>
    /// The colours of the BPEh pages; a colour classed as red marks a running operation.
    /// </summary>
    public class WinColors
    {
        public static Color YellowBackground = Color.LightYellow;
        public static Color normalBackground = SystemColors.Control;
        public static Color normalForeground = SystemColors.ControlText;
        public tWinColors WinColor;

        public WinColors(Color c)
        {
            WinColor = (c.R > 150 && c.G < 120 && c.B < 120) ? tWinColors.Red : tWinColors.Other;
        }
    }

    public enum tStrDrawMode
    {
        RuleDrawLeft,
        RuleDrawRight
    }

    public enum tBPEhMonitorOperations
    {
        DIspIdle,
        SaveTableAfterFirstRead
    }

    public delegate void DataToDeviceSendEventHandler(object sender, EventArgs e);

    /// <summary>
    /// The customer's command buttons; a click asks the device to be sent a command.
    /// </summary>
    public class CustomerCommandsPanel : FlowLayoutPanel
    {
        public event DataToDeviceSendEventHandler SendData_to_device;

        public void Enable(bool en)
        {
            Enabled = en;
        }

        protected void OnSendDataToDevice(EventArgs e)
        {
            if (SendData_to_device != null)
                SendData_to_device(this, e);
        }
    }

    /// <summary>
    /// The board's answer to a configuration show, parsed as "key: value" lines.
    /// </summary>
    public class BPEhResponse
    {
        public bool ParseTextEditorActiveText;
        public Dictionary<string, string> values = new Dictionary<string, string>();

        public void Parse(string text)
        {
            values.Clear();
            foreach (string line in text.Split('\r', '\n'))
            {
                int i = line.IndexOf(':');
                if (i > 0)
                    values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
    }

    public class GraphicDisplaySettings
    {
        public int graphicsRowForDefault, graphicsPanelsForDefault, ySelectorGuiRowOfs;
        public bool isAcquiring;
        public long lastMainWork;
    }

    /// <summary>
    /// StopFlag "EOT" stops the command loop running.
    /// </summary>
    public class MonitorCommand
    {
        public string StopFlag;
    }

    public class TableState
    {
        public bool isModified;
    }

    /// <summary>
    /// A combo box of the table page that can show its table flipped (rows as columns).
    /// </summary>
    public class FlipComboBox : ComboBox
    {
        public bool IsFlipped;
        public bool IsCurrentRowDirty;
        public string CurrentColName;
    }

    /// <summary>
    /// An XLIFF translation: the target of each trans-unit, by group id and unit id.
    /// </summary>
    public class LangXliffTranslModel
    {
        public Dictionary<string, string> units = new Dictionary<string, string>();

        public string Label(string group, string id)
        {
            string str;
            return units.TryGetValue(group + "/" + id, out str) ? str : null;
        }
    }

    public static class LangXliffTransl
    {
        public static LangXliffTranslModel Load(XmlDocument xliff)
        {
            LangXliffTranslModel model = new LangXliffTranslModel();
            foreach (XmlNode unit in xliff.GetElementsByTagName("trans-unit"))
            {
                XmlNode group = unit.ParentNode;
                XmlNode target = null;
                foreach (XmlNode n in unit.ChildNodes)
                    if (n.LocalName == "target") target = n;
                if (target != null && unit.Attributes["id"] != null && group != null && group.Attributes != null && group.Attributes["id"] != null)
                    model.units[group.Attributes["id"].Value + "/" + unit.Attributes["id"].Value] = target.InnerText;
            }
            return model;
        }
    }
}

namespace System.Windows.Forms
{
    /// <summary>
    /// A tab page of the device's BPEh part.
    /// </summary>
    public class CustomPage : TabPage
    {
    }

    public class CustomLabel : Label
    {
    }
}
