namespace belberia
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    partial class Form1
    {
        /// <summary>
        /// The Terminal tab: the serial console on the left, the text editor with the .txt
        /// send/check buttons on the right; the File, Edit, Tools and Options items of both.
        /// </summary>
        partial void InitializeTerminalPage()
        {
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBoxSerialTerm = new System.Windows.Forms.GroupBox();
            this.toolStripSerialTerm = new System.Windows.Forms.ToolStrip();
            this.terminalOpenToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.tsButtonFont1 = new System.Windows.Forms.ToolStripButton();
            this.tsButtonFont2 = new System.Windows.Forms.ToolStripButton();
            this.panelTerminalDisplay = new System.Windows.Forms.Panel();
            this.richTextBoxTerminalDisplay = new System.Windows.Forms.RichTextBox();
            this.labelHistory = new System.Windows.Forms.Label();
            this.groupBoxTEditor = new System.Windows.Forms.GroupBox();
            this.toolStripTextEdit = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveAsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.cancelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.groupBoxWorkFile = new System.Windows.Forms.GroupBox();
            this.textBoxWorkFile = new System.Windows.Forms.TextBox();
            this.panelTextEdit = new System.Windows.Forms.Panel();
            this.richTextBoxTerminalEdit = new System.Windows.Forms.RichTextBox();
            this.panelTEbuttons = new System.Windows.Forms.Panel();
            this.buttonTEsend = new System.Windows.Forms.Button();
            this.checkBoxTEcheck = new System.Windows.Forms.CheckBox();
            this.buttonTEcheck = new System.Windows.Forms.Button();
            this.buttonTEgetTables = new System.Windows.Forms.Button();
            this.buttonTEcancel = new System.Windows.Forms.Button();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.terminalOpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTxtSend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTxtCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTxtGetTables = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuCancelTxtOp = new System.Windows.Forms.ToolStripMenuItem();
            this.showMessageLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuFontEnlarge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuFontReduce = new System.Windows.Forms.ToolStripMenuItem();
            this.setTerminalStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logStyleStandardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logStyleSpaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logStyleSndRecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEchoChoice = new System.Windows.Forms.ToolStripMenuItem();
            this.echoOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.echoOffLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byteScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tickStampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showTickStampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bbColorTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bbColorATSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bbColorBTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bbColorCTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bbColorResetTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.openFileDialogEdit = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogEdit = new System.Windows.Forms.SaveFileDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.backgroundWorkerSendOrCheck = new System.ComponentModel.BackgroundWorker();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBoxSerialTerm.SuspendLayout();
            this.groupBoxTEditor.SuspendLayout();
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Size = new System.Drawing.Size(990, 600);
            this.splitContainer2.SplitterDistance = 560;
            this.splitContainer2.Panel1.Controls.Add(this.groupBoxSerialTerm);
            this.splitContainer2.Panel2.Controls.Add(this.groupBoxTEditor);
            // 
            // groupBoxSerialTerm
            // 
            this.groupBoxSerialTerm.Controls.Add(this.panelTerminalDisplay);
            this.groupBoxSerialTerm.Controls.Add(this.toolStripSerialTerm);
            this.groupBoxSerialTerm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSerialTerm.Name = "groupBoxSerialTerm";
            this.groupBoxSerialTerm.Text = Woerter.groupBox_SerialTerm;
            // 
            // toolStripSerialTerm
            // 
            this.toolStripSerialTerm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.terminalOpenToolStripButton,
            this.toolStripSeparator31,
            this.tsButtonFont1,
            this.tsButtonFont2});
            this.toolStripSerialTerm.Name = "toolStripSerialTerm";
            // 
            // terminalOpenToolStripButton
            // 
            this.terminalOpenToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.terminalOpenToolStripButton.Name = "terminalOpenToolStripButton";
            this.terminalOpenToolStripButton.Text = Woerter.TS_Button_terminalOpen;
            this.terminalOpenToolStripButton.ToolTipText = Woerter.TT_04_OpenTerminal;
            this.terminalOpenToolStripButton.Click += new System.EventHandler(this.terminalOpen_Click);
            // 
            // tsButtonFont1
            // 
            this.tsButtonFont1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsButtonFont1.Name = "tsButtonFont1";
            this.tsButtonFont1.Text = "A-";
            this.tsButtonFont1.ToolTipText = Woerter.TT_47_Font_Smaller;
            this.tsButtonFont1.Click += new System.EventHandler(this.fontReduce_Click);
            // 
            // tsButtonFont2
            // 
            this.tsButtonFont2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsButtonFont2.Name = "tsButtonFont2";
            this.tsButtonFont2.Text = "A+";
            this.tsButtonFont2.ToolTipText = Woerter.TT_49_Font_Largest;
            this.tsButtonFont2.Click += new System.EventHandler(this.fontEnlarge_Click);
            // 
            // panelTerminalDisplay
            // 
            this.panelTerminalDisplay.Controls.Add(this.richTextBoxTerminalDisplay);
            this.panelTerminalDisplay.Controls.Add(this.labelHistory);
            this.panelTerminalDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTerminalDisplay.Name = "panelTerminalDisplay";
            // 
            // richTextBoxTerminalDisplay
            // 
            this.richTextBoxTerminalDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxTerminalDisplay.HideSelection = false;
            this.richTextBoxTerminalDisplay.Name = "richTextBoxTerminalDisplay";
            this.richTextBoxTerminalDisplay.ReadOnly = true;
            this.richTextBoxTerminalDisplay.BackColor = System.Drawing.SystemColors.Window;
            this.toolTip1.SetToolTip(this.richTextBoxTerminalDisplay, Woerter.TT_69_TerminaDisplay);
            this.richTextBoxTerminalDisplay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBoxTerminalDisplay_KeyDown);
            this.richTextBoxTerminalDisplay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.richTextBoxTerminalDisplay_KeyPress);
            this.richTextBoxTerminalDisplay.SelectionChanged += new System.EventHandler(this.richTextBoxTerminalDisplay_SelectionChanged);
            // 
            // labelHistory
            // 
            this.labelHistory.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelHistory.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.labelHistory.Name = "labelHistory";
            this.labelHistory.Size = new System.Drawing.Size(100, 20);
            this.toolTip1.SetToolTip(this.labelHistory, Woerter.TT_68_Terminal);
            // 
            // groupBoxTEditor
            // 
            this.groupBoxTEditor.Controls.Add(this.panelTextEdit);
            this.groupBoxTEditor.Controls.Add(this.groupBoxWorkFile);
            this.groupBoxTEditor.Controls.Add(this.toolStripTextEdit);
            this.groupBoxTEditor.Controls.Add(this.panelTEbuttons);
            this.groupBoxTEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTEditor.Name = "groupBoxTEditor";
            this.groupBoxTEditor.Text = Woerter.groupBox_TEditor;
            // 
            // toolStripTextEdit
            // 
            this.toolStripTextEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.saveAsToolStripButton,
            this.printToolStripButton,
            this.toolStripSeparator1,
            this.closeToolStripButton,
            this.cancelToolStripButton,
            this.toolStripSeparator4,
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.pasteToolStripButton});
            this.toolStripTextEdit.Name = "toolStripTextEdit";
            this.EditButton(this.newToolStripButton, "newToolStripButton", Woerter.Button_New, Woerter.TT_06_new, this.newEdit_Click);
            this.EditButton(this.openToolStripButton, "openToolStripButton", Woerter.Button_Open, Woerter.TT_07_open, this.openEdit_Click);
            this.EditButton(this.saveToolStripButton, "saveToolStripButton", Woerter.Button_Save, Woerter.TT_08_save, this.saveEdit_Click);
            this.EditButton(this.saveAsToolStripButton, "saveAsToolStripButton", Woerter.Button_SaveAs, Woerter.TT_082_save_as, this.saveAsEdit_Click);
            this.EditButton(this.printToolStripButton, "printToolStripButton", Woerter.TS_Menu_Print, Woerter.TT_09_print, this.printEdit_Click);
            this.EditButton(this.closeToolStripButton, "closeToolStripButton", Woerter.Button_Close, Woerter.TT_10_close, this.closeEdit_Click);
            this.EditButton(this.cancelToolStripButton, "cancelToolStripButton", Woerter.Button_Cancel, Woerter.TT_11_cancel, this.cancelEdit_Click);
            this.EditButton(this.cutToolStripButton, "cutToolStripButton", Woerter.TS_Menu_Cut, Woerter.TT_12_cut, this.cutEdit_Click);
            this.EditButton(this.copyToolStripButton, "copyToolStripButton", Woerter.TS_Menu_Copy, Woerter.TT_13_copy, this.copyEdit_Click);
            this.EditButton(this.pasteToolStripButton, "pasteToolStripButton", Woerter.TS_Menu_Paste, Woerter.TT_14_paste, this.pasteEdit_Click);
            // 
            // groupBoxWorkFile
            // 
            this.groupBoxWorkFile.Controls.Add(this.textBoxWorkFile);
            this.groupBoxWorkFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxWorkFile.Name = "groupBoxWorkFile";
            this.groupBoxWorkFile.Size = new System.Drawing.Size(100, 44);
            this.groupBoxWorkFile.Text = Woerter.groupBox_WorkFile;
            // 
            // textBoxWorkFile
            // 
            this.textBoxWorkFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWorkFile.Name = "textBoxWorkFile";
            this.textBoxWorkFile.ReadOnly = true;
            this.toolTip1.SetToolTip(this.textBoxWorkFile, Woerter.TT_19_TextBoxWorkFile);
            // 
            // panelTextEdit
            // 
            this.panelTextEdit.Controls.Add(this.richTextBoxTerminalEdit);
            this.panelTextEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTextEdit.Name = "panelTextEdit";
            // 
            // richTextBoxTerminalEdit
            // 
            this.richTextBoxTerminalEdit.AcceptsTab = true;
            this.richTextBoxTerminalEdit.DetectUrls = false;
            this.richTextBoxTerminalEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxTerminalEdit.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.richTextBoxTerminalEdit.HideSelection = false;
            this.richTextBoxTerminalEdit.Name = "richTextBoxTerminalEdit";
            this.richTextBoxTerminalEdit.WordWrap = false;
            this.toolTip1.SetToolTip(this.richTextBoxTerminalEdit, Woerter.TT_67_EditorWorkFile);
            this.richTextBoxTerminalEdit.TextChanged += new System.EventHandler(this.richTextBoxTerminalEdit_TextChanged);
            this.richTextBoxTerminalEdit.SelectionChanged += new System.EventHandler(this.richTextBoxTerminalEdit_SelectionChanged);
            // 
            // panelTEbuttons
            // 
            this.panelTEbuttons.Controls.Add(this.buttonTEcancel);
            this.panelTEbuttons.Controls.Add(this.buttonTEgetTables);
            this.panelTEbuttons.Controls.Add(this.buttonTEcheck);
            this.panelTEbuttons.Controls.Add(this.checkBoxTEcheck);
            this.panelTEbuttons.Controls.Add(this.buttonTEsend);
            this.panelTEbuttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTEbuttons.Name = "panelTEbuttons";
            this.panelTEbuttons.Size = new System.Drawing.Size(400, 34);
            this.TxtButton(this.buttonTEsend, "buttonTEsend", Woerter.Button_Send, Woerter.TT_721_TEsend, 4, this.txtSend_Click);
            this.TxtButton(this.buttonTEcheck, "buttonTEcheck", Woerter.Button_Check, Woerter.TT_731_TEcheck, 164, this.txtCheck_Click);
            this.TxtButton(this.buttonTEgetTables, "buttonTEgetTables", Woerter.Button_Read, Woerter.TT_88_ReadTables, 244, this.txtGetTables_Click);
            this.TxtButton(this.buttonTEcancel, "buttonTEcancel", Woerter.Button_Cancel, Woerter.TT_91_CancelTables, 324, this.txtCancel_Click);
            // 
            // checkBoxTEcheck
            // 
            this.checkBoxTEcheck.Location = new System.Drawing.Point(84, 8);
            this.checkBoxTEcheck.Name = "checkBoxTEcheck";
            this.checkBoxTEcheck.Size = new System.Drawing.Size(76, 20);
            this.checkBoxTEcheck.Text = Woerter.Button_Check;
            this.toolTip1.SetToolTip(this.checkBoxTEcheck, Woerter.TT_72_TEcheckSend);
            // 
            // fileToolStripMenuItem: the editor's items above Exit
            // 
            System.Windows.Forms.ToolStripItem[] fileItems = new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator3,
            this.printToolStripMenuItem,
            this.toolStripSeparator9};
            for (int i = 0; i < fileItems.Length; i++)
                this.fileToolStripMenuItem.DropDownItems.Insert(i, fileItems[i]);
            this.MenuItem(this.newToolStripMenuItem, "newToolStripMenuItem", Woerter.TS_Menu_New, this.newEdit_Click);
            this.MenuItem(this.openToolStripMenuItem, "openToolStripMenuItem", Woerter.TS_Menu_Open, this.openEdit_Click);
            this.MenuItem(this.closeToolStripMenuItem, "closeToolStripMenuItem", Woerter.TS_Menu_Close, this.closeEdit_Click);
            this.MenuItem(this.saveToolStripMenuItem, "saveToolStripMenuItem", Woerter.TS_Menu_Save, this.saveEdit_Click);
            this.MenuItem(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem", Woerter.TS_Menu_SaveAs, this.saveAsEdit_Click);
            this.MenuItem(this.printToolStripMenuItem, "printToolStripMenuItem", Woerter.TS_Menu_Print, this.printEdit_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.toolStripSeparator10,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator11,
            this.selectAllToolStripMenuItem});
            this.MenuItem(this.undoToolStripMenuItem, "undoToolStripMenuItem", Woerter.TS_Menu_Undo, this.TerminalEditUndo);
            this.MenuItem(this.cutToolStripMenuItem, "cutToolStripMenuItem", Woerter.TS_Menu_Cut, this.cutEdit_Click);
            this.MenuItem(this.copyToolStripMenuItem, "copyToolStripMenuItem", Woerter.TS_Menu_Copy, this.copyEdit_Click);
            this.MenuItem(this.pasteToolStripMenuItem, "pasteToolStripMenuItem", Woerter.TS_Menu_Paste, this.pasteEdit_Click);
            this.MenuItem(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem", Woerter.TS_Menu_SelectAll, this.selectAllEdit_Click);
            // 
            // toolsToolStripMenuItem: the terminal and the .txt operations
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.terminalOpenToolStripMenuItem,
            this.toolStripSeparator30,
            this.toolStripMenuItemTxtSend,
            this.toolStripMenuItemTxtCheck,
            this.toolStripMenuItemTxtGetTables,
            this.toolStripMenuCancelTxtOp,
            this.showMessageLogToolStripMenuItem});
            this.MenuItem(this.terminalOpenToolStripMenuItem, "terminalOpenToolStripMenuItem", Woerter.TS_Menu_OpenTerm, this.terminalOpen_Click);
            this.MenuItem(this.toolStripMenuItemTxtSend, "toolStripMenuItemTxtSend", Woerter.TS_Menu_TxtSend, this.txtSend_Click);
            this.MenuItem(this.toolStripMenuItemTxtCheck, "toolStripMenuItemTxtCheck", Woerter.TS_Menu_TxtCheck, this.txtCheck_Click);
            this.MenuItem(this.toolStripMenuItemTxtGetTables, "toolStripMenuItemTxtGetTables", Woerter.TS_Menu_TxtGetTables, this.txtGetTables_Click);
            this.MenuItem(this.toolStripMenuCancelTxtOp, "toolStripMenuCancelTxtOp", Woerter.TS_Menu_TxtCancelOp, this.txtCancel_Click);
            this.MenuItem(this.showMessageLogToolStripMenuItem, "showMessageLogToolStripMenuItem", Woerter.TS_Menu_Verbose, this.showMessageLog_Click);
            // 
            // optionsToolStripMenuItem: font, display style, echo, tick stamps, blackboard colours
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setFontToolStripMenuItem,
            this.toolStripMenuFontEnlarge,
            this.toolStripMenuFontReduce,
            this.setTerminalStyleToolStripMenuItem,
            this.toolStripMenuItemEchoChoice,
            this.tickStampToolStripMenuItem,
            this.bbColorTSMenuItem,
            this.toolStripSeparator17});
            this.MenuItem(this.setFontToolStripMenuItem, "setFontToolStripMenuItem", Woerter.TS_Menu_SetFont, this.setFont_Click);
            this.MenuItem(this.toolStripMenuFontEnlarge, "toolStripMenuFontEnlarge", Woerter.TS_Menu_FontEnlarge, this.fontEnlarge_Click);
            this.MenuItem(this.toolStripMenuFontReduce, "toolStripMenuFontReduce", Woerter.TS_Menu_FontReduce, this.fontReduce_Click);
            this.setTerminalStyleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logStyleStandardToolStripMenuItem,
            this.logStyleSpaceToolStripMenuItem,
            this.logStyleSndRecToolStripMenuItem});
            this.MenuItem(this.setTerminalStyleToolStripMenuItem, "setTerminalStyleToolStripMenuItem", Woerter.TS_Menu_SetStyle, null);
            this.MenuItem(this.logStyleStandardToolStripMenuItem, "logStyleStandardToolStripMenuItem", Woerter.TS_Menu_StyleStandard, this.logStyle_Click);
            this.MenuItem(this.logStyleSpaceToolStripMenuItem, "logStyleSpaceToolStripMenuItem", Woerter.TS_Menu_StyleSpace, this.logStyle_Click);
            this.MenuItem(this.logStyleSndRecToolStripMenuItem, "logStyleSndRecToolStripMenuItem", Woerter.TS_Menu_StyleSndRec, this.logStyle_Click);
            this.toolStripMenuItemEchoChoice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.echoOffToolStripMenuItem,
            this.echoOffLogToolStripMenuItem,
            this.byteScanToolStripMenuItem});
            this.MenuItem(this.toolStripMenuItemEchoChoice, "toolStripMenuItemEchoChoice", Woerter.TS_Menu_EchoChoice, null);
            this.MenuItem(this.echoOffToolStripMenuItem, "echoOffToolStripMenuItem", "Echo Off", this.echo_Click);
            this.MenuItem(this.echoOffLogToolStripMenuItem, "echoOffLogToolStripMenuItem", "Echo Off, Log", this.echo_Click);
            this.MenuItem(this.byteScanToolStripMenuItem, "byteScanToolStripMenuItem", "Byte Scan", null);
            this.byteScanToolStripMenuItem.CheckOnClick = true;
            this.tickStampToolStripMenuItem.DropDownItems.Add(this.showTickStampToolStripMenuItem);
            this.MenuItem(this.tickStampToolStripMenuItem, "tickStampToolStripMenuItem", Woerter.TS_Menu_LogTimeStamp, null);
            this.MenuItem(this.showTickStampToolStripMenuItem, "showTickStampToolStripMenuItem", Woerter.TS_Menu_LogTimeStampEnabled, this.showTickStamp_Click);
            this.showTickStampToolStripMenuItem.CheckOnClick = true;
            this.bbColorTSMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bbColorATSMenuItem,
            this.bbColorBTSMenuItem,
            this.bbColorCTSMenuItem,
            this.bbColorResetTSMenuItem});
            this.MenuItem(this.bbColorTSMenuItem, "bbColorTSMenuItem", Woerter.TS_Menu_BBcolor, null);
            this.MenuItem(this.bbColorATSMenuItem, "bbColorATSMenuItem", Woerter.TS_Menu_BBcolorBack, this.bbColor_Click);
            this.MenuItem(this.bbColorBTSMenuItem, "bbColorBTSMenuItem", Woerter.TS_Menu_BBcolorWELRAVIA, this.bbColor_Click);
            this.MenuItem(this.bbColorCTSMenuItem, "bbColorCTSMenuItem", Woerter.TS_Menu_BBcolorCustomer, this.bbColor_Click);
            this.MenuItem(this.bbColorResetTSMenuItem, "bbColorResetTSMenuItem", Woerter.TS_Menu_BBcolorReset, this.bbColor_Click);
            // 
            // statusMessage: a click shows the status log
            // 
            this.statusMessage.ToolTipText = Woerter.TT_36_StatusMessage;
            this.statusMessage.Click += new System.EventHandler(this.statusMessage_Click);
            // 
            // dialogs, print document, worker
            // 
            this.openFileDialogEdit.Filter = "TXT (*.txt)|*.txt|*.*|*.*";
            this.saveFileDialogEdit.Filter = "TXT (*.txt)|*.txt|*.*|*.*";
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            this.printDialog1.UseEXDialog = true;
            this.backgroundWorkerSendOrCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SendOrCheck_DoWork);
            this.backgroundWorkerSendOrCheck.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.SendOrCheck_RunWorkerCompleted);
            this.groupBoxTEditor.ResumeLayout(false);
            this.groupBoxTEditor.PerformLayout();
            this.groupBoxSerialTerm.ResumeLayout(false);
            this.groupBoxSerialTerm.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
        }

        private void EditButton(ToolStripButton b, string name, string text, string toolTip, EventHandler click)
        {
            b.DisplayStyle = ToolStripItemDisplayStyle.Text;
            b.Name = name;
            b.Text = text;
            b.ToolTipText = toolTip;
            b.Click += click;
        }

        private void MenuItem(ToolStripMenuItem m, string name, string text, EventHandler click)
        {
            m.Name = name;
            m.Text = text;
            if (click != null)
                m.Click += click;
        }

        private void TxtButton(Button b, string name, string text, string toolTip, int x, EventHandler click)
        {
            b.Location = new Point(x, 4);
            b.Name = name;
            b.Size = new Size(76, 26);
            b.Text = text;
            this.toolTip1.SetToolTip(b, toolTip);
            b.Click += click;
        }
    }
}
