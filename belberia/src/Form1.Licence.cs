namespace belberia
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    /// <summary>
    /// Licence state, About and splash, registration, service users and elevation, encrypted files.
    /// </summary>
    public partial class Form1
    {
        /// <summary>
        /// Extension of a CSV file encrypted by csvEncrypt, the files cfkView shows.
        /// </summary>
        private const string cfkExtension = ".cfk";

        /// <summary>
        /// The files this program encrypts: configurations, device files, tables, logs, CSV files.
        /// </summary>
        private static string encryptedFilter = FilterPattern.allTypeDecryption + ";*" + FileExtensions.tabEncrypted
            + ";*" + FileExtensions.logEncrypted + ";*" + cfkExtension;

        /// <summary>
        /// Sets the licence state at start. No licence file is read, so the licence list stays
        /// empty: SetExpireDate finds no expiry date and leaves the licence expired, and the
        /// program runs with the demo grants only (terminal, datalogger read).
        /// </summary>
        private void LicenseInit()
        {
            myCrypto = new CryptoService();
            myVC.SetExpireDate();
            if (myVC.IsExpired())
            {
                myVC.SetDemoGrants();
            }
            timerRegistrationSplashTime = 3000;
        }

        /// <summary>
        /// The splash with the version and the registration state, until timerRegistrationSplash
        /// closes it.
        /// </summary>
        private void ShowSplash()
        {
            myAbout = new about(myVC, myCrypto, tAboutCall.StartingWindow);
            myAbout.Show(this);
            timerRegistrationSplash.Interval = timerRegistrationSplashTime;
            timerRegistrationSplash.Start();
        }

        private void CloseSplash()
        {
            timerRegistrationSplash.Stop();
            myAbout.Close();
        }

        /// <summary>
        /// Help - About: the version and the registration state.
        /// </summary>
        private void ShowAbout()
        {
            using (about aboutBox = new about(myVC, myCrypto, tAboutCall.About))
            {
                aboutBox.ShowDialog(this);
            }
        }

        /// <summary>
        /// Help - Show licence: the grants in force.
        /// </summary>
        private void ShowLicense()
        {
            AuxFormIcon icon = new AuxFormIcon();
            icon.formIcon = this.Icon;
            using (DifferenceBox box = new DifferenceBox("Licence", myVC.ShowGrants(), icon, this.Height))
            {
                box.ShowDialog(this);
            }
        }

        /// <summary>
        /// Help - Registration: the licence request for this computer. The dialog writes the
        /// request letter only when its own checks pass.
        /// </summary>
        private void RegistrationStart()
        {
            myRegistration = new Registration(myVC, myNC, 2);
            myRegistration.SendExit += new EventHandler(this.Registration_SendExit);
            myRegistration.ShowDialog(this);
            myRegistration.Dispose();
        }

        private void Registration_SendExit(object sender, EventArgs e)
        {
            statusMessage.Text = "Please send the licence request written to your home folder.";
        }

        /// <summary>
        /// Asks a password in the about window for the call given; true when it is accepted.
        /// </summary>
        private bool AskPwd(tAboutCall call)
        {
            DialogResult result;
            using (about pwdBox = new about(myVC, myCrypto, call))
            {
                result = pwdBox.ShowDialog(this);
            }
            if (result == DialogResult.Abort)
            {
                MessageBox.Show(this, "The password is refused.", Woerter.TS_Menu_Superuser, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return result == DialogResult.OK;
        }

        /// <summary>
        /// Service users login.
        /// </summary>
        private void SuperuserLogin()
        {
            myVC.SetSuperuser(AskPwd(tAboutCall.SuperuserAuthentication));
        }

        /// <summary>
        /// Raises the user level with the elevation password.
        /// </summary>
        private void ElevationRequest()
        {
            myVC.SetElevation(AskPwd(tAboutCall.ElevationAuthentication));
        }

        /// <summary>
        /// Shows a service user the elevation password to hand on; others log in first.
        /// </summary>
        private void ElevationShowPwd()
        {
            if (!myVC.IsSuperuser())
            {
                SuperuserLogin();
            }
            if (myVC.IsSuperuser())
            {
                using (about pwdBox = new about(myVC, myCrypto, tAboutCall.ShowPwd))
                {
                    pwdBox.ShowDialog(this);
                }
            }
        }

        private string AskFile(string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter + "|" + filter;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private void EncryptDialog(string filter, string extension)
        {
            string path = AskFile(filter);
            if (path != null)
            {
                statusMessage.Text = EncryptFile(path, extension) ?? "Nothing written: " + path + " is empty";
            }
        }

        /// <summary>
        /// Writes the file encrypted beside it under the extension given (a.dvj gives a.dvjx) and
        /// returns the new path. An empty file gives none (null).
        /// </summary>
        private string EncryptFile(string path, string extension)
        {
            string target = Path.ChangeExtension(path, extension);
            string body = File.ReadAllText(path);
            myCrypto.SaveGenericEncripted(body, target, extension);
            return body.Length > 0 ? target : null;
        }

        private void DecryptDialog()
        {
            string path = AskFile(encryptedFilter);
            if (path != null && DecryptFile(path))
            {
                statusMessage.Text = path;
            }
        }

        /// <summary>
        /// Writes the plain text of a file this program encrypted beside it (a.dvjx gives
        /// a.decrypted.dvj). A file encrypted under another key is refused.
        /// </summary>
        private bool DecryptFile(string path)
        {
            try
            {
                myCrypto.SaveDecrypted(path);
                return true;
            }
            catch (CryptographicException)
            {
                ShowCannotDecrypt(path);
                return false;
            }
        }

        private void ShowCannotDecrypt(string path)
        {
            MessageBox.Show(this, "The file cannot be decrypted:\r\n" + path, "File error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Shows the plain text of an encrypted file without writing it anywhere.
        /// </summary>
        private void CfkView()
        {
            string path = AskFile(encryptedFilter);
            if (path == null)
            {
                return;
            }
            string body;
            try
            {
                body = myCrypto.ReadEncrypted(path);
            }
            catch (CryptographicException)
            {
                ShowCannotDecrypt(path);
                return;
            }
            AuxFormIcon icon = new AuxFormIcon();
            icon.formIcon = this.Icon;
            using (DifferenceBox box = new DifferenceBox("Encrypted file", body, icon, this.Height))
            {
                box.ShowDialog(this);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ShowAbout();
        }

        private void registrationToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.RegistrationStart();
        }

        private void showLicenseTSMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ShowLicense();
        }

        private void superuserGetPwdToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.SuperuserLogin();
        }

        private void userlevelElevationReqToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ElevationRequest();
        }

        private void userlevelElevationGetPwdToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ElevationShowPwd();
        }

        private void dvjEncryptToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.EncryptDialog(FilterPattern.devicePlainAll, FileExtensions.dvjEncrypted);
        }

        private void dvjDecryptToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DecryptDialog();
        }

        private void csvEncryptToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.EncryptDialog("*" + FileExtensions.csvPlain, cfkExtension);
        }

        private void cfkViewToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.CfkView();
        }

        private void timerRegistrationSplash_Tick(object sender, System.EventArgs e)
        {
            this.CloseSplash();
        }

        private void Form1_ShownSplash(object sender, System.EventArgs e)
        {
            this.ShowSplash();
        }
    }
}
