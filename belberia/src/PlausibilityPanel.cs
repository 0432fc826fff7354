/*
 * Lets an operator run the plausibility rules from the settings against a board and then keeps
 * re-checking them on a timer. The constructor reads the rules and the button layout from
 * tag/value settings. goButton_Click opens the link and runs CheckAll, which first probes the PCAN
 * link and then reads each rule's parameter from the board until one fails. A pass starts the
 * timer, whose ticks repeat CheckAll and end monitoring on the first failure; isMonitorEnabled
 * records whether that loop runs and gates pause, resume and stop.
 */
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

		/// <summary>
		/// Updates the label even when no handler is attached, then forwards the same arguments
		/// unchanged.
		/// </summary>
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

		/// <summary>
		/// Stops only the timer; isMonitorEnabled stays true so that resume can restart it.
		/// </summary>
		protected virtual void OnPauseMonitorEvent()
		{
			if (this.isMonitorEnabled)
			{
				this.timer.Stop();
			}
		}

		/// <summary>
		/// Rechecks before restarting the timer, so a board that changed while paused is caught at
		/// once; a failure ends monitoring and shows the go button again instead of resuming.
		/// </summary>
		protected virtual void OnResumeMonitorEvent()
		{
			if (this.isMonitorEnabled)
			{
				string text = this.CheckAll();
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

		/// <summary>
		/// Does nothing unless monitoring is running; it re-enables all three buttons, hides
		/// notOkButton and leaves okButton's visibility as it is.
		/// </summary>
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
				// Settings are read as tag/value pairs at even and odd indexes, so a tag at an odd
				// index is never seen; a later <PLAUSICONSTRAINTS> pair replaces the rules of an
				// earlier one.
				int lastSetting = arrStrSettings.Length - 1;
				int setting = 0;
				while (setting <= lastSetting)
				{
					if (arrStrSettings[setting] == "<PLAUSICONSTRAINTS>")
					{
						// Entries are separated by ';', the fields of an entry by ','.
						string[] entries = arrStrSettings[setting + 1].Split(new char[]
						{
							';'
						}, StringSplitOptions.None);
						// Non-empty entries are counted first so the array holds exactly one rule
						// per entry, e.g. "a;;b;" gives two.
						int entryCount = 0;
						int lastCountedEntry = entries.Length - 1;
						int countedEntry = 0;
						while (countedEntry <= lastCountedEntry)
						{
							if (!string.IsNullOrEmpty(entries[countedEntry]))
							{
								entryCount++;
							}
							countedEntry++;
						}
						this.arrPlausi = new PlausibilityConstraint[entryCount];
						int filled = 0;
						int lastEntryIndex = entries.Length - 1;
						int entryIndex = 0;
						while (entryIndex <= lastEntryIndex)
						{
							if (!string.IsNullOrEmpty(entries[entryIndex]))
							{
								string entryText = entries[entryIndex];
								string[] fieldSeparator = new string[]
								{
									","
								};
								// Empty fields are dropped before trimming, so later fields move
								// down: "x,y,all,,5" gives four fields with "5" at index 3, while
								// a field of spaces is kept and trimmed to "".
								string[] fields = entryText.Split(fieldSeparator, StringSplitOptions.RemoveEmptyEntries);
								int lastField = fields.Length - 1;
								int field = 0;
								while (field <= lastField)
								{
									fields[field] = fields[field].Trim();
									field++;
								}
								this.arrPlausi[filled] = new PlausibilityConstraint(fields);
								filled++;
							}
							entryIndex++;
						}
					}
					setting += 2;
				}
				// Buttons are laid out from their own tags first; the connected-control settings
				// below are applied afterwards and so override them.
				this.SetControlFromSettings(this.panel, -1, arrStrSettings, "<PANEL>", "<DOMAIN>");
				this.SetControlFromSettings(this.goButton, -1, arrStrSettings, "<GO_BUT>", "<DOMAIN>");
				this.SetControlFromSettings(this.okButton, -1, arrStrSettings, "<OK_BUT>", "<DOMAIN>");
				this.SetControlFromSettings(this.notOkButton, -1, arrStrSettings, "<NOT_OK_BUT>", "<DOMAIN>");
				// Puts notOkButton directly to the right of okButton.
				this.notOkButton.Left = this.okButton.Right;
				this.goButton.Click += this.goButton_Click;
				// intSettings is the number of connected-control slots to search; only the first
				// ActBacklight slot is used, with the numbered <PLAUSIn> tag when the STATIONARY
				// flag is "NO" and the backlight tag otherwise.
				Int32 controlCount = Convert.ToInt32(intSettings);
				for (int connected = 0; connected < controlCount; connected++)
				{
					if (base.connectedControls.Container[connected] == ConnectedControl.ActBacklight)
					{
						if (boardFamily.GetFlags(dpName,"STATIONARY") == "NO")
						{
							this.SetControlFromSettings(this, 999, arrStrSettings, "<PLAUSI" + connected.ToString() + ">", "<");
							this.SetControlFromSettings(this.goButton, 999, arrStrSettings, "<PLAUSI" + connected.ToString() + ">", "<");
							this.SetControlFromSettings(this.okButton, 999, arrStrSettings, "<PLAUSI" + connected.ToString() + ">", "<");
							this.SetControlFromSettings(this.notOkButton, 999, arrStrSettings, "<PLAUSI" + connected.ToString() + ">", "<");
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
				// Example: button bottoms of 30, 40 and 40 give top 44; with h 100 the label is 52
				// high, and a panel too short for it gets height 0.
				this.resultLabel.SetBounds(4, top, w - 8, Math.Max(0, h - top - 4));
				this.panel.Controls.Add(this.resultLabel);
				// The label is added after the buttons, so the buttons are raised to stay above it
				// where they overlap.
				this.goButton.BringToFront();
				this.okButton.BringToFront();
				this.notOkButton.BringToFront();
			}
			catch (Exception ex)
			{
				// Any failure is reported and swallowed, leaving the panel with only what was
				// built up to that point.
				Trace.WriteLine("Panel Activator A - Construction failure");
				MessageBox.Show(ex.Message, "Panel Activator A - Construction failure");
			}
		}

		/// <summary>
		/// Reads a header-driven layout: the entry after the first empty string is a section
		/// marker, and the next five entries name the text, width, height, font and visibility
		/// properties. The scan stops at the marker's next occurrence and applies each
		/// "G_I&lt;name&gt;I_G" entry with the value after it. Width, height and font are scaled by
		/// the factor in arrI at the index that value gives, so value "2" with arrI[2] "1.5" turns
		/// width 80 into 120.
		/// </summary>
		private void SetControlFromSettings(Control control, Int32 idx, string[] arrI, string[] arrS)
		{
			string tagText = "";
			int first = 0;
			int last = arrS.Length - 1;
			int entry = 0;
			while (entry <= last)
			{
				if (arrS[entry] == tagText)
				{
					first = entry + 1;
					break;
				}
				entry++;
			}
			for (int i = first + 1; i <= last; i++)
			{
				if (arrS[i] == arrS[first])
				{
					break;
				}
				if (arrS[i].Length >= 3 && arrS[i].Substring(0, 3) == "G_I" && arrS[i].Substring(arrS[i].Length - 3, 3) == "I_G")
				{
					string property = arrS[i].Substring(3, arrS[i].Length - 6);
					if (property == arrS[first + 1])
					{
						control.Text = arrS[i + 1].Substring(1, arrS[i + 1].Length - 2);
					}
					else if (property == arrS[first + 2])
					{
						control.Size = new Size((int)Math.Round(control.Width * Convert.ToDouble(arrI[Convert.ToInt32(arrS[i + 1])])), control.Height);
					}
					else if (property == arrS[first + 3])
					{
						control.Size = new Size(control.Width, (int)Math.Round(control.Height * Convert.ToDouble(arrI[Convert.ToInt32(arrS[i + 1])])));
					}
					else if (property == arrS[first + 4])
					{
						control.Font = new Font(control.Font.FontFamily, (float)Math.Round((double)control.Font.Size * Convert.ToDouble(arrI[Convert.ToInt32(arrS[i + 1])])));
					}
					else if (property == arrS[first + 5])
					{
						// Shown when the value is true, or else when the STATIONARY flag reads as
						// a nonzero number.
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
			// Every pair with the tag is applied in order, so a later one overrides an earlier
			// one; "Start,10,,80" sets the text, Left 10 and Width 80 and keeps Top and Height,
			// and fields past the fifth are ignored.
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
			// The reader is set up once per run and shared by the PCAN probe and every rule read;
			// its first argument is the board's message baud rate times 100, rounded.
			BPEhReader tr = this.link.SetReadingParameters((int)Math.Round(100.0 * this.boardFamily.GetMsgBaudRate(this.checkBoardDP)), false, 500, true, 50, 800);
			string result = "";

			// A PCAN link that does not answer "OK" fails the whole run before any rule is read.
			if (this.pcanlink.WriteStrNOPOLL("?GS", tr, 500) != "OK")
				result = "( PCAN Link nicht vorhanden )";

			// With no rules configured, only the PCAN probe counts; otherwise rules are read in
			// order and the first failing one ends the loop, so the message names just that rule.
			if (result == "" && this.arrPlausi != null)
			{
				int last = this.arrPlausi.Length - 1;
				int constraint = 0;
				while (constraint <= last)
				{
					if (this.arrPlausi[constraint] != null)
					{
						string cmd = "rdbln " + ConnectedControl_Register.ResolveToText(ConnectedControl.PlausiInit) + " " + this.arrPlausi[constraint].GetParName();
						this.link.WriteStr(cmd, tr, 1, this.boardFamily.GetReadingSectionDP(this.checkBoardDP,""));
						// An empty reply means the board did not supply the parameter, which is
						// reported apart from a reply that fails the rule.
						if (tr.recsiz == 0)
						{
							result = "(wird nicht von Board versorgt: " + this.arrPlausi[constraint].Show() + ")";
							break;
						}
						if (!this.arrPlausi[constraint].Check(tr.recbuf))
						{
							result = "(" + this.arrPlausi[constraint].Show() + " nicht erfüllt; Board antwortet mit: " + tr.recbuf + ")";
							break;
						}
					}
					constraint++;
				}
			}
			return result;
		}

		private void goButton_Click(object sender, EventArgs e)
		{
			// Acts only while not monitoring; an Open failure is reported with interval -1 and
			// changes nothing else.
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
				// Refresh repaints the button before CheckAll blocks the UI thread for the board
				// reads.
				this.goButton.Refresh();
				try
				{
					string text = this.CheckAll();
					if (text == "")
					{
						// The reported interval is the refresh interval in ms, while the timer
						// fires at half of it: a 2-minute interval reports 120000 and ticks every
						// 60000 ms.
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
					// Only this exception message is handled here, with a dialog and an early
					// return that skips the button swap below, so all buttons stay disabled; every
					// other exception is rethrown.
					if (ex.Message.Contains("port within range or target is read-only"))
					{
						MessageBox.Show("WELRAVIA Split-Lock Error detected!");
						return;
					}
					throw;
				}
				// Pass or fail, the go button is hidden and OK/not-OK are offered, so the operator
				// must give a verdict; after a pass the timer keeps running meanwhile.
				this.EnableAllButtons(false);
				this.okButton.Visible = true;
				this.okButton.Enabled = true;
				this.notOkButton.Visible = true;
				this.notOkButton.Enabled = true;
				this.goButton.Enabled = false;
				this.goButton.Visible = false;
			}
		}

		/// <summary>
		/// Shared by both buttons; the sender decides checkOK, and stopping monitoring here ends
		/// any timer run started by the go button.
		/// </summary>
		private void endButton_Click(object sender, EventArgs e)
		{
			// the check can be run again
			this.StopCheckAlive();
			this.goButton.Enabled = true;
			this.goButton.Visible = true;
			this.goButton.BackColor = SystemColors.Control;
			this.okButton.BackColor = SystemColors.Control;
			this.notOkButton.BackColor = SystemColors.Control;
			if (ReferenceEquals(sender, this.okButton))
			{
				this.checkOK = true;
				return;
			}
			this.checkOK = false;
		}

		/// <summary>
		/// Runs on the UI thread at each tick; a passing check does nothing, so the timer keeps
		/// going, and a failure stops it and brings back the go button with the failure colours.
		/// </summary>
		private void TimerEventProcessor(object b, EventArgs c)
		{
			string text = this.CheckAll();
			if (text != "")
			{
				this.StopCheckAlive();
				// Overwrites the text that StopCheckAlive has just set.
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

		/// <summary>
		/// Lets outside code stop monitoring, the same way StopCheckAlive does.
		/// </summary>
		public void MonitorIsDisabled()
		{
			this.StopCheckAlive();
		}

		public Button goButton;

		public Button okButton;

		public Button notOkButton;

		public Label resultLabel;

		/// <summary>
		/// True after OK and after any failed check, false after not-OK.
		/// </summary>
		public bool checkOK;

		private BPEhLink link;

		private PCANLink pcanlink;

		private BoardFamilyContainer boardFamily;

		private PlausibilityConstraint[] arrPlausi;

		private System.Windows.Forms.Timer timer;

		private string recStr;

		/// <summary>
		/// Set only after a passing first check; StopCheckAlive and a failed resume clear it.
		/// </summary>
		private bool isMonitorEnabled;

		/// <summary>
		/// The board name passed to every board-family lookup, also used as the control's Name.
		/// </summary>
		private string checkBoardDP;

		private BPEhMonitorDataEventHandler pa;
	}
}
