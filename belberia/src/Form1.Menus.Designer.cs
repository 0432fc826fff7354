namespace belberia
{
    partial class Form1
    {
        // Tools ▸ shell window: Form1.CS declares no field for it.
        private System.Windows.Forms.ToolStripMenuItem shellToolStripMenuItem;

        /// <summary>
        /// The menus and drop-downs of the port, board family, language and folders.
        /// The drop-down lists themselves are built in code (InitSerialPortDropDown, InitBoardFamilyDropDown, InitLanguageDropDown).
        /// </summary>
        partial void InitializeMenus()
        {
            this.toolStripDropDownButtonSerialPort = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButtonBoard = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButtonLang = new System.Windows.Forms.ToolStripDropDownButton();
            this.setLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spanishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.russianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.forceComPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showComPortScopeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
            this.setFoldertoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
            this.zipLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.myfolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // 
            // toolStrip1: port, board family and language drop-downs
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonSerialPort,
            this.toolStripDropDownButtonBoard,
            this.toolStripDropDownButtonLang});
            // 
            // toolStripDropDownButtonSerialPort
            // 
            this.toolStripDropDownButtonSerialPort.Name = "toolStripDropDownButtonSerialPort";
            this.toolStripDropDownButtonSerialPort.Text = Woerter.DropDownButton_NoSerial;
            this.toolStripDropDownButtonSerialPort.ToolTipText = Woerter.TT_26_SerialPort;
            this.toolStripDropDownButtonSerialPort.DropDownOpening += new System.EventHandler(this.toolStripDropDownButtonSerialPort_DropDownOpening);
            // 
            // toolStripDropDownButtonBoard
            // 
            this.toolStripDropDownButtonBoard.Name = "toolStripDropDownButtonBoard";
            this.toolStripDropDownButtonBoard.ToolTipText = Woerter.TT_27_Board;
            // 
            // toolStripDropDownButtonLang
            // 
            this.toolStripDropDownButtonLang.Name = "toolStripDropDownButtonLang";
            this.toolStripDropDownButtonLang.ToolTipText = Woerter.TS_Menu_SetLanguage;
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setLanguageToolStripMenuItem,
            this.toolStripSeparator36,
            this.forceComPortToolStripMenuItem,
            this.showComPortScopeToolStripMenuItem,
            this.toolStripSeparator39,
            this.setFoldertoolStripMenuItem,
            this.setLogFolderToolStripMenuItem});
            // 
            // setLanguageToolStripMenuItem
            // 
            this.setLanguageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.italianToolStripMenuItem,
            this.spanishToolStripMenuItem,
            this.russianToolStripMenuItem,
            this.frenchToolStripMenuItem,
            this.germanToolStripMenuItem});
            this.setLanguageToolStripMenuItem.Name = "setLanguageToolStripMenuItem";
            this.setLanguageToolStripMenuItem.Text = Woerter.TS_Menu_SetLanguage;
            // 
            // englishToolStripMenuItem … germanToolStripMenuItem: Tag holds the culture name
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Tag = "";
            this.englishToolStripMenuItem.Text = Woerter.TS_Menu_English;
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            this.italianToolStripMenuItem.Name = "italianToolStripMenuItem";
            this.italianToolStripMenuItem.Tag = "it-IT";
            this.italianToolStripMenuItem.Text = Woerter.TS_Menu_Italian;
            this.italianToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            this.spanishToolStripMenuItem.Name = "spanishToolStripMenuItem";
            this.spanishToolStripMenuItem.Tag = "es";
            this.spanishToolStripMenuItem.Text = Woerter.TS_Menu_Spanish;
            this.spanishToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            this.russianToolStripMenuItem.Name = "russianToolStripMenuItem";
            this.russianToolStripMenuItem.Tag = "ru";
            this.russianToolStripMenuItem.Text = Woerter.TS_Menu_Russian;
            this.russianToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            this.frenchToolStripMenuItem.Name = "frenchToolStripMenuItem";
            this.frenchToolStripMenuItem.Tag = "fr";
            this.frenchToolStripMenuItem.Text = Woerter.TS_Menu_French;
            this.frenchToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            this.germanToolStripMenuItem.Tag = "de";
            this.germanToolStripMenuItem.Text = Woerter.TS_Menu_German;
            this.germanToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // forceComPortToolStripMenuItem
            // 
            this.forceComPortToolStripMenuItem.Name = "forceComPortToolStripMenuItem";
            this.forceComPortToolStripMenuItem.Text = Woerter.TS_Menu_ForceComPort;
            this.forceComPortToolStripMenuItem.Click += new System.EventHandler(this.forceComPortToolStripMenuItem_Click);
            // 
            // showComPortScopeToolStripMenuItem
            // 
            this.showComPortScopeToolStripMenuItem.Name = "showComPortScopeToolStripMenuItem";
            this.showComPortScopeToolStripMenuItem.Text = Woerter.TS_Menu_ComPortsScope;
            this.showComPortScopeToolStripMenuItem.Click += new System.EventHandler(this.showComPortScopeToolStripMenuItem_Click);
            // 
            // setFoldertoolStripMenuItem
            // 
            this.setFoldertoolStripMenuItem.Name = "setFoldertoolStripMenuItem";
            this.setFoldertoolStripMenuItem.Text = Woerter.TS_Menu_SetFolderDLDump;
            this.setFoldertoolStripMenuItem.Click += new System.EventHandler(this.setFoldertoolStripMenuItem_Click);
            // 
            // setLogFolderToolStripMenuItem
            // 
            this.setLogFolderToolStripMenuItem.Name = "setLogFolderToolStripMenuItem";
            this.setLogFolderToolStripMenuItem.Text = Woerter.TS_Menu_SetLogFolder;
            this.setLogFolderToolStripMenuItem.Click += new System.EventHandler(this.setLogFolderToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.folderHomeToolStripMenuItem,
            this.folderUserToolStripMenuItem,
            this.folderLogToolStripMenuItem,
            this.toolStripSeparator38,
            this.zipLogFolderToolStripMenuItem,
            this.shellToolStripMenuItem});
            // 
            // folderHomeToolStripMenuItem
            // 
            this.folderHomeToolStripMenuItem.Name = "folderHomeToolStripMenuItem";
            this.folderHomeToolStripMenuItem.Text = Woerter.TS_Menu_FolderHome;
            this.folderHomeToolStripMenuItem.Click += new System.EventHandler(this.folderHomeToolStripMenuItem_Click);
            // 
            // folderUserToolStripMenuItem
            // 
            this.folderUserToolStripMenuItem.Name = "folderUserToolStripMenuItem";
            this.folderUserToolStripMenuItem.Text = Woerter.TS_Menu_FolderUser;
            this.folderUserToolStripMenuItem.Click += new System.EventHandler(this.folderUserToolStripMenuItem_Click);
            // 
            // folderLogToolStripMenuItem
            // 
            this.folderLogToolStripMenuItem.Name = "folderLogToolStripMenuItem";
            this.folderLogToolStripMenuItem.Text = Woerter.TS_Menu_FolderLog;
            this.folderLogToolStripMenuItem.Click += new System.EventHandler(this.folderLogToolStripMenuItem_Click);
            // 
            // zipLogFolderToolStripMenuItem
            // 
            this.zipLogFolderToolStripMenuItem.Name = "zipLogFolderToolStripMenuItem";
            this.zipLogFolderToolStripMenuItem.Text = Woerter.TS_Menu_ZipLogFolder;
            this.zipLogFolderToolStripMenuItem.Click += new System.EventHandler(this.zipLogFolderToolStripMenuItem_Click);
            // 
            // shellToolStripMenuItem
            // 
            this.shellToolStripMenuItem.Name = "shellToolStripMenuItem";
            this.shellToolStripMenuItem.Text = Woerter.TS_Menu_CMD;
            this.shellToolStripMenuItem.Click += new System.EventHandler(this.shellToolStripMenuItem_Click);
            // 
            // toolStripStatusLabelBaudRate
            // 
            this.toolStripStatusLabelBaudRate.ToolTipText = Woerter.TT_28_BaudRate;
            this.toolStripStatusLabelBaudRate.Click += new System.EventHandler(this.toolStripStatusLabelBaudRate_Click);
        }
    }
}
