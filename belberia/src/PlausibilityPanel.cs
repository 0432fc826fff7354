using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace belberia
{
	public partial class PlausibilityPanel : ActivePanel
	{
		public event BPEhMonitorDataEventHandler PlausibilityMonitorEvent;

		protected void raise_PlausibilityMonitorEvent(object value0, BPEhMonitorDataEventArgs value1)
		{
			// the result is shown under the buttons too (a failure has no interval)
			this.resultLabel.ForeColor = value1.interval < 0 ? Color.Crimson : Color.DarkGreen;
			this.resultLabel.Text = value1.message;
			if (this.PlausibilityMonitorEvent != null)
			{
				this.PlausibilityMonitorEvent(value0, value1);
			}
		}

		protected virtual void OnPauseMonitorEvent()
		{
			if (this.isMonitorEnabled)
			{
				this.timer.Stop();
			}
		}

		protected virtual void OnResumeMonitorEvent()
		{
			if (this.isMonitorEnabled)
			{
				// Re-checks at once on resume, so a failure that arose while paused is reported
				// before the timer runs again.
				string text = this.CheckAll();
				// An empty result means every condition held.
				if (text == "")
				{
					this.timer.Start();
				}
				else
				{
					this.isMonitorEnabled = false;
					this.goButton.Text = "überprüfen";
					this.notOkButton.Enabled = false;
					this.notOkButton.Visible = false;
					this.notOkButton.BackColor = SystemColors.Control;
					this.goButton.Enabled = true;
					this.goButton.Visible = true;
					this.okButton.BackColor = Color.LightGreen;
					this.checkOK = true;
					this.raise_PlausibilityMonitorEvent(this, new BPEhMonitorDataEventArgs(-1, "Plausibilität erfolglos: " + text));
				}
			}
		}

		protected virtual void OnDisableMonitorButtonEvent()
		{
			this.EnableAllButtons(false);
		}

		protected virtual void OnEnableMonitorButtonEvent()
		{
			this.EnableAllButtons(true);
		}

		public void StopCheckAlive()
		{
			if (this.isMonitorEnabled)
			{
				this.timer.Stop();
				this.OnEnableMonitorButtonEvent();
				this.goButton.Text = "überprüfen";
				this.isMonitorEnabled = false;
				this.goButton.Enabled = true;
				this.goButton.Visible = true;
				this.notOkButton.Enabled = false;
				this.notOkButton.Visible = false;
			}
		}
		
		/// <summary>
		/// Any exception during construction is only traced, so the panel can exist partly set up.
		/// </summary>
		public PlausibilityPanel(bool bck, string dpName, CommonSerial refCS, BoardFamilyContainer refBFC, PCANLink refPCAN, string orientation, Int32 row, Int32 col, Int32 w, Int32 h, Int32 x, Int32 y, string intSettings, string[] arrStrSettings, ArrayList entryList) : base(bck, orientation, row, col, w, h, x, y)
		{
			try
			{
				this.goButton = new Button();
				this.resultLabel = new Label();
				this.okButton = new Button();
				this.notOkButton = new Button();
				this.okButton.Visible = false;
				this.okButton.Enabled = false;
				this.notOkButton.Visible = false;
				this.notOkButton.Enabled = false;
				this.panel.Controls.Add(this.goButton);
				this.panel.Controls.Add(this.okButton);
				this.panel.Controls.Add(this.notOkButton);
				this.okButton.Click += this.endButton_Click;
				this.notOkButton.Click += this.endButton_Click;
				this.timer = new System.Windows.Forms.Timer();
				this.timer.Tick += this.TimerEventProcessor;
				this.link = new BPEhLink(bck, refCS, refBFC);
				this.pcanlink = new PCANLink(bck, refPCAN, refBFC);
				this.boardFamily = refBFC;
				this.checkBoardDP = dpName;
				this.Name = dpName;
				this.isMonitorEnabled = false;
				// Settings come in tag/value pairs, so the index steps by 2 and the value sits
				// right after its tag.
				int num = arrStrSettings.Length - 1;
				int num2 = 0;
				while (num2 <= num)
				{
					if (arrStrSettings[num2] == "<PLAUSICONSTRAINTS>")
					{
						// Entries are separated by ';', the fields of an entry by ','.
						string[] array = arrStrSettings[num2 + 1].Split(new char[]
						{
							';'
						}, StringSplitOptions.None);
						int num3 = 0;
						int num5 = array.Length - 1;
						int num4 = 0;
						while (num4 <= num5)
						{
							if (!string.IsNullOrEmpty(array[num4]))
							{
								num3++;
							}
							num4++;
						}
						// Non-empty entries are counted first so the array is sized exactly and
						// holds no gaps from empty entries.
						this.arrPlausi = new PlausibilityConstraint[num3];
						int num6 = 0;
						int num8 = array.Length - 1;
						int num7 = 0;
						while (num7 <= num8)
						{
							if (!string.IsNullOrEmpty(array[num7]))
							{
								string text = array[num7];
								string[] array2 = new string[]
								{
									","
								};
								string[] array3 = text.Split(array2, StringSplitOptions.RemoveEmptyEntries);
								int num9 = array3.Length - 1;
								int num10 = 0;
								while (num10 <= num9)
								{
									// Fields are trimmed so keyword tests such as "all" and "word"
									// match despite surrounding spaces.
									array3[num10] = array3[num10].Trim();
									num10++;
								}
								this.arrPlausi[num6] = new PlausibilityConstraint(array3);
								num6++;
							}
							num7++;
						}
					}
					num2 += 2;
				}
				this.SetControlFromSettings(this.panel, -1, arrStrSettings, "<PANEL>", "<DOMAIN>");
				this.SetControlFromSettings(this.goButton, -1, arrStrSettings, "<GO_BUT>", "<DOMAIN>");
				this.SetControlFromSettings(this.okButton, -1, arrStrSettings, "<OK_BUT>", "<DOMAIN>");
				this.SetControlFromSettings(this.notOkButton, -1, arrStrSettings, "<NOT_OK_BUT>", "<DOMAIN>");
				// Places the not-OK button directly to the right of the OK button, whatever the
				// settings gave it.
				this.notOkButton.Left = this.okButton.Right;
				this.goButton.Click += this.goButton_Click;
				// Only the first ActBacklight among the first intSettings connected controls
				// applies its layout, because of the break below.
				Int32 num11 = Convert.ToInt32(intSettings);
				for (int num12 = 0; num12 < num11; num12++)
				{
					if (base.connectedControls.Container[num12] == ConnectedControl.ActBacklight)
					{
						if (boardFamily.GetFlags(dpName,"STATIONARY") == "NO")
						{
							this.SetControlFromSettings(this, 999, arrStrSettings, "<PLAUSI" + num12.ToString() + ">", "<");
							this.SetControlFromSettings(this.goButton, 999, arrStrSettings, "<PLAUSI" + num12.ToString() + ">", "<");
							this.SetControlFromSettings(this.okButton, 999, arrStrSettings, "<PLAUSI" + num12.ToString() + ">", "<");
							this.SetControlFromSettings(this.notOkButton, 999, arrStrSettings, "<PLAUSI" + num12.ToString() + ">", "<");
						}
						else
						{
							this.SetControlFromSettings(this, 999, arrStrSettings, "<" + ConnectedControl_Register.ResolveToText(ConnectedControl.ActBacklight) + ">", "<");
							this.SetControlFromSettings(this.goButton, 999, arrStrSettings, "<" + ConnectedControl_Register.ResolveToText(ConnectedControl.ActBacklight) + ">", "<");
							this.SetControlFromSettings(this.okButton, 999, arrStrSettings, "<" + ConnectedControl_Register.ResolveToText(ConnectedControl.ActBacklight) + ">", "<");
							this.SetControlFromSettings(this.notOkButton, 999, arrStrSettings, "<" + ConnectedControl_Register.ResolveToText(ConnectedControl.ActBacklight) + ">", "<");
						}
						break;
					}
				}
				// The result of the last check goes under the lowest button.
				int top = Math.Max(this.goButton.Bottom, Math.Max(this.okButton.Bottom, this.notOkButton.Bottom)) + 4;
				this.resultLabel.SetBounds(4, top, w - 8, Math.Max(0, h - top - 4));
				this.panel.Controls.Add(this.resultLabel);
				// Raised last so the buttons stay above anything the layout settings placed on the
				// panel.
				this.goButton.BringToFront();
				this.okButton.BringToFront();
				this.notOkButton.BringToFront();
			}
			catch (Exception)
			{
				Trace.WriteLine("Panel Activator A - Construction failure");
			}
		}

		private void SetControlFromSettings(Control control, Int32 idx, string[] arrI, string[] arrS)
		{
			string text = "";
			int num = 0;
			int num2 = arrS.Length - 1;
			int num3 = 0;
			while (num3 <= num2)
			{
				if (arrS[num3] == text)
				{
					num = num3 + 1;
					break;
				}
				num3++;
			}
			int num4 = arrS.Length - 1;
			int num5 = num + 1;
			for (int i = num5; i <= num4; i++)
			{
				if (arrS[i] == arrS[num])
				{
					break;
				}
				// Entries wrapped in "G_I" … "I_G" name a property; the entry after each one holds
				// its value.
				if (arrS[i].Length >= 3 && arrS[i].Substring(0, 3) == "G_I" && arrS[i].Substring(arrS[i].Length - 3, 3) == "I_G")
				{
					string text2 = arrS[i].Substring(3, arrS[i].Length - 6);
					if (text2 == arrS[num + 1])
					{
						// Drops the first and last character of the value entry.
						control.Text = arrS[i + 1].Substring(1, arrS[i + 1].Length - 2);
					}
					else if (text2 == arrS[num + 2])
					{
						// The value entry is an index into arrI, and that element is the scale
						// factor; for example, factor 1.5 turns width 80 into 120.
						control.Size = new Size((int)Math.Round(control.Width * Convert.ToDouble(arrI[Convert.ToInt32(arrS[i + 1])])), control.Height);
					}
					else if (text2 == arrS[num + 3])
					{
						control.Size = new Size(control.Width, (int)Math.Round(control.Height * Convert.ToDouble(arrI[Convert.ToInt32(arrS[i + 1])])));
					}
					else if (text2 == arrS[num + 4])
					{
						control.Font = new Font(control.Font.FontFamily, (float)Math.Round((double)control.Font.Size * Convert.ToDouble(arrI[Convert.ToInt32(arrS[i + 1])])));
					}
					else if (text2 == arrS[num + 5])
					{
						control.Visible = (Convert.ToBoolean(arrS[i + 1]) || Convert.ToDouble(boardFamily.GetFlags(this.checkBoardDP,"STATIONARY")) != 0.0);
					}
				}
			}
		}

		/// <summary>
		/// Places control from the settings' tag/value pairs: the value after tag is
		/// "Text,Left,Top,Width,Height", an empty field keeping what the control has. (idx and
		/// domain pick a connected control's settings, which the board properties do not give.)
		/// </summary>
		private void SetControlFromSettings(Control control, Int32 idx, string[] arrS, string tag, string domain)
		{
			for (int i = 0; i + 1 < arrS.Length; i += 2)
			{
				if (arrS[i] != tag)
					continue;
				string[] f = arrS[i + 1].Split(',');
				if (f[0] != "")
					control.Text = f[0];
				int[] v = new int[] { control.Left, control.Top, control.Width, control.Height };
				for (int j = 1; j < f.Length && j <= 4; j++)
					if (f[j].Trim() != "")
						v[j - 1] = Convert.ToInt32(f[j]);
				control.SetBounds(v[0], v[1], v[2], v[3]);
			}
		}

		/// <summary>
		/// The panel's buttons enabled or not.
		/// </summary>
		private void EnableAllButtons(bool en)
		{
			this.goButton.Enabled = en;
			this.okButton.Enabled = en;
			this.notOkButton.Enabled = en;
		}

		private string CheckAll()
		{
			// The baud rate is scaled by 100 and rounded; for example, 1.15 gives 115.
			BPEhReader tr = this.link.SetReadingParameters((int)Math.Round(100.0 * this.boardFamily.GetMsgBaudRate(this.checkBoardDP)), false, 500, true, 50, 800);
			string result = "";

			// The PCAN probe runs first; if it does not answer "OK", no board parameter is read.
			if (this.pcanlink.WriteStrNOPOLL("?GS", tr, 500) != "OK")
				result = "( PCAN Link nicht vorhanden )";

			if (result == "" && this.arrPlausi != null)
			{
				int num4 = this.arrPlausi.Length - 1;
				int num5 = 0;
				while (num5 <= num4)
				{
					if (this.arrPlausi[num5] != null)
					{
						string cmd = "rdbln " + ConnectedControl_Register.ResolveToText(ConnectedControl.PlausiInit) + " " + this.arrPlausi[num5].GetParName();
						this.link.WriteStr(cmd, tr, 1, this.boardFamily.GetReadingSectionDP(this.checkBoardDP,""));
						// A zero-length reply means the board does not supply this parameter.
						// Checking stops at the first failure, so only that one is reported.
						if (tr.recsiz == 0)
						{
							result = "(wird nicht von Board versorgt: " + this.arrPlausi[num5].Show() + ")";
							break;
						}
						if (!this.arrPlausi[num5].Check(tr.recbuf))
						{
							result = "(" + this.arrPlausi[num5].Show() + " nicht erfüllt; Board antwortet mit: " + tr.recbuf + ")";
							break;
						}
					}
					num5++;
				}
			}
			return result;
		}

		private void goButton_Click(object sender, EventArgs e)
		{
			// A click only starts checking; while monitoring is on, the click does nothing.
			if (!this.isMonitorEnabled)
			{
				// the board is read on the serial port (opened if it is not)
				try
				{
					this.link.Open();
				}
				catch (Exception ex)
				{
					this.raise_PlausibilityMonitorEvent(this, new BPEhMonitorDataEventArgs(-1, ex.Message));
					return;
				}
				this.OnDisableMonitorButtonEvent();
				this.goButton.Text = "stoppe";
				this.goButton.BackColor = Color.Beige;
				this.goButton.Refresh();
				try
				{
					string text = this.CheckAll();
					if (text == "")
					{
						// For example, a refresh interval of 2 minutes reports 120000 here, while
						// the timer below gets 60000 ms.
						this.raise_PlausibilityMonitorEvent(this, new BPEhMonitorDataEventArgs((long)Math.Round(60000.0 * Convert.ToDouble(this.boardFamily.GetRefreshIntervalMin(this.checkBoardDP))),"Starte Busüberwachung"));
						this.isMonitorEnabled = true;
						this.timer.Interval = (int)Math.Round(30000.0 * Convert.ToDouble(this.boardFamily.GetRefreshIntervalMin(this.checkBoardDP)));
						this.timer.Start();
					}
					else
					{
						this.goButton.Text = "überpr.";
						this.goButton.BackColor = SystemColors.Control;
						this.goButton.Refresh();
						this.okButton.BackColor = Color.LightGreen;
						this.notOkButton.BackColor = Color.Yellow;
						this.checkOK = true;
						this.raise_PlausibilityMonitorEvent(this, new BPEhMonitorDataEventArgs(-1, "Plausibilität erfolglos: " + text));
					}
				}
				catch (Exception ex)
				{
					// This one error is recognised by its message text; every other exception is
					// rethrown.
					if (ex.Message.Contains("port within range or target is read-only"))
					{
						MessageBox.Show("WELRAVIA Split-Lock Error detected!");
						return;
					}
					throw;
				}
				// On both outcomes, the go button gives way to the OK and not-OK buttons so the
				// technician can confirm the result.
				this.EnableAllButtons(false);
				this.okButton.Visible = true;
				this.okButton.Enabled = true;
				this.notOkButton.Visible = true;
				this.notOkButton.Enabled = true;
				this.goButton.Enabled = false;
				this.goButton.Visible = false;
			}
		}

		private void endButton_Click(object sender, EventArgs e)
		{
			// the check can be run again
			this.StopCheckAlive();
			this.goButton.Enabled = true;
			this.goButton.Visible = true;
			this.goButton.BackColor = SystemColors.Control;
			this.okButton.BackColor = SystemColors.Control;
			this.notOkButton.BackColor = SystemColors.Control;
			// Only the OK button sets checkOK to true; any other sender sets it to false.
			if (ReferenceEquals(sender, this.okButton))
			{
				this.checkOK = true;
				return;
			}
			this.checkOK = false;
		}

		private void TimerEventProcessor(object b, EventArgs c)
		{
			// A passing tick changes nothing, so the timer keeps running; only a failure stops it
			// and reports.
			string text = this.CheckAll();
			if (text != "")
			{
				this.StopCheckAlive();
				this.goButton.Text = "überpr.";
				this.goButton.BackColor = SystemColors.Control;
				this.goButton.Refresh();
				this.okButton.BackColor = Color.LightGreen;
				this.notOkButton.BackColor = Color.Yellow;
				this.goButton.Enabled = true;
				this.goButton.Visible = true;
				this.checkOK = true;
				this.raise_PlausibilityMonitorEvent(this, new BPEhMonitorDataEventArgs(-1, "Plausibilität erfolglos: " + text));
			}
		}

		public void MonitorIsDisabled()
		{
			this.StopCheckAlive();
		}

		public Button goButton;

		public Button okButton;

		public Button notOkButton;

		public Label resultLabel;

		public bool checkOK;

		private BPEhLink link;

		private PCANLink pcanlink;

		private BoardFamilyContainer boardFamily;

		private PlausibilityConstraint[] arrPlausi;

		private System.Windows.Forms.Timer timer;

		private string recStr;

		private bool isMonitorEnabled;

		private string checkBoardDP;

		private BPEhMonitorDataEventHandler pa;
	}
}
