/*
 * Builds one dialog and lets the tAboutCall value given to the constructor pick its use: a
 * frameless splash closed by a click, a superuser or elevation password prompt, a read-only
 * display of the elevation password, or an About window titled for an expired licence. The
 * constructor fills the name, version and licence labels first, then the switch reshapes the
 * layout that InitializeComponent made. The stored call value later tells buttonOK_Click whether
 * to check the typed password through VersionContainer and CryptoService. A CryptographicException
 * from those calls becomes a refusal or shown text and never leaves the window.
 */
namespace belberia
{
    using System;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    /// <summary>
    /// The program's splash and About window, with the version and the registration state, and the
    /// password window of the service users and of the elevation. The call it is opened for
    /// (tAboutCall) chooses which.
    /// </summary>
    public class about : Form
    {
        private VersionContainer refVC;
        private CryptoService refCS;
        /// <summary>
        /// Kept from the constructor because buttonOK_Click and IsPwdAccepted branch on it long
        /// after the window is shown.
        /// </summary>
        private tAboutCall call;

        private Label labelName;
        private Label labelVersion;
        private Label labelRegistration;
        private TextBox textBoxPwd;
        private Button buttonOK;

        public about(VersionContainer vc, CryptoService cs, tAboutCall call)
        {
            // Must run first: it creates the labels and the text box written below and sets the
            // defaults that the switch then overrides.
            this.InitializeComponent();
            refVC = vc;
            refCS = cs;
            this.call = call;

            labelName.Text = Woerter.Program_Name.Trim();
            labelVersion.Text = vc.NameVer() + "   " + vc.Ver();
            // Set for every call, but the password cases overwrite it with a prompt, so only the
            // splash, About and expired windows show the licence state.
            labelRegistration.Text = RegistrationState();

            switch (call)
            {
                case tAboutCall.StartingWindow:
                    // The splash: no frame and no button; the main window closes it, or a click.
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.BackColor = Color.White;
                    this.ShowInTaskbar = false;
                    this.StartPosition = FormStartPosition.CenterScreen;
                    buttonOK.Visible = false;
                    this.Click += new EventHandler(this.about_Click);
                    labelRegistration.Click += new EventHandler(this.about_Click);
                    break;
                case tAboutCall.SuperuserAuthentication:
                case tAboutCall.ElevationAuthentication:
                    this.Text = (call == tAboutCall.SuperuserAuthentication) ? Woerter.TS_Menu_Superuser : "Elevation";
                    labelRegistration.Text = "Password:";
                    textBoxPwd.Visible = true;
                    break;
                case tAboutCall.ShowPwd:
                    this.Text = "Elevation";
                    labelRegistration.Text = "Elevation password:";
                    textBoxPwd.Visible = true;
                    // Unmasked and read-only so the password can be read but not edited; if
                    // CryptographicException is thrown, ElevationPwd puts the exception's message
                    // here instead.
                    textBoxPwd.ReadOnly = true;
                    textBoxPwd.UseSystemPasswordChar = false;
                    textBoxPwd.Text = ElevationPwd();
                    break;
                case tAboutCall.AboutExpired:
                    this.Text = "Licence expired";
                    break;
            }
        }

        /// <summary>
        /// "Registered to ..." with a licence, else "Unregistered - demo mode"; an expired or
        /// expiring licence says so.
        /// </summary>
        private string RegistrationState()
        {
            string name = refVC.GetRegisteredCustomerAndSurnameName().Trim();
            if (name.Length == 0)
            {
                return "Unregistered - demo mode";
            }
            string str = "Registered to " + name;
            // Expired is tested before expiring, so an expired licence never also gets the
            // expires-soon line; a whitespace-only name already returned demo mode above.
            if (refVC.IsExpired())
            {
                str += "\r\nThe licence has expired.";
            }
            else if (refVC.IsExpiring())
            {
                str += "\r\nThe licence expires soon.";
            }
            return str;
        }

        /// <summary>
        /// True only for the password the call asks for. The values the passwords are built on are
        /// not part of this build (CryptoService refuses them), so every password is refused.
        /// </summary>
        private bool IsPwdAccepted(string pwd)
        {
            try
            {
                if (call == tAboutCall.SuperuserAuthentication)
                {
                    return refVC.VerifySuperuserPwd(pwd, refCS);
                }
                // Only the two password calls reach here from buttonOK_Click, so anything that is
                // not superuser is ElevationAuthentication and is checked against the elevation
                // password.
                return refVC.VerifyElevationPwd(pwd, refCS);
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        private string ElevationPwd()
        {
            try
            {
                return refVC.GetElevationPwd(refCS);
            }
            catch (CryptographicException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// OK closes the window; a password window answers OK for an accepted password and Abort
        /// for a refused one.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (call == tAboutCall.SuperuserAuthentication || call == tAboutCall.ElevationAuthentication)
            {
                // Abort rather than Cancel marks a wrong password, so a caller can tell a refusal
                // from the window being closed with its frame, which gives Cancel.
                this.DialogResult = IsPwdAccepted(textBoxPwd.Text) ? DialogResult.OK : DialogResult.Abort;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }

        /// <summary>
        /// Hooked only for the splash, and only to the form and the registration label; clicks on
        /// the name or version labels do not reach it.
        /// </summary>
        private void about_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The password box starts hidden and masked, and OK is the AcceptButton, so Enter in the
        /// password box submits it.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelVersion = new Label();
            this.labelRegistration = new Label();
            this.textBoxPwd = new TextBox();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold);
            this.labelName.Location = new Point(20, 16);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(380, 32);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new Point(20, 56);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(380, 20);
            // 
            // labelRegistration
            // 
            this.labelRegistration.Location = new Point(20, 84);
            this.labelRegistration.Name = "labelRegistration";
            this.labelRegistration.Size = new Size(380, 36);
            // 
            // textBoxPwd
            // 
            this.textBoxPwd.Location = new Point(20, 124);
            this.textBoxPwd.Name = "textBoxPwd";
            this.textBoxPwd.Size = new Size(380, 20);
            this.textBoxPwd.TabIndex = 0;
            this.textBoxPwd.UseSystemPasswordChar = true;
            this.textBoxPwd.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(320, 154);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 26);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // about
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(420, 192);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelRegistration);
            this.Controls.Add(this.textBoxPwd);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "about";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Woerter.TS_Menu_About;
            this.ResumeLayout(false);
        }
    }
}
