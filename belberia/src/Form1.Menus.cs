/*
 * Routes the port, board family, language, option and folder menu clicks to Form1's own helpers,
 * and zips the log folder. Each handler only reads the clicked item's Text, Name or Tag, or a
 * settings path, and hands it on. The serial port list is rebuilt by InitSerialPortDropDown every
 * time its drop-down opens. ZipLogFolder reports its result in the status bar and also returns the
 * zip path, or null on failure.
 */
namespace belberia
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The port, board family, language and folder menus; the log folder's zip and the shell.
    /// </summary>
    public partial class Form1
    {
        private void toolStripDropDownButtonSerialPort_DropDownOpening(object sender, EventArgs e)
        {
            this.InitSerialPortDropDown();
        }

        private void serialPortItem_Click(object sender, EventArgs e)
        {
            this.ChangeSerialPort(((ToolStripItem)sender).Text, false);
        }

        private void boardItem_Click(object sender, EventArgs e)
        {
            // The board family is keyed by the item's Name, not by its shown Text.
            this.ChangeBoardFamily(((ToolStripItem)sender).Name);
        }

        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag set in the designer is applied first and then saved, so both calls get the
            // same value.
            this.SetLingua((string)((ToolStripItem)sender).Tag);
            this.SaveLingua((string)((ToolStripItem)sender).Tag);
        }

        private void forceComPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The box is pre-filled with the saved forced port name. A cancelled box yields an
            // empty string, which is trimmed and passed on as it is.
            this.ChangeSerialPort(Microsoft.VisualBasic.Interaction.InputBox(Woerter.SerialPortDialog_PortName, Woerter.TS_Menu_ForceComPort, mySettings.forcedPortName, -1, -1).Trim());
        }

        private void showComPortScopeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowComPortReport();
        }

        private void toolStripStatusLabelBaudRate_Click(object sender, EventArgs e)
        {
            this.SetSerialDialog();
        }

        private void setFoldertoolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SetDumpPathDialog();
        }

        private void setLogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SetLogFolderDialog();
        }

        private void folderHomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExploreFolder(CostantData.HomePath);
        }

        private void folderUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExploreFolder(mySettings.savePath);
        }

        private void folderLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExploreFolder(mySettings.logFolder);
        }

        private void zipLogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The returned path is not used here; the status bar already shows it.
            this.ZipLogFolder();
        }

        private void shellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ConsoleStart();
        }

        /// <summary>
        /// Compresses the log folder into "&lt;folder&gt;_yyyyMMdd_HHmmss.zip" beside it and reports the zip's path.
        /// </summary>
        private string ZipLogFolder()
        {
            // Trailing separators are dropped so that the zip lands beside the folder. For
            // example, "C:\logs\" becomes "C:\logs_yyyyMMdd_HHmmss.zip" rather than a file inside
            // "C:\logs\".
            string folder = mySettings.logFolder.TrimEnd('\\', '/');
            string zipPath = folder + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip";
            try
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    zip.AddDirectory(folder);
                    zip.Save(zipPath);
                }
                statusMessage.Text = Woerter.TS_Menu_ZipLogFolder + ": " + zipPath;
                return zipPath;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing folder, ends here with its message shown and null
                // returned.
                statusMessage.Text = Woerter.TS_Menu_ZipLogFolder + ": " + ex.Message;
                return null;
            }
        }
    }
}
