/*
 * Shows a licence request dialog. It fills read-only boxes from a ComputerInfo instance and offers
 * two panels, one for the application and one for the computer. On OK it validates the fields,
 * then either runs a licence tool and opens a folder, or writes a request built from the entered
 * text. The constructor's step argument picks the starting panel and may clear ci.logValid. Edits
 * to textBox0 or comboBox1 rebuild ci.EmailBody, which button1_Click extends before
 * ci.WriteToFile. CheckFields, button1_Click and button3_Click pass validation codes through the
 * error field, and a click that passes validation raises SendExit and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;



namespace belberia
{
	public class Registration : Form
   {
      /// <summary>
      /// Holds the last validation code. CheckFields writes 0 to 4 here, button3_Click overwrites
      /// it with 10 or 11, and button1_Click stops on any value above 0.
      /// </summary>
      int error = 0;
      /// <summary>
      /// Created with the form, so the constructor reads its values into the boxes. The same
      /// instance later receives EmailBody and MotherName and is written out on OK.
      /// </summary>
      ComputerInfo ci = new ComputerInfo();
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.CheckBox checkBox1;
      private string emailInfoLink;
      private string emailLicensingLink;
      private System.Windows.Forms.Label label3;
      private VersionContainer refVC;
      /// <summary>
      /// Its sPath is the working directory for both processes started in button1_Click.
      /// </summary>
      private NamesContainer refNC;
      private GroupBox groupBox2;
      private Label label5;
      private CheckBox checkBox2;
      private Label label_15;
      private TextBox textBox4;
      private Label label_14;
      private TextBox textBox3;
      private Label label_12;
      private TextBox textBox2;
      private Label label_11;
      private TextBox textBox1;
      private ComboBox comboBox1;
      private Label label_13;
      private Label label16;
      private Label label1_2;
      private Label label1_1;
      private Label label17;
      private Label label_step1;
      private Label label_step2;
      private Label label4;
      private LinkLabel linkLabel1;
      private TextBox textBox0;
      private Label label_01;
      private Button button3;
      private Label label9;
      private Label label8;
      private Label label7;
      private Label label6;
      private Label label10;
      private Button button2;
      private GroupBox groupBox11;
      private RadioButton radioButton2;
      private RadioButton radioButton1;
      private TextBox textBox02;
      private Label label_012;
      private Label label12;
      private LinkLabel linkLabel2;
      private Label label31;
      private Panel panelComputerInfo;
      private Panel panelApplicationInfo;
      private Label label152;
      private Label label142;
      private Label label33;
      private Label label11;
      private Label label13;
      private TextBox textBox5;
      private Label label14;
      /// <summary>
      /// Backing list for SendExit. It stays null until the first handler is added.
      /// </summary>
      private EventHandler sendExitHandler;
      private System.ComponentModel.Container components;
      

      /// <summary>
      /// InitializeComponent must run first, because every line after it sets properties on
      /// controls it creates. For example, step 3 clears ci.logValid and opens the computer panel,
      /// while step 7 leaves logValid untouched and also opens the computer panel.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public Registration(VersionContainer vc, NamesContainer nc, int step)
      {
      	//
      	// Required for Windows Form Designer support
      	//
      	InitializeComponent();

         refVC = vc;
         refNC = nc;

         // Steps up to 5 mark the log invalid, and steps up to 1 open on the application panel.
         // button1_Click later branches on which panel is visible.
         if ( step <= 5 )
            ci.logValid = false; 

         if ( step <= 1 )
         {
            this.radioButton1.Checked = true;
            panelApplicationInfo.Location = new Point(564, 46);
            panelApplicationInfo.Visible = true; 

            panelComputerInfo.Location = new Point(189, 46);
            panelComputerInfo.Visible = false; 
         }
         else
         {
            this.radioButton2.Checked = true;
            panelApplicationInfo.Visible = false; 

            panelComputerInfo.Location = new Point(189, 46);
            panelComputerInfo.Visible = true;

            
         }


         // textBox02 is read-only, so the user cannot edit the path copied here.
         this.textBox02.Text = ci.LicenseAgreementPath;
         // A grey background marks that a licence agreement was found. Otherwise the box keeps the
         // white set in InitializeComponent.
         if ( ci.HasLicenseAgreement )
            this.textBox02.BackColor = Color.FromArgb(0xC0, 0xC0, 0xC0);

         // If MotherName differs from the empty starting text, this assignment raises TextChanged,
         // so textBox_TextChanged builds ci.EmailBody during construction.
         textBox0.Text = ci.MotherName;
         // CheckFields tests textBox1, so the DNS value placed here alone decides error codes 3
         // and 4.
         textBox1.Text = ci.DNS;
         textBox2.Text = ci.IpAddress;
         textBox3.Text = ci.MacAddress;
         textBox4.Text = ci.OSinfo;
         textBox5.Text = ci.networkcardname;
      }


      /// <summary>
      /// Only button1_Click calls this, just before Close.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void RaiseSendExit()
      {
         EventArgs ea = new EventArgs();

         OnSendExit(ea);
      }

      public event EventHandler SendExit
      {
      	// Synchronized locks the form instance around add and remove. Delegate.Combine and Remove
      	// accept a null list, so the first subscribe and the last unsubscribe need no special
      	// case.
      	[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] add
      	{
            sendExitHandler = (EventHandler) Delegate.Combine(sendExitHandler, value);
      	}
      	[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] remove
      	{
            sendExitHandler = (EventHandler) Delegate.Remove(sendExitHandler, value);
      	}
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected virtual void OnSendExit(EventArgs ea)
      {
         // With no subscribers, raising the event does nothing.
         if (null != sendExitHandler)
            sendExitHandler(this, ea);

      }

      /// <summary>
      /// Each check overwrites error, so the last failing check wins and the order sets priority. A
      /// textBox1 value of "abc" fails both the prefix and the length test and leaves error at 4,
      /// not 3. Zero means every check passed.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void CheckFields()
      {
         // Resetting first keeps a failure from an earlier click from blocking a later click whose
         // checks all pass.
         error = 0;

         if ( checkBox1.Checked == false )
            error = 1;
         if ( ci.HasLicenseAgreement == false )
            error = 2;

         // StartsWith(string) compares case-sensitively, so "KM-" fails with code 3.
         if ( !this.textBox1.Text.StartsWith("km-") )
            error = 3;

         // A value like "km-1234567" is exactly 10 characters and passes both this test and the
         // prefix test.
         if ( this.textBox1.Text.Length != 10 )
            error = 4;
      }

      /// <summary>
      /// Filter entries come in description and pattern pairs. The first pair is the default, and
      /// cancelling the dialog leaves textBox02 as it was.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void SelectLicenseFile()
      {
         OpenFileDialog openFileDialog = new OpenFileDialog();
         openFileDialog.Filter = "All Documents (*.*) |*.*|RTF Files (*.rtf) |*.rtf|Text Files (*.txt) |*.txt";
         openFileDialog.Title = "Select access cdd:";
         openFileDialog.RestoreDirectory = true;
         if ( openFileDialog.ShowDialog() == DialogResult.OK )
         {
            textBox02.Text = openFileDialog.FileName;
         }
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void CheckFillIn()
      {
         // This only ever enables the button. It never disables it when a field is empty.
         if ( this.textBox3.Text.Length > 0
            && this.textBox4.Text.Length > 0
            && this.textBox5.Text.Length > 0 )
         {
            this.button1.Enabled = true; 
         }
      }

      /// <summary>
      /// SuspendLayout at the start and ResumeLayout at the end stop layout from running while
      /// properties change. The event wiring here connects the handlers below, so a handler that is
      /// not subscribed here never runs.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void InitializeComponent()
      {
         this.panelApplicationInfo = new System.Windows.Forms.Panel();
         this.label13 = new System.Windows.Forms.Label();
         this.label12 = new System.Windows.Forms.Label();
         this.label152 = new System.Windows.Forms.Label();
         this.label142 = new System.Windows.Forms.Label();
         this.label33 = new System.Windows.Forms.Label();
         this.label17 = new System.Windows.Forms.Label();
         this.label11 = new System.Windows.Forms.Label();
         this.panelComputerInfo = new System.Windows.Forms.Panel();
         this.label14 = new System.Windows.Forms.Label();
         this.textBox5 = new System.Windows.Forms.TextBox();
         this.label31 = new System.Windows.Forms.Label();
         this.textBox02 = new System.Windows.Forms.TextBox();
         this.label1_2 = new System.Windows.Forms.Label();
         this.button3 = new System.Windows.Forms.Button();
         this.button2 = new System.Windows.Forms.Button();
         this.label_012 = new System.Windows.Forms.Label();
         this.comboBox1 = new System.Windows.Forms.ComboBox();
         this.label1 = new System.Windows.Forms.Label();
         this.button1 = new System.Windows.Forms.Button();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.label2 = new System.Windows.Forms.Label();
         this.checkBox1 = new System.Windows.Forms.CheckBox();
         this.label3 = new System.Windows.Forms.Label();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.label5 = new System.Windows.Forms.Label();
         this.checkBox2 = new System.Windows.Forms.CheckBox();
         this.label_15 = new System.Windows.Forms.Label();
         this.textBox4 = new System.Windows.Forms.TextBox();
         this.label_14 = new System.Windows.Forms.Label();
         this.textBox3 = new System.Windows.Forms.TextBox();
         this.label_12 = new System.Windows.Forms.Label();
         this.textBox2 = new System.Windows.Forms.TextBox();
         this.label_11 = new System.Windows.Forms.Label();
         this.textBox1 = new System.Windows.Forms.TextBox();
         this.label_13 = new System.Windows.Forms.Label();
         this.label16 = new System.Windows.Forms.Label();
         this.label1_1 = new System.Windows.Forms.Label();
         this.label_step1 = new System.Windows.Forms.Label();
         this.label_step2 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.linkLabel1 = new System.Windows.Forms.LinkLabel();
         this.textBox0 = new System.Windows.Forms.TextBox();
         this.label_01 = new System.Windows.Forms.Label();
         this.label9 = new System.Windows.Forms.Label();
         this.label8 = new System.Windows.Forms.Label();
         this.label7 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.label10 = new System.Windows.Forms.Label();
         this.groupBox11 = new System.Windows.Forms.GroupBox();
         this.radioButton2 = new System.Windows.Forms.RadioButton();
         this.radioButton1 = new System.Windows.Forms.RadioButton();
         this.linkLabel2 = new System.Windows.Forms.LinkLabel();
         this.panelApplicationInfo.SuspendLayout();
         this.panelComputerInfo.SuspendLayout();
         this.groupBox11.SuspendLayout();
         this.SuspendLayout();
         // 
         // panelApplicationInfo
         // 
         this.panelApplicationInfo.Controls.Add(this.label13);
         this.panelApplicationInfo.Controls.Add(this.label12);
         this.panelApplicationInfo.Controls.Add(this.label152);
         this.panelApplicationInfo.Controls.Add(this.label142);
         this.panelApplicationInfo.Controls.Add(this.label33);
         this.panelApplicationInfo.Controls.Add(this.label17);
         this.panelApplicationInfo.Controls.Add(this.label11);
         this.panelApplicationInfo.Location = new System.Drawing.Point(187, 84);
         this.panelApplicationInfo.Name = "panelApplicationInfo";
         this.panelApplicationInfo.Size = new System.Drawing.Size(556, 240);
         this.panelApplicationInfo.TabIndex = 36;
         // 
         // label13
         // 
         this.label13.AutoSize = true;
         this.label13.Location = new System.Drawing.Point(26, 95);
         this.label13.Name = "label13";
         this.label13.Size = new System.Drawing.Size(137, 13);
         this.label13.TabIndex = 22;
         this.label13.Text = "Teldator system reference ";
         // 
         // label12
         // 
         this.label12.AutoSize = true;
         this.label12.Location = new System.Drawing.Point(26, 32);
         this.label12.Name = "label12";
         this.label12.Size = new System.Drawing.Size(239, 16);
         this.label12.TabIndex = 0;
         this.label12.Text = "Licensing of ";
         // 
         // label152
         // 
         this.label152.AutoSize = true;
         this.label152.Location = new System.Drawing.Point(26, 172);
         this.label152.Name = "label152";
         this.label152.Size = new System.Drawing.Size(141, 13);
         this.label152.TabIndex = 23;
         this.label152.Text = "Where to get the license";
         // 
         // label142
         // 
         this.label142.AutoSize = true;
         this.label142.Location = new System.Drawing.Point(26, 193);
         this.label142.Name = "label142";
         this.label142.Size = new System.Drawing.Size(110, 13);
         this.label142.TabIndex = 21;
         this.label142.Text = "Where to enter license";
         // 
         // label33
         // 
         this.label33.AutoSize = true;
         this.label33.Location = new System.Drawing.Point(26, 129);
         this.label33.Name = "label33";
         this.label33.Size = new System.Drawing.Size(37, 13);
         this.label33.TabIndex = 25;
         this.label33.Text = "name";
         // 
         // label17
         // 
         this.label17.AutoSize = true;
         this.label17.Location = new System.Drawing.Point(26, 215);
         this.label17.Name = "label17";
         this.label17.Size = new System.Drawing.Size(120, 13);
         this.label17.TabIndex = 12;
         this.label17.Text = "Instruction manual";
         // 
         // label11
         // 
         this.label11.AutoSize = true;
         this.label11.Location = new System.Drawing.Point(149, 110);
         this.label11.Name = "label11";
         this.label11.Size = new System.Drawing.Size(84, 13);
         this.label11.TabIndex = 24;
         this.label11.Text = "menu referring";
         // 
         // panelComputerInfo
         // 
         this.panelComputerInfo.Controls.Add(this.label14);
         this.panelComputerInfo.Controls.Add(this.textBox5);
         this.panelComputerInfo.Controls.Add(this.label31);
         this.panelComputerInfo.Controls.Add(this.textBox02);
         this.panelComputerInfo.Controls.Add(this.label1_2);
         this.panelComputerInfo.Controls.Add(this.button3);
         this.panelComputerInfo.Controls.Add(this.button2);
         this.panelComputerInfo.Controls.Add(this.label_012);
         this.panelComputerInfo.Controls.Add(this.comboBox1);
         this.panelComputerInfo.Controls.Add(this.label_01);
         this.panelComputerInfo.Controls.Add(this.textBox0);
         this.panelComputerInfo.Controls.Add(this.label_11);
         this.panelComputerInfo.Controls.Add(this.textBox1);
         this.panelComputerInfo.Controls.Add(this.label_12);
         this.panelComputerInfo.Controls.Add(this.textBox2);
         this.panelComputerInfo.Controls.Add(this.label_14);
         this.panelComputerInfo.Controls.Add(this.textBox3);
         this.panelComputerInfo.Controls.Add(this.label_15);
         this.panelComputerInfo.Controls.Add(this.textBox4);
         this.panelComputerInfo.Location = new System.Drawing.Point(4, 12);
         this.panelComputerInfo.Name = "panelComputerInfo";
         this.panelComputerInfo.Size = new System.Drawing.Size(556, 279);
         this.panelComputerInfo.TabIndex = 35;
         // 
         // label14
         // 
         this.label14.AutoSize = true;
         this.label14.Location = new System.Drawing.Point(26, 177);
         this.label14.Name = "label14";
         this.label14.Size = new System.Drawing.Size(70, 13);
         this.label14.TabIndex = 22;
         this.label14.Text = "Network card";
         // 
         // textBox5
         // 
         this.textBox5.Location = new System.Drawing.Point(159, 174);
         this.textBox5.Name = "textBox5";
         this.textBox5.ReadOnly = true;
         this.textBox5.Size = new System.Drawing.Size(382, 20);
         this.textBox5.TabIndex = 23;
         // 
         // label31
         // 
         this.label31.AutoSize = true;
         this.label31.Location = new System.Drawing.Point(150, 95);
         this.label31.Name = "label31";
         this.label31.Size = new System.Drawing.Size(200, 13);
         this.label31.TabIndex = 13;
         this.label31.Text = "This must be correct with respect to 172-";
         // 
         // textBox02
         // 
         this.textBox02.BackColor = System.Drawing.Color.White;
         this.textBox02.Location = new System.Drawing.Point(152, 234);
         this.textBox02.Name = "textBox02";
         this.textBox02.ReadOnly = true;
         this.textBox02.Size = new System.Drawing.Size(382, 20);
         this.textBox02.TabIndex = 31;
         // 
         // label1_2
         // 
         this.label1_2.AutoSize = true;
         this.label1_2.Location = new System.Drawing.Point(26, 74);
         this.label1_2.Name = "label1_2";
         this.label1_2.Size = new System.Drawing.Size(93, 13);
         this.label1_2.TabIndex = 8;
         this.label1_2.Text = "Telephone or ID";
         // 
         // button3
         // 
         this.button3.Location = new System.Drawing.Point(187, 90);
         this.button3.Name = "button3";
         this.button3.Size = new System.Drawing.Size(78, 26);
         this.button3.TabIndex = 12;
         this.button3.Text = "Next";
         this.button3.Visible = false;
         this.button3.Click += new System.EventHandler(this.button3_Click);
         // 
         // button2
         // 
         this.button2.Location = new System.Drawing.Point(100, 90);
         this.button2.Name = "button2";
         this.button2.Size = new System.Drawing.Size(78, 26);
         this.button2.TabIndex = 11;
         this.button2.Text = "Back";
         this.button2.Visible = false;
         this.button2.Click += new System.EventHandler(this.button2_Click);
         // 
         // label_012
         // 
         this.label_012.Location = new System.Drawing.Point(149, 238);
         this.label_012.Name = "label_012";
         this.label_012.Size = new System.Drawing.Size(382, 13);
         this.label_012.TabIndex = 32;
         this.label_012.Text = "Error_License.pdf - 2";
         // 
         // comboBox1
         // 
         this.comboBox1.FormattingEnabled = true;
         this.comboBox1.Location = new System.Drawing.Point(152, 52);
         this.comboBox1.Name = "comboBox1";
         this.comboBox1.Size = new System.Drawing.Size(382, 21);
         this.comboBox1.TabIndex = 23;
         this.comboBox1.TextChanged += new System.EventHandler(this.textBox_TextChanged);
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(12, 12);
         this.label1.AutoSize = true;
         this.label1.Name = "label1";
         this.label1.Text = "Licence request for this computer";
         // 
         // button1
         // 
         this.button1.Location = new System.Drawing.Point(8, 300);
         this.button1.Size = new System.Drawing.Size(170, 26);
         this.button1.Name = "button1";
         this.button1.TabIndex = 40;
         this.button1.Text = "OK";
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.checkBox1);
         this.groupBox1.Controls.Add(this.linkLabel1);
         this.groupBox1.Location = new System.Drawing.Point(189, 330);
         this.groupBox1.Size = new System.Drawing.Size(360, 60);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.TabIndex = 41;
         this.groupBox1.Text = "Licence agreement";
         // 
         // label2
         // 
         this.label2.Name = "label2";
         // 
         // checkBox1
         // 
         this.checkBox1.Location = new System.Drawing.Point(10, 24);
         this.checkBox1.AutoSize = true;
         this.checkBox1.Name = "checkBox1";
         this.checkBox1.TabIndex = 0;
         this.checkBox1.Text = "I accept the licence agreement";
         this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
         this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
         // 
         // label3
         // 
         this.label3.Name = "label3";
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.checkBox2);
         this.groupBox2.Location = new System.Drawing.Point(555, 330);
         this.groupBox2.Size = new System.Drawing.Size(190, 60);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.TabIndex = 42;
         this.groupBox2.Text = "Licence creation";
         // 
         // label5
         // 
         this.label5.Name = "label5";
         // 
         // checkBox2
         // 
         this.checkBox2.Location = new System.Drawing.Point(10, 24);
         this.checkBox2.AutoSize = true;
         this.checkBox2.Name = "checkBox2";
         this.checkBox2.TabIndex = 0;
         this.checkBox2.Text = "Application panel";
         this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
         // 
         // label_15
         // 
         this.label_15.Location = new System.Drawing.Point(26, 260);
         this.label_15.AutoSize = true;
         this.label_15.Name = "label_15";
         this.label_15.Text = "Operating system";
         // 
         // textBox4
         // 
         this.textBox4.Location = new System.Drawing.Point(152, 257);
         this.textBox4.Size = new System.Drawing.Size(382, 20);
         this.textBox4.Name = "textBox4";
         this.textBox4.ReadOnly = true;
         // 
         // label_14
         // 
         this.label_14.Location = new System.Drawing.Point(26, 203);
         this.label_14.AutoSize = true;
         this.label_14.Name = "label_14";
         this.label_14.Text = "MAC address";
         // 
         // textBox3
         // 
         this.textBox3.Location = new System.Drawing.Point(152, 200);
         this.textBox3.Size = new System.Drawing.Size(382, 20);
         this.textBox3.Name = "textBox3";
         this.textBox3.ReadOnly = true;
         // 
         // label_12
         // 
         this.label_12.Location = new System.Drawing.Point(26, 144);
         this.label_12.AutoSize = true;
         this.label_12.Name = "label_12";
         this.label_12.Text = "IP address";
         // 
         // textBox2
         // 
         this.textBox2.Location = new System.Drawing.Point(152, 141);
         this.textBox2.Size = new System.Drawing.Size(382, 20);
         this.textBox2.Name = "textBox2";
         this.textBox2.ReadOnly = true;
         // 
         // label_11
         // 
         this.label_11.Location = new System.Drawing.Point(26, 118);
         this.label_11.AutoSize = true;
         this.label_11.Name = "label_11";
         this.label_11.Text = "DNS name";
         // 
         // textBox1
         // 
         this.textBox1.Location = new System.Drawing.Point(152, 115);
         this.textBox1.Size = new System.Drawing.Size(382, 20);
         this.textBox1.Name = "textBox1";
         this.textBox1.ReadOnly = true;
         // 
         // label_13
         // 
         this.label_13.Name = "label_13";
         // 
         // label16
         // 
         this.label16.Name = "label16";
         // 
         // label1_1
         // 
         this.label1_1.Name = "label1_1";
         // 
         // label_step1
         // 
         this.label_step1.Name = "label_step1";
         // 
         // label_step2
         // 
         this.label_step2.Name = "label_step2";
         // 
         // label4
         // 
         this.label4.Name = "label4";
         // 
         // linkLabel1
         // 
         this.linkLabel1.Location = new System.Drawing.Point(230, 26);
         this.linkLabel1.AutoSize = true;
         this.linkLabel1.Name = "linkLabel1";
         this.linkLabel1.TabIndex = 1;
         this.linkLabel1.Text = "Licence agreement (EULA)";
         this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
         // 
         // textBox0
         // 
         this.textBox0.Location = new System.Drawing.Point(152, 15);
         this.textBox0.Size = new System.Drawing.Size(382, 20);
         this.textBox0.Name = "textBox0";
         this.textBox0.TabIndex = 1;
         this.textBox0.TextChanged += new System.EventHandler(this.textBox_TextChanged);
         // 
         // label_01
         // 
         this.label_01.Location = new System.Drawing.Point(26, 18);
         this.label_01.AutoSize = true;
         this.label_01.Name = "label_01";
         this.label_01.Text = "Name";
         // 
         // label9
         // 
         this.label9.Name = "label9";
         // 
         // label8
         // 
         this.label8.Name = "label8";
         // 
         // label7
         // 
         this.label7.Name = "label7";
         // 
         // label6
         // 
         this.label6.Name = "label6";
         // 
         // label10
         // 
         this.label10.Name = "label10";
         // 
         // groupBox11
         // 
         this.groupBox11.Controls.Add(this.radioButton2);
         this.groupBox11.Controls.Add(this.radioButton1);
         this.groupBox11.Location = new System.Drawing.Point(8, 46);
         this.groupBox11.Size = new System.Drawing.Size(170, 70);
         this.groupBox11.Name = "groupBox11";
         this.groupBox11.Text = "Licence for";
         // 
         // radioButton2
         // 
         this.radioButton2.Location = new System.Drawing.Point(10, 42);
         this.radioButton2.AutoSize = true;
         this.radioButton2.Name = "radioButton2";
         this.radioButton2.Text = "Computer";
         // 
         // radioButton1
         // 
         this.radioButton1.Location = new System.Drawing.Point(10, 20);
         this.radioButton1.AutoSize = true;
         this.radioButton1.Name = "radioButton1";
         this.radioButton1.Text = "Application";
         // 
         // linkLabel2
         // 
         this.linkLabel2.Location = new System.Drawing.Point(12, 130);
         this.linkLabel2.AutoSize = true;
         this.linkLabel2.Name = "linkLabel2";
         this.linkLabel2.Text = "Help";
         this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
         // 
         // Registration
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(752, 400);
         this.Controls.Add(this.panelApplicationInfo);
         this.Controls.Add(this.panelComputerInfo);
         this.Controls.Add(this.groupBox11);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.groupBox2);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.label3);
         this.Controls.Add(this.label4);
         this.Controls.Add(this.label5);
         this.Controls.Add(this.label6);
         this.Controls.Add(this.label7);
         this.Controls.Add(this.label8);
         this.Controls.Add(this.label9);
         this.Controls.Add(this.label10);
         this.Controls.Add(this.label16);
         this.Controls.Add(this.label1_1);
         this.Controls.Add(this.label_13);
         this.Controls.Add(this.label_step1);
         this.Controls.Add(this.label_step2);
         this.Controls.Add(this.button1);
         this.Controls.Add(this.linkLabel2);
         this.Name = "Registration";
         this.Text = "Registration";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.panelApplicationInfo.ResumeLayout(false);
         this.panelApplicationInfo.PerformLayout();
         this.panelComputerInfo.ResumeLayout(false);
         this.panelComputerInfo.PerformLayout();
         this.groupBox11.ResumeLayout(false);
         this.ResumeLayout(false);
      }
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
      {
         // The button follows the checkbox, but button1_Click still runs CheckFields, so enabling
         // it does not skip validation.
         if ( checkBox1.Checked == true )
            button1.Enabled = true;
         else
            button1.Enabled = false;
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void button1_Click(object sender, System.EventArgs e)
      {
         CheckFields();

         if ( error > 0 )
         {
            // Tracing the two conditions: code 1 shows "A" with caption "M", code 3 shows "K" with
            // caption "T", and codes 2 and 4 show "A" with caption "T".
            MessageBox.Show(((error == 3) ? "K" : "A"), ((error != 1) ? "T" : "M"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);   
            // Returning here keeps the form open so the user can correct the fields and click
            // again, and SendExit is not raised.
            return;
         }

         // The constructor, button2_Click and button3_Click set this Visible flag, so whichever
         // ran last decides the branch.
         if ( panelApplicationInfo.Visible == true )
         {
            try
            {
               Process p = new Process();
               // Redirect the output stream of the child process.
               p.StartInfo.UseShellExecute = false;
               // Redirecting output requires UseShellExecute to be false.
               p.StartInfo.RedirectStandardOutput = true;
               p.StartInfo.FileName = "MakeLicenses.exe";
               p.StartInfo.WorkingDirectory = refNC.sPath;
               p.Start();
               // Read the output stream first and then wait.
               string output = p.StandardOutput.ReadToEnd();
               // If the process waited first, it could block forever when the child fills the pipe
               // buffer and waits for a reader.
               p.WaitForExit();

               // Starts at the last "NUMBER_OF_LICENSES=" and drops the final 19 characters (the
               // marker's length). With 100 characters of output and the marker at 60, this takes
               // 21 characters from 60 to 80. If the marker is missing, the index is -1, Substring
               // throws, and the catch below shows the exception.
               string sOutput = output.Substring(output.LastIndexOf("NUMBER_OF_LICENSES="), output.Length - "NUMBER_OF_LICENSES=".Length - output.LastIndexOf("NUMBER_OF_LICENSES="));

               p = new Process();
               // Redirect the output stream of the child process.
               p.StartInfo.UseShellExecute = false;
               p.StartInfo.RedirectStandardOutput = true;
               p.StartInfo.FileName = "explorer.exe";
               p.StartInfo.WorkingDirectory = refNC.sPath;
               // The folder to open depends on whether anything was extracted above. The relative
               // name goes to explorer with refNC.sPath as the working directory.
               p.StartInfo.Arguments = ((sOutput.Length > 0) ? "License" : "Lic");
               p.Start();
            }
            catch (Exception ex)
            {
               // ToString includes the exception type, message and stack trace.
               MessageBox.Show(ex.ToString(), "Exception Caught");
            }
         }
         else
         {
            // Replaces MotherName with the edited text before writing. The suffix is appended to
            // whatever EmailBody holds, which is only the rebuilt message if a text field changed.
            ci.MotherName = textBox0.Text;
            ci.EmailBody += "I would like to use the license on ..... (indicates whether computer is to  become a client or a server)";
            // The file gets whatever EmailBody held after the suffix above, so the order of these
            // three steps matters.
            ci.WriteToFile();
         }
         // Runs even after an exception was caught, so the dialog always closes once the field
         // checks pass. Subscribers are raised before Close, while the form still exists.
         RaiseSendExit();
         this.Close();   
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
      {
         string sTarget = "https://downloads.example/licensing/";
         sTarget += "download?filename=EULA.pdf";

         // The joined address goes to Process.Start as a single target string.
         System.Diagnostics.Process.Start(sTarget);
      }


      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
      {
         Process p = new Process();
         // Shell execute opens the page with its registered handler instead of starting it as a
         // program.
         p.StartInfo.UseShellExecute = true;
         p.StartInfo.FileName = "help\\BPEterminal.htm";
         p.StartInfo.Arguments = "BPEterminal.htm%240";
         // This is a fixed absolute folder, unlike the refNC.sPath used by the processes in
         // button1_Click.
         p.StartInfo.WorkingDirectory = @"C:\Program Files (x86)\Pritatro\BPEterminal";
         p.Start();
      }

      /// <summary>
      /// The Back button restores the layout the constructor uses for step 1 or less: the
      /// application panel at x 564 shown and the computer panel hidden.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void button2_Click(object sender, System.EventArgs e)
      {
         panelApplicationInfo.Location = new Point(564, 46);
         panelApplicationInfo.Visible = true;

         panelComputerInfo.Location = new Point(189, 46);
         panelComputerInfo.Visible = false;
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
      {
         // The Back button is shown once the box is checked and stays visible if it is unchecked
         // later.
         if ( checkBox2.Checked == true )
         {
            this.button2.Visible = true; 
         }
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void checkBox1_Click(object sender, System.EventArgs e)
      {

      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void button3_Click(object sender, System.EventArgs e)
      {
         // The result of CheckFields is overwritten below. Codes 10 and 11 choose the same message
         // text as every code other than 1 and 3.
         CheckFields();
         

         // checkBox2 is tested first, so with it unchecked and comboBox1 also empty, error becomes
         // 10 rather than 11.
         if (checkBox2.Checked == false )
         {
            error = 10;
            MessageBox.Show(((error == 3) ? "K" : "A"), ((error != 1) ? "T" : "M"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
         else if ( comboBox1.Text.Length == 0 )
         {
            error = 11;
            MessageBox.Show(((error == 3) ? "K" : "A"), ((error != 1) ? "T" : "M"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
         else
         {
          

            // Both panels share one location, so only the Visible flags decide what shows.
            panelApplicationInfo.Location = new Point(189, 46);
            panelApplicationInfo.Visible = true;

            panelComputerInfo.Location = new Point(189, 46);
            panelComputerInfo.Visible = false; 
         }
      }

      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void button2_Click_1(object sender, System.EventArgs e)
      {
      }

      /// <summary>
      /// Both textBox0 and comboBox1 raise this on every change. With textBox0 "X" and comboBox1
      /// "5", the body contains "name = X, tel-no = 5. He has spoken…".
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private void textBox_TextChanged(object sender, System.EventArgs e)
      {
         // Rebuilds the message from empty on every edit so repeated keystrokes do not pile up
         // text. Hardware values come from ci, not from the read-only boxes.
         ci.EmailBody = "";
         // ApplicationName is set only here, so it stays unset unless a text change happens.
         ci.ApplicationName = "Pritatro-terminal";
         ci.EmailBody += "The person in question is as state in account (1): name = ";
         ci.EmailBody += textBox0.Text;
         ci.EmailBody += ", tel-no = ";
         ci.EmailBody += comboBox1.Text;
         ci.EmailBody += ". He has spoken to me (account (2)) ";
         ci.EmailBody += "about the operations involved in acquiring the BPEterminal software and intends to reimburse (money). ";

         ci.EmailBody += "He requests the REG file for the computer in question. He has a computer with a hardware ID as follows: ";
         ci.EmailBody += ci.MotherName + ", DNS-name " + ci.DNS + ", IP-address " + ci.IpAddress + ", MAC " + ci.MacAddress + ", OS-Information: " +
            ci.OSinfo + ", NetworkCard: " + ci.networkcardname;

      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override void Dispose(bool disposing)
      {
         if ( disposing && components != null )
            components.Dispose();
         // This runs whether or not disposing is true, so the form and its child controls release
         // their window handles.
         base.Dispose(disposing);
      }
   }
}
