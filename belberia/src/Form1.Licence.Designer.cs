namespace belberia
{
    partial class Form1
    {
        /// <summary>
        /// Help: About, Registration, Show licence. Options: the service users and the elevation.
        /// Tools: the encrypted files. The splash timer.
        /// </summary>
        partial void InitializeLicence()
        {
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLicenseTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.superuserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.superuserGetPwdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userlevelElevationReqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userlevelElevationGetPwdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dvjEncryptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dvjDecryptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.csvEncryptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cfkViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerRegistrationSplash = new System.Windows.Forms.Timer(this.components);
            // 
            // questionToolStripMenuItem
            // 
            this.questionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.registrationToolStripMenuItem,
            this.showLicenseTSMenuItem});
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = Woerter.TS_Menu_About;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // registrationToolStripMenuItem
            // 
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Text = Woerter.TS_Menu_Registration;
            this.registrationToolStripMenuItem.Click += new System.EventHandler(this.registrationToolStripMenuItem_Click);
            // 
            // showLicenseTSMenuItem
            // 
            this.showLicenseTSMenuItem.Name = "showLicenseTSMenuItem";
            this.showLicenseTSMenuItem.Text = "Show Licence";
            this.showLicenseTSMenuItem.Click += new System.EventHandler(this.showLicenseTSMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.superuserToolStripMenuItem});
            // 
            // superuserToolStripMenuItem
            // 
            this.superuserToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.superuserGetPwdToolStripMenuItem,
            this.userlevelElevationReqToolStripMenuItem,
            this.userlevelElevationGetPwdToolStripMenuItem});
            this.superuserToolStripMenuItem.Name = "superuserToolStripMenuItem";
            this.superuserToolStripMenuItem.Text = Woerter.TS_Menu_Superuser;
            // 
            // superuserGetPwdToolStripMenuItem
            // 
            this.superuserGetPwdToolStripMenuItem.Name = "superuserGetPwdToolStripMenuItem";
            this.superuserGetPwdToolStripMenuItem.Text = Woerter.TS_Menu_ElevationGetPwd;
            this.superuserGetPwdToolStripMenuItem.Click += new System.EventHandler(this.superuserGetPwdToolStripMenuItem_Click);
            // 
            // userlevelElevationReqToolStripMenuItem
            // 
            this.userlevelElevationReqToolStripMenuItem.Name = "userlevelElevationReqToolStripMenuItem";
            this.userlevelElevationReqToolStripMenuItem.Text = Woerter.TS_Menu_Elevation.Trim();
            this.userlevelElevationReqToolStripMenuItem.Click += new System.EventHandler(this.userlevelElevationReqToolStripMenuItem_Click);
            // 
            // userlevelElevationGetPwdToolStripMenuItem
            // 
            this.userlevelElevationGetPwdToolStripMenuItem.Name = "userlevelElevationGetPwdToolStripMenuItem";
            this.userlevelElevationGetPwdToolStripMenuItem.Text = "Elevation Password";
            this.userlevelElevationGetPwdToolStripMenuItem.Click += new System.EventHandler(this.userlevelElevationGetPwdToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dvjEncryptToolStripMenuItem,
            this.dvjDecryptToolStripMenuItem,
            this.csvEncryptToolStripMenuItem,
            this.cfkViewToolStripMenuItem});
            // 
            // dvjEncryptToolStripMenuItem
            // 
            this.dvjEncryptToolStripMenuItem.Name = "dvjEncryptToolStripMenuItem";
            this.dvjEncryptToolStripMenuItem.Text = "Encrypt Device File";
            this.dvjEncryptToolStripMenuItem.Click += new System.EventHandler(this.dvjEncryptToolStripMenuItem_Click);
            // 
            // dvjDecryptToolStripMenuItem
            // 
            this.dvjDecryptToolStripMenuItem.Name = "dvjDecryptToolStripMenuItem";
            this.dvjDecryptToolStripMenuItem.Text = "Decrypt File";
            this.dvjDecryptToolStripMenuItem.Click += new System.EventHandler(this.dvjDecryptToolStripMenuItem_Click);
            // 
            // csvEncryptToolStripMenuItem
            // 
            this.csvEncryptToolStripMenuItem.Name = "csvEncryptToolStripMenuItem";
            this.csvEncryptToolStripMenuItem.Text = "Encrypt CSV File";
            this.csvEncryptToolStripMenuItem.Click += new System.EventHandler(this.csvEncryptToolStripMenuItem_Click);
            // 
            // cfkViewToolStripMenuItem
            // 
            this.cfkViewToolStripMenuItem.Name = "cfkViewToolStripMenuItem";
            this.cfkViewToolStripMenuItem.Text = "View Encrypted File";
            this.cfkViewToolStripMenuItem.Click += new System.EventHandler(this.cfkViewToolStripMenuItem_Click);
            // 
            // timerRegistrationSplash
            // 
            this.timerRegistrationSplash.Tick += new System.EventHandler(this.timerRegistrationSplash_Tick);
            this.Shown += new System.EventHandler(this.Form1_ShownSplash);
        }
    }
}
