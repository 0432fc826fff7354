using System;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
	/// <summary>
	/// The SIM PIN manager: the PIN to insert, the SIM lock's state and its change on or off. Its
	/// requests go to GsmController through PinManagerData, with GsmController.transition set to
	/// the step asked; GsmController's answers come back to FromGsmController_DataReceived.
	/// Closing only hides it: GsmController keeps talking to the same form.
	/// </summary>
	public class PinManager : Form
	{
		private Label labelPin;
		private TextBox textBoxPin;
		private Button buttonPin;
		private Label labelStatus;
		private Label labelResult;
		private Button buttonStatus;
		private Button buttonChange;
		private Button buttonExit;
		private ToolTip toolTip1;
		private bool pinEnabled;
		private tGsmAtCmdConnectAns gsmAtCmdConnectAns;
		private tGsmStatusConnectAns gsmStatusConnectAns;

		public event FromPinManagerDataEventHandler PinManagerData;

		public PinManager()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			labelPin = new Label();
			textBoxPin = new TextBox();
			buttonPin = new Button();
			labelStatus = new Label();
			labelResult = new Label();
			buttonStatus = new Button();
			buttonChange = new Button();
			buttonExit = new Button();
			toolTip1 = new ToolTip();
			SuspendLayout();
			labelPin.Location = new Point(12, 15);
			labelPin.Size = new Size(180, 20);
			labelPin.Text = Woerter.PIN_Manager_Text_01;
			textBoxPin.Location = new Point(195, 12);
			textBoxPin.Name = "textBoxPin";
			textBoxPin.Size = new Size(90, 20);
			textBoxPin.MaxLength = 8;
			textBoxPin.UseSystemPasswordChar = true;
			buttonPin.Location = new Point(295, 10);
			buttonPin.Name = "buttonPin";
			buttonPin.Size = new Size(90, 24);
			buttonPin.Text = Woerter.Button_Ok;
			buttonPin.Click += new EventHandler(buttonPin_Click);
			labelStatus.Location = new Point(12, 50);
			labelStatus.Size = new Size(180, 20);
			labelStatus.Text = Woerter.PIN_Manager_Text_06;
			buttonStatus.Location = new Point(195, 46);
			buttonStatus.Name = "buttonStatus";
			buttonStatus.Size = new Size(90, 24);
			buttonStatus.Text = Woerter.Button_Check;
			buttonStatus.Click += new EventHandler(buttonStatus_Click);
			buttonChange.Location = new Point(295, 46);
			buttonChange.Name = "buttonChange";
			buttonChange.Size = new Size(90, 24);
			buttonChange.Text = Woerter.PIN_Manager_Text_09;
			buttonChange.Click += new EventHandler(buttonChange_Click);
			labelResult.Location = new Point(12, 80);
			labelResult.Name = "labelResult";
			labelResult.Size = new Size(373, 50);
			labelResult.BorderStyle = BorderStyle.Fixed3D;
			labelResult.Text = Woerter.PIN_Manager_Text_11;
			buttonExit.Location = new Point(295, 140);
			buttonExit.Name = "buttonExit";
			buttonExit.Size = new Size(90, 24);
			buttonExit.Text = Woerter.Button_Exit;
			buttonExit.Click += new EventHandler(buttonExit_Click);
			toolTip1.SetToolTip(buttonStatus, Woerter.PIN_Manager_Text_07);
			toolTip1.SetToolTip(buttonChange, Woerter.PIN_Manager_Text_08);
			toolTip1.SetToolTip(buttonExit, Woerter.PIN_Manager_Text_10);
			toolTip1.SetToolTip(labelResult, Woerter.PIN_Manager_Text_13);
			ClientSize = new Size(397, 176);
			Controls.Add(labelPin);
			Controls.Add(textBoxPin);
			Controls.Add(buttonPin);
			Controls.Add(labelStatus);
			Controls.Add(buttonStatus);
			Controls.Add(buttonChange);
			Controls.Add(labelResult);
			Controls.Add(buttonExit);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PinManager";
			StartPosition = FormStartPosition.CenterParent;
			Text = Woerter.PIN_Manager_Title;
			FormClosing += new FormClosingEventHandler(PinManager_FormClosing);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The answer GsmController's modem cycle gives to the PIN manager's request of AT-command
		/// mode.
		/// </summary>
		public void SelectGsmAtCmdConnectAns(tGsmAtCmdConnectAns val)
		{
			gsmAtCmdConnectAns = val;
		}

		/// <summary>
		/// The status request GsmController's modem cycle asks of the PIN manager.
		/// </summary>
		public void SelectGsmStatusConnectAns(tGsmStatusConnectAns val)
		{
			gsmStatusConnectAns = val;
		}

		/// <summary>
		/// Asks GsmController for step val with str (the PIN, or nothing).
		/// </summary>
		private void Request(tTransitionsGsmController val, string str)
		{
			GsmController.transition = val;
			FromPinManagerDataEventHandler handler = PinManagerData;
			if (handler != null)
				handler(this, new FromPinManagerDataEventArgs(str));
		}

		private void buttonPin_Click(object sender, EventArgs e)
		{
			Request(tTransitionsGsmController.InsertPIN, textBoxPin.Text);
		}

		private void buttonStatus_Click(object sender, EventArgs e)
		{
			Request(tTransitionsGsmController.verifyCLCK, "");
		}

		/// <summary>
		/// Sets the SIM lock off when it is on, else on; the PIN typed confirms it.
		/// </summary>
		private void buttonChange_Click(object sender, EventArgs e)
		{
			Request(pinEnabled ? tTransitionsGsmController.InsertDisablePIN : tTransitionsGsmController.InsertEnablePIN, textBoxPin.Text);
		}

		private void buttonExit_Click(object sender, EventArgs e)
		{
			Hide();
		}

		private void PinManager_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>
		/// GsmController's answer (GsmController.PinManagerData), shown on the form's thread. Text
		/// holds the PIN tries left, when the SIM told them.
		/// </summary>
		public void FromGsmController_DataReceived(object sender, PinManagerDataEventArgs pmdea)
		{
			if (InvokeRequired)
			{
				Invoke(new PinManagerDataEventHandler(FromGsmController_DataReceived), new object[] { sender, pmdea });
				return;
			}
			string str;
			switch (pmdea.Message)
			{
				case tPinManagerMessage.PinEnabledNotReady:
					str = Woerter.GsmMessage_PinRequired;
					break;
				case tPinManagerMessage.BadPinInserted:
				case tPinManagerMessage.CounterSPIC:
					str = Woerter.GsmMessage_PinBad;
					break;
				case tPinManagerMessage.PinInsertedOK:
					str = Woerter.GsmMessage_PinOk;
					break;
				case tPinManagerMessage.PinEnabledReady:
				case tPinManagerMessage.PinCorrectlyEnabled:
					pinEnabled = true;
					str = Woerter.GsmMessage_PinEnabledAgain;
					break;
				case tPinManagerMessage.PinDisabledReady:
				case tPinManagerMessage.PinCorrectlyDisabled:
					pinEnabled = false;
					str = Woerter.GsmMessage_PinDisabled;
					break;
				case tPinManagerMessage.BadPinDisEnableInserted:
					str = Woerter.GsmMessage_PinStateChangeFailed;
					break;
				case tPinManagerMessage.JumpToError:
					str = Woerter.GsmMessage_PinError;
					break;
				default:
					str = Woerter.PIN_Manager_Text_11;
					break;
			}
			if (!string.IsNullOrEmpty(pmdea.Text))
				str += " (" + pmdea.Text + ")";
			labelResult.Text = str;
		}
	}
}
