/*
 * Shows a titled group box with one row per step string, either a numbered label plus memo label
 * pair or a StepPanel, and a close button below. FromAutodetect_DataReceived and
 * Generic_DataReceived each take a SmartPanelEventArgs, reset every row to its neutral look, then
 * color or set the state of rows 0 and 1, the group box and the button according to the tLab3Step
 * value it carries. Color, text and enable changes go through helpers that marshal to the UI
 * thread with Invoke, so the handlers may be called from other threads. Clicking the button raises
 * SmartSmileyCloseEvent.
 */
namespace belberia
{
	#region Using directives

	using System;
	using System.Timers;

	using System.Collections.Generic;


	using System.Drawing;
	using System.Drawing.Drawing2D;

	using System.Windows.Forms;

	using System.Management;



	#endregion

	/// <summary>
	/// After construction only one row layout exists: either arrStepPanel is set, or arrLabel and
	/// arrMemo are filled. With no step strings, both label arrays stay empty and arrStepPanel
	/// stays null.
	/// </summary>
	public class SmartPanel : Panel
	{
		// captions of the button under the steps: close when done, skip while running
		static string Closetext = Woerter.Button_Close;
		static string Skiptext = "Skip";

		public Color successColor;
		/// <summary>
		/// The Goldenrod initializer runs before the constructor, which then replaces it with Gold.
		/// </summary>
		public Color defaultColor = Color.Goldenrod;
		public Color runningColor;
		public Color failureColor;
		/// <summary>
		/// Applied to the group box text, and to the button text when there is more than one step,
		/// at the start of each update, before the step result recolors them.
		/// </summary>
		public Color idleColor = Color.Black;

		public GroupBox gBox;
		/// <summary>
		/// These start empty rather than null, so the handlers' foreach loops and Length checks
		/// also work under the StepPanel layout or with no steps.
		/// </summary>
		public Label[] arrLabel = new Label[0];
		public Label[] arrMemo = new Label[0];

		/// <summary>
		/// Null unless the constructor built StepPanels; when set it has at least one element,
		/// which is why the handlers index element 0 without a length check.
		/// </summary>
		public StepPanel[] arrStepPanel;

		/// <summary>
		/// Hold the delegates the helpers create when re-invoking themselves on the UI thread; each
		/// call replaces the previous one.
		/// </summary>
		ControlSetTextDelegate myControlSetTextCallback;
		ControlSetBooleanDelegate myControlSetEnableCallback;
		ControlSetColorDelegate myControlSetColorCallback;

		Button closeMeButton;

		/// <summary>
		/// Forwarded as-is to SmartSmileyCloseEvent handlers on each button click.
		/// </summary>
		public EventArgs closeSmartEventArgs;
		private EventHandler smartSmileyCloseHandler;
		public event EventHandler SmartSmileyCloseEvent
		{
			// The custom accessors combine and remove delegates under a lock on this panel, so
			// concurrent subscribes or unsubscribes do not overwrite each other.
			add
			{
				lock (this)
				{
					this.smartSmileyCloseHandler = (EventHandler)Delegate.Combine(this.smartSmileyCloseHandler, value);
				}
			}
			remove
			{
				lock (this)
				{
					this.smartSmileyCloseHandler = (EventHandler)Delegate.Remove(this.smartSmileyCloseHandler, value);
				}
			}
		}
		protected void raise_SmartSmileyCloseEvent(object value0, EventArgs value1)
		{
			// Copying to a local first means a handler removed on another thread between the null
			// check and the call cannot leave a null delegate to invoke.
			var eventHandler = this.smartSmileyCloseHandler;
			if (eventHandler != null)
			{
				eventHandler(value0, value1);
			}
		}
		
		/// <summary>
		/// Virtual so a derived panel can act on closing; this version only raises the event with
		/// this panel as sender.
		/// </summary>
		protected virtual void OnClose(EventArgs EA)
		{
			this.raise_SmartSmileyCloseEvent(this, EA);
		}
		
		private void hideButton_Click(object sender, EventArgs e)
		{
			this.OnClose(this.closeSmartEventArgs);
		}
		
		/// <summary>
		/// gbtext titles the group box, hideButtonEnable sets the button's visibility, arrStrMemo
		/// gives one row per string, showLabel picks the label-pair layout over StepPanels, and a
		/// non-null closeImg is drawn centered on the button. A null or empty arrStrMemo builds no
		/// rows.
		/// </summary>
		public SmartPanel(string gbtext,bool hideButtonEnable,string [] arrStrMemo,bool showLabel,Image closeImg)
		{
			this.BackColor = Color.Black;
			this.defaultColor = Color.Gold;
			this.failureColor = Color.Red;
			this.runningColor = Color.OrangeRed;
			this.successColor = Color.Lime;

			this.gBox = new GroupBox();
			this.gBox.BackColor = this.BackColor;
			this.gBox.Text = gbtext;
			this.gBox.Parent = this;
			this.gBox.Font = new System.Drawing.Font("Microsoft Sans Serif",16.16663F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(204)));
			this.gBox.Location = new Point(2,2);
			this.gBox.ForeColor = this.idleColor;
			this.gBox.BackColor = this.BackColor;
			this.gBox.Padding = new Padding(4,0,4,0);
			if ((arrStrMemo != null) && (arrStrMemo.Length > 0))
			{
				if (showLabel)
				{
					// Rows are 34 pixels apart starting at y = 44, so row 0 sits at 44 and row 2
					// at 112; the number labels show i+1, starting from 1.
					this.arrLabel = new Label[arrStrMemo.Length];
					for (int i = 0;i < arrStrMemo.Length;i++)
					{
						Label tmpLabel = new Label();
						tmpLabel.Text = (i+1).ToString();
						tmpLabel.TextAlign = ContentAlignment.MiddleCenter;
						tmpLabel.Dock = DockStyle.Left;
						tmpLabel.AutoSize = false;
						tmpLabel.Width = 20;
						tmpLabel.Location = new Point(7, 34*i + 10 + 34);
						tmpLabel.BackColor = this.BackColor;
						tmpLabel.ForeColor = this.defaultColor;
						tmpLabel.Parent = this.gBox;
						this.arrLabel[i] = tmpLabel;
					}
					this.arrMemo = new Label[arrStrMemo.Length];
					for (int i = 0;i < arrStrMemo.Length;i++)
					{
						Label tmpLabel = new Label();
						tmpLabel.Text = arrStrMemo[i];
						tmpLabel.TextAlign = ContentAlignment.MiddleLeft;
						tmpLabel.Dock = DockStyle.Left;
						tmpLabel.Size = new Size(250,20);
						tmpLabel.Location = new Point(30, 34*i + 10 + 34);
						tmpLabel.BackColor = this.BackColor;
						tmpLabel.ForeColor = this.defaultColor;
						tmpLabel.Parent = this.gBox;
						this.arrMemo[i] = tmpLabel;
					}
					// A 2-pixel bordered label at x = 7 from y = 34, as tall as all rows together
					// (three steps give 102 pixels), draws a vertical line beside them.
					Label pLine = new Label();
					pLine.Text = "";
					pLine.BorderStyle = BorderStyle.FixedSingle;
					pLine.AutoSize = false;
					pLine.Width = 2;
					pLine.Height = 34*arrStrMemo.Length;
					pLine.Location = new Point(7,34);
					pLine.BackColor = this.BackColor;
					pLine.ForeColor = this.defaultColor;
					pLine.Parent = this.gBox;
				}
				else
				{
					// Each StepPanel is 200 by 30 at the same 34-pixel pitch, with its inner label
					// filling it and reading "n: text", e.g. "1: " followed by the first string.
					this.arrStepPanel = new StepPanel[arrStrMemo.Length];
					for (int i = 0;i < arrStrMemo.Length;i++)
					{
						StepPanel tmpStepPanel = new StepPanel();
						tmpStepPanel.BackColor = this.BackColor;
						tmpStepPanel.BorderStyle = BorderStyle.FixedSingle;
						tmpStepPanel.AutoSize = false;
						tmpStepPanel.Size = new Size(200,30);
						tmpStepPanel.Location = new Point(7, 34*i + 10 + 34);
						tmpStepPanel.Parent = this.gBox;

						tmpStepPanel.label.BackColor = this.BackColor;
						tmpStepPanel.label.ForeColor = this.defaultColor;
						tmpStepPanel.label.TextAlign = ContentAlignment.MiddleCenter;
						tmpStepPanel.label.Text = (i+1).ToString() + ": " + arrStrMemo[i];
						tmpStepPanel.label.Dock = DockStyle.Fill;

						this.arrStepPanel[i] = tmpStepPanel;
					}

					Label pLine = new Label();
					pLine.Text = "";
					pLine.BorderStyle = BorderStyle.FixedSingle;
					pLine.AutoSize = false;
					pLine.Width = 2;
					pLine.Height = 34*arrStrMemo.Length;
					pLine.Location = new Point(7,34);
					pLine.BackColor = this.BackColor;
					pLine.ForeColor = this.defaultColor;
					pLine.Parent = this.gBox;
				}
			}
			this.closeMeButton = new System.Windows.Forms.Button();
			this.closeMeButton.Visible = hideButtonEnable;
			this.closeMeButton.BackColor = this.BackColor;
			
			this.closeMeButton.Text = Closetext;
			// The y offset uses the panel's and button's heights as they are at this point, before
			// the 75 by 25 size is set, and is not updated on later resizes.
			this.closeMeButton.Location = new System.Drawing.Point(400, this.Height - this.closeMeButton.Height);
			this.closeMeButton.Name = "cmdOK";
			this.closeMeButton.Size = new System.Drawing.Size(75, 25);
			this.closeMeButton.TabIndex = 0;
			this.closeMeButton.Parent = this;
			this.closeMeButton.Click += new EventHandler(this.hideButton_Click);
			if (closeImg != null)
			{
				this.closeMeButton.Image = closeImg;
				this.closeMeButton.ImageAlign = ContentAlignment.MiddleCenter;
			}
		}
		
		/// <summary>
		/// Falls back to arrLabel when there are no StepPanels; with no rows it is 0. arrLabel and
		/// arrMemo always have the same length.
		/// </summary>
		public int GetStepNum()
		{
			if( this.arrStepPanel != null )
			{
				return this.arrStepPanel.Length;
			}
			else
			{
				return this.arrLabel.Length;
			}
		}
		
		/// <summary>
		/// Resets all rows, then applies the step carried by spea. Example with three label rows
		/// and step first: row 1 gets the failure color, the group box and button turn to the
		/// failure color, the button is enabled and reads Skip, and row 2 stays at the default
		/// color.
		/// </summary>
		public void FromAutodetect_DataReceived(object sender, SmartPanelEventArgs spea)
		{
			int curStep = this.GetStepNum();

			if (this.arrStepPanel != null)
			{
				foreach (StepPanel item in this.arrStepPanel)
				{
					item.state = tLab3Step.Unknown;
				}
			}
			else
			{
				foreach(Label item in this.arrLabel)
				{
					ControlSetColor(item, this.defaultColor);
				}
				foreach(Label item in this.arrMemo)
				{
					ControlSetColor(item, this.defaultColor);
				}
			}
			// With one step or none, the button keeps whatever color it had before.
			if (this.GetStepNum() > 1)
			{
				ControlSetColor(this.closeMeButton,this.idleColor);
			}
			ControlSetColor(this.gBox,this.idleColor);
			// The cast takes the raw value from GetGenericStep; a value matching none of the three
			// cases, Unknown included, leaves everything in the reset look.
			switch ((tLab3Step)spea.GetGenericStep())
			{
				case tLab3Step.first:
				{
					// Step first marks row index 1, the second row; with a single row no row is
					// marked.
					if(this.arrStepPanel != null)
					{
						if (this.arrStepPanel.Length > 1)
						{
							this.arrStepPanel[1].state = tLab3Step.first;
						}
					}
					else
					{
						if (this.arrLabel.Length > 1)
						{
							ControlSetColor(this.arrLabel[1], this.failureColor);
							ControlSetColor(this.arrMemo[1], this.failureColor);
						}
					}
					
					// With exactly two steps the button is disabled, with three or more it is
					// enabled. In the StepPanel layout the caption is left unchanged on this path.
					if (curStep > 1)
					{
						ControlSetColor(this.gBox, this.failureColor);
						ControlSetColor(this.closeMeButton,this.failureColor);
						if(curStep > 2)
						{
							ControlSetEnable(this.closeMeButton, true);
						}
						else
						{
							ControlSetEnable(this.closeMeButton, false);
						}
						
						if (this.arrStepPanel != null)
						{
							for (int c = 2; c < curStep; c++)
							{
								this.arrStepPanel[c].state = tLab3Step.Unknown;
							}
						}
						else
						{
							if (curStep > 2)
							{
								this.ControlSetText(this.closeMeButton, Skiptext);
								for (int c = 2; c < curStep; c++)
								{
									ControlSetColor(this.arrLabel[c], this.defaultColor);
									ControlSetColor(this.arrMemo[c], this.defaultColor);
								}
							}
							else
							{
								this.ControlSetText(this.closeMeButton, Closetext);
							}
						}
						return;
					}
					else
					{
						// With one step or none only the caption returns to Close; the enabled
						// state is kept from before.
						this.ControlSetText(this.closeMeButton, Closetext);
					}
					break;
				}
				// Step second marks row 0 with the failure color. With more than one step the
				// button is always enabled, reading Skip for three or more steps and Close for
				// exactly two.
				case tLab3Step.second:
				{
					if(this.arrStepPanel != null)
					{
						this.arrStepPanel[0].state = tLab3Step.second;
					}
					else
					{
						if (this.arrLabel.Length > 0)
						{
							ControlSetColor(this.arrLabel[0], this.failureColor);
							ControlSetColor(this.arrMemo[0], this.failureColor);
						}
					}
					
					if (curStep > 1)
					{
						ControlSetColor(this.gBox, this.failureColor);
						
						ControlSetColor(this.closeMeButton,this.failureColor);
						
						ControlSetEnable(this.closeMeButton, true);
						
						if(curStep > 2)
						{
							this.ControlSetText(this.closeMeButton, Skiptext);
						}
						else
						{
							this.ControlSetText(this.closeMeButton, Closetext);
						}
						
						
						if (this.arrStepPanel != null)
						{
							for (int c = 2; c < curStep; c++)
							{
								this.arrStepPanel[c].state = tLab3Step.Unknown;
							}
						}
						else
						{
							for (int c = 2; c < curStep; c++)
							{
								ControlSetColor(this.arrLabel[c], this.defaultColor);
								ControlSetColor(this.arrMemo[c], this.defaultColor);
							}
						}
					}
					
					break;
				}
				// Step done gives rows 0 and 1, the group box and the button the success color and
				// sets the caption to Skip whatever the step count.
				case tLab3Step.done:
				{
					if(this.arrStepPanel != null)
					{
						this.arrStepPanel[0].state = tLab3Step.done;
						if (this.arrStepPanel.Length > 1)
						{
							this.arrStepPanel[1].state = tLab3Step.done;
						}
					}
					else
					{
						if (this.arrLabel.Length > 0)
						{
							ControlSetColor(this.arrLabel[0], this.successColor);
							ControlSetColor(this.arrMemo[0], this.successColor);
						}
						if (this.arrLabel.Length > 1)
						{
							ControlSetColor(this.arrLabel[1], this.successColor);
							ControlSetColor(this.arrMemo[1], this.successColor);
						}
					}
					if(curStep > 1)
					{
						ControlSetColor(this.gBox, this.successColor);
						this.ControlSetText(this.closeMeButton, Skiptext);
						ControlSetColor(this.closeMeButton,this.successColor);
						if(this.arrStepPanel != null)
						{
							for (int c = 2; c < curStep; c++)
							{
								this.arrStepPanel[c].state = tLab3Step.Unknown;
							}
						}
						else
						{
							for (int c = 2; c < curStep; c++)
							{
								ControlSetColor(this.arrLabel[c], this.defaultColor);
								ControlSetColor(this.arrMemo[c], this.defaultColor);
							}
						}
					}
					else
					{
						ControlSetColor(this.gBox, this.successColor);
						this.ControlSetText(this.closeMeButton, Skiptext);
						ControlSetColor(this.closeMeButton,this.successColor);
					}
					// Runs for every step count, so after done the button cannot be clicked until
					// a later update enables it.
					ControlSetEnable(this.closeMeButton, false);
					break;
				}
			}

		}
		
		/// <summary>
		/// Maps each step the same way as FromAutodetect_DataReceived; here the group box and
		/// button colors are reset before the rows rather than after.
		/// </summary>
		public void Generic_DataReceived(object sender, SmartPanelEventArgs spea)
		{
			tLab3Step state = (tLab3Step)spea.GetGenericStep();
			int curStep = this.GetStepNum();

			if (this.GetStepNum() > 1)
			{
				ControlSetColor(this.closeMeButton,this.idleColor);
			}
			ControlSetColor(this.gBox,this.idleColor);

			if (this.arrStepPanel != null)
			{
				foreach (StepPanel item in this.arrStepPanel)
				{
					item.state = tLab3Step.Unknown;
				}
			}
			else
			{
				foreach (Label item in arrLabel)
				{
					ControlSetColor(item, this.defaultColor);
				}
				foreach (Label item in arrMemo)
				{
					ControlSetColor(item, this.defaultColor);
				}
			}
				
			switch (state)
			{
				case tLab3Step.first:
				{
					if (this.arrStepPanel != null)
					{
						if (this.arrStepPanel.Length > 1)
						{
							this.arrStepPanel[1].state = tLab3Step.first;
						}
					}
					else
					{
						if (this.arrLabel.Length > 1)
						{
							ControlSetColor(this.arrLabel[1], this.failureColor);
							ControlSetColor(this.arrMemo[1], this.failureColor);
						}
					}

					if (curStep > 1)
					{
						ControlSetColor(this.gBox, this.failureColor);
						ControlSetColor(this.closeMeButton,this.failureColor);
						if ( curStep > 2 )
						{
							ControlSetEnable(this.closeMeButton, true);
						}
						else
						{
							ControlSetEnable(this.closeMeButton, false);
						}

						if (this.arrStepPanel != null)
						{
							for (int c = 2; c < curStep; c++)
							{
								this.arrStepPanel[c].state = tLab3Step.Unknown;
							}
						}
						else
						{
							if (curStep > 2)
							{
								this.ControlSetText(this.closeMeButton, Skiptext);
								for (int c = 2; c < curStep; c++)
								{
									ControlSetColor(this.arrLabel[c], this.defaultColor);
									ControlSetColor(this.arrMemo[c], this.defaultColor);
								}
							}
							else
							{
								this.ControlSetText(this.closeMeButton, Closetext);
							}
						}
						return;
					}
					else
					{
						this.ControlSetText(this.closeMeButton, Closetext);
					}
					break;
				}
				case tLab3Step.second:
				{
					if (this.arrStepPanel != null)
					{
						this.arrStepPanel[0].state = tLab3Step.second;
					}
					else
					{
						if (this.arrLabel.Length > 0)
						{
							ControlSetColor(this.arrLabel[0], this.failureColor);
							ControlSetColor(this.arrMemo[0], this.failureColor);
						}
					}

					if (curStep > 1)
					{
						ControlSetColor(this.gBox, this.failureColor);

						ControlSetColor(this.closeMeButton,this.failureColor);

						ControlSetEnable(this.closeMeButton, true);

						if(curStep > 2)
						{
							this.ControlSetText(this.closeMeButton, Skiptext);
						}
						else
						{
							this.ControlSetText(this.closeMeButton, Closetext);
						}
						
						if (this.arrStepPanel != null)
						{
							for (int c = 2; c < curStep; c++)
							{
								this.arrStepPanel[c].state = tLab3Step.Unknown;
							}
						}
						else
						{
							for (int c = 2; c < curStep; c++)
							{
								ControlSetColor(this.arrLabel[c], this.defaultColor);
								ControlSetColor(this.arrMemo[c], this.defaultColor);
							}
						}
					}
					break;
				}
				case tLab3Step.done:
				{
					if (this.arrStepPanel != null)
					{
						this.arrStepPanel[0].state = tLab3Step.done;
						if (this.arrStepPanel.Length > 1)
						{
							this.arrStepPanel[1].state = tLab3Step.done;
						}
					}
					else
					{
						if (this.arrLabel.Length > 0)
						{
							ControlSetColor(this.arrLabel[0], this.successColor);
							ControlSetColor(this.arrMemo[0], this.successColor);
						}
						if (this.arrLabel.Length > 1)
						{
							ControlSetColor(this.arrLabel[1], this.successColor);
							ControlSetColor(this.arrMemo[1], this.successColor);
						}
					}

					if (curStep > 1)
					{
						ControlSetColor(this.gBox, this.successColor);
						this.ControlSetText(this.closeMeButton, Skiptext);
						ControlSetColor(this.closeMeButton,this.successColor);
						if (this.arrStepPanel != null)
						{
							for (int c = 2; c < curStep; c++)
							{
								this.arrStepPanel[c].state = tLab3Step.Unknown;
							}
						}
						else
						{
							for (int c = 2; c < curStep; c++)
							{
								ControlSetColor(this.arrLabel[c], this.defaultColor);
								ControlSetColor(this.arrMemo[c], this.defaultColor);
							}
						}
					}
					else
					{
						ControlSetColor(this.gBox, this.successColor);
						this.ControlSetText(this.closeMeButton, Skiptext);
						ControlSetColor(this.closeMeButton,this.successColor);
					}
					ControlSetEnable(this.closeMeButton, false);
					break;
				}
			}
		}

		/// <summary>
		/// Replaces the title, button caption and step texts. Only as many rows as both arrStr and
		/// the row array hold are updated, so extra strings are ignored and extra rows keep their
		/// text. The number labels of the label layout are not touched, and a later update handler
		/// overwrites the button caption with Close or Skip. A null arrStr throws.
		/// </summary>
		public void Localize(string gbtext,string [] arrStr,string hbtext)
		{
			this.closeMeButton.Text = hbtext;
			this.gBox.Text = gbtext;
			if (this.arrStepPanel != null)
			{
				for (int i = 0; i < arrStr.Length && i < this.arrStepPanel.Length; i++)
				{
					this.arrStepPanel[i].label.Text = (i+1).ToString() + ": " + arrStr[i];
				}
			}
			else
			{
				for (int i = 0; i < arrStr.Length && i < this.arrMemo.Length; i++)
				{
					this.arrMemo[i].Text = arrStr[i];
				}
			}
		}

		/// <summary>
		/// Off the UI thread it re-invokes itself through the panel's Invoke, which blocks until
		/// the UI thread has set the color; on the UI thread it sets ForeColor directly.
		/// </summary>
		private void ControlSetColor(Control control, Color color)
		{
			if (control.InvokeRequired)
			{
				this.myControlSetColorCallback = new ControlSetColorDelegate(ControlSetColor);
				this.Invoke(this.myControlSetColorCallback, new object[] { control, color });
			}
			else
				control.ForeColor = color;
		}
		
		/// <summary>
		/// Uses the same marshaling pattern as ControlSetColor, here for Enabled.
		/// </summary>
		private void ControlSetEnable(Control control, bool en)
		{
			if (control.InvokeRequired)
			{
				this.myControlSetEnableCallback = new ControlSetBooleanDelegate(ControlSetEnable);
				this.Invoke(this.myControlSetEnableCallback, new object[] { control, en });
			}
			else
				control.Enabled = en;
		}
		
		/// <summary>
		/// Uses the same marshaling pattern as ControlSetColor, here for Text.
		/// </summary>
		private void ControlSetText(Control control, string str)
		{
			if (control.InvokeRequired)
			{
				this.myControlSetTextCallback = new ControlSetTextDelegate(ControlSetText);
				this.Invoke(this.myControlSetTextCallback, new object[] { control, str });
			}
			else
				control.Text = str;
		}
		
	}
}
