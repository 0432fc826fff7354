using System;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace belberia {
	/// <summary>
	/// Class used to contain a single custom command (see documentation for reference)
	/// </summary>
	/// <remarks>
	/// Commands are instantiated directly as objects inside the document XML file.
	/// </remarks>
	public class CommandPanel : ActivePanel {


		// private boolean value telling whether the background mask has to be made
		private bool dbBackColor;

		// private string values containing basic panel attributes (name, memo, value, tooltip)
		public string name;
		private string commandText;
		private string memo;
		private string toolTipText;

		// other public properties
		public bool confirmRequired;

		//--- COMPONENTS ---
		public Button button;
		public Button buttonPreliminare;
		// the panel's buttons (button first); with showColumn they show side by side in the group
		public Button[] arrButton = new Button[0];
		public bool showColumn;
		public Label label;
		public TextBox textBox;

		private bool showMemo;
		public bool withAns;

		public string strForeColor, strBackColor;
		static int[] pad = {0, 0, 0, 0}; 
		static char[] separatori = {','};

		bool paddingIsDefined;

		int reactivationDelay;
		String dateTimeFormat;

		public CommandAction action;

		// the command (its button) as a monitor page lists it
		public CommandObject[] arrCmd { get { return new CommandObject[] { new CommandObject(name, button) }; } }
		// the board's answer to the command (with WithAnswer)
		public Label answer;
		// the button was clicked: the command is to be given (sender: this panel)
		public event CommandEventHandler CommandPressed;

		public CommandPanel(bool bck) {
			if (action == null) {
				// The field has no initializer, so a new action is always created and action is
				// never null after construction.
				action = new CommandAction();
			}
			this.dbBackColor = bck;

		}


		/// <summary>CommandPanel.IsConfimRequired</summary>
		/// <remarks>
		/// Returns a BOOLEAN stating if the specific command needs confirm before
		/// actually sending to the serial port.
		/// </remarks>
		/// <returns>Boolean STATING WHETHER THE CONFIRMATION REQUEST FIELD IS SET OR NOT.</returns>
		public bool IsConfimRequired() {
			return confirmRequired;
		} //isConfirmRequired


		// GETTERS

		public string GetName_() {
			return button.Name.ToString();
		}

		public string GetCommandText() {
			if (action.Post.states.Count > 0) { 
				// The evaluated result is returned without changing commandText, so each call
				// evaluates the loaded text.
				return ExpressionParsing.EvalExpr(commandText, action.Post.absFrameRow, action.Post.absFrameCol);  
			} 
			return commandText;
		}
		public void SetCommandText(string str) {
			commandText = str;
		}

		public string GetMemo() { 
			if (action.Post.states.Count > 0) { 
				// The memo is evaluated in the same way, from the loaded text on each call.
				return ExpressionParsing.EvalExprDataType(memo);
			}
			return memo; 
		}

		/// CommandPanel.GetSetValueStr
		/// <summary>
		/// Method for returning set value for the command.
		/// </summary>
		/// <returns>String THE PANEL SETVALUE.</returns>
		public string GetSetValueStr() { 

				return textBox.Text;
		}


		/// CommandPanel.GetToolTip
		/// <summary>
		/// Returns the raw tool tip text.
		/// </summary>
		/// <returns>String THE RAW TOOL TIP.</returns>
		public string GetToolTip() {
			return toolTipText;
		} //getToolTip


		public int GetReactivationDelay() {
			return reactivationDelay;
		}



		//--- LOAD ---


		/// <summary>CommandPanel.load</summary>
		/// <remarks>
		/// Assigns custom command values read from serial document attributes and opens
		/// cell in desired position to build command panel.
		/// </remarks>
		/// <param name="nm">String CPANEL NAME.</param>
		/// <param name="mm">String CPANEL MEMO.</param>
		/// <param name="bt">String BUTTON TEXT.</param>
		/// <param name="cmdTxt">String 'TO WRITE ON COM PORT' COMMAND.</param>
		/// <param name="rq">Boolean CONFIRM REQUEST FOR CPANEL.</param>
		/// <param name="show">Boolean WHETHER OR NOT THE PANEL HAVE TO SHOW ITS MEMO.</param>
		/// <param name="ttText">String CPANEL TOOL TIP.</param>
		/// <param name="row">Integer ROW WHERE TO PLACE THE CPANEL.</param>
		/// <param name="col">Integer COLUMN WHERE TO PLACE THE CPANEL.</param>
		/// <param name="wa">Boolean STATING IF INPUT VALUE IS ANSWER OF A PREVIOUS COMMAND, OPTIONAL.</param>
		/// <param name="w">Integer PANEL WIDTH VALUE, OPTIONAL.</param>
		/// <param name="h">Integer PANEL HEIGHT VALUE, OPTIONAL.</param>
		/// <param name="setV">Boolean ENABLED/DISABLED, OPTIONAL.</param>
		/// <param name="mw">Integer MEMO WIDTH VALUE, OPTIONAL.</param>
		/// <param name="fColor">String CPANEL FORE COLOR, OPTIONAL.</param>
		/// <param name="bColor">String CPANEL BACK COLOR, OPTIONAL.</param>
		/// <param name="ispwd">Boolean PASSWORD ACTIVATION, OPTIONAL.</param>
		/// <param name="og">Boolean ON GRID FLAG.</param>
		/// <param name="pX">Integer PX BUTTON POSITION.</param>
		/// <param name="pY">Integer PY BUTTON POSITION.</param>
		/// <param name="arrPad">Integer[] PADDING ARRAY.</param>
		/// <param name="fsize">Float FONT SIZE, OPTIONAL.</param>
		/// <param name="fstyle">FONT STYLE, OPTIONAL.</param>
		/// <param name="delay">Integer REACTIVATION DELAY.</param>
		/// <param name="dtFormat">String DATE TIME FORMAT.</param>
		/// <param name="strAction">String ACTION DESCRIPTION.</param>
		public void Load(
				string nm, string mm, string bt, string 
			cmdTxt, bool 
			rq, bool show, string 
			ttText, int 
			row, int 
			col, bool 
			wa, int 
			w, int 
			h, bool 
			setV, int 
			mw, string fColor, string 
			bColor, bool 
			ispwd, bool 
			og, int pX, int pY, int[] arrPad, float fsize, 
			FontStyle fstyle, int delay, string dtFormat, string strAction) {

			// Until Load runs, button is null and GetName_ throws.
			name = nm; memo = mm; commandText = cmdTxt; confirmRequired =
				rq; showMemo = show; toolTipText = ttText;

			reactivationDelay = delay; dateTimeFormat = dtFormat;

			// The action has to be loaded first, because the Pre and Post state counts checked
			// below come from it.
			action.Load(strAction);


			// memo is shown, a boxed panel is made, else a simple one is made
			Control gb;
			if (showMemo) { 
				// memo
				label = new Label();
				// The memo label is mw wide and 40 high, at the top of the group box.
				label.TextAlign =	 ContentAlignment.TopCenter;
				label.Size = new Size(mw, 40);
				label.Text = memo;
				gb = new GroupBox();

				string displayCommand;
				if (action.Post.states.Count > 0) { 
					// This evaluates into a local, so the stored commandText is left as loaded.
					displayCommand = ExpressionParsing.EvalExpr(commandText, action.Post.absFrameRow, action.Post.absFrameCol);  
				} else {
					displayCommand = commandText; 
				}

				gb.Name = displayCommand + " " + name;
				// For example, w = 200 and pX = 10 give a width of 190. With Fill docking, the
				// layout replaces this size once the control has a parent.
				gb.Size = new Size(w - pX, h - pY);
				gb.Location = new Point(5, 0);
				gb.Controls.Add(label);
				gb.Dock = DockStyle.Fill;
				gb.Font = new Font(Font, fstyle);
			}
			else { 
				gb = new Panel(); 
				gb.Size = new Size(w - pX, h - pY);
				if (!paddingIsDefined) {
					gb.Location = new Point(5, 5);
				} else {
					gb.Location = new Point(5, 0);
				} 
				gb.Dock = DockStyle.Fill;
				gb.Font = new Font(Font, fstyle);

			}

			// button
			if (action.Pre.states.Count>0) {
				// A separate action is loaded from the same string, and its Post states are set to
				// the Pre states of action. Execute then turns the caption into the one shown, and
				// action keeps its own states.
				CommandAction fakeAction = new CommandAction();
				fakeAction.Load(strAction);
				fakeAction.Post.states = action.Pre.states;
				bt=fakeAction.Execute(bt);
			}

			button = new Button();

			button.Text = bt;
			arrButton = new Button[] { button };
			
			
			button.Dock = DockStyle.None;
			button.Font = new Font(Font, fstyle);
			if (!paddingIsDefined) {
				button.Location = new Point(20, 25);
			} else {
				button.Location = new Point(10, 15);
			} 
			// The button is 40 narrower and 35 lower than the panel. For example, a 200 × 100
			// panel gives a 160 × 65 button.
			button.Size = new Size(w - 40, h - 35);

			// set colors
			this.strForeColor = fColor;
			this.strBackColor = bColor;
			color(fColor, bColor);

			bind(button, name);
			// A callback is registered under name when there are Post states.
			if (action.Post.states.Count > 0)
				ExpressionParsing.addCallback(name, this, "executeCallback");

			// A callback is also registered when there are Pre states. If both kinds exist, the
			// same registration is made twice.
			if (action.Pre.states.Count > 0) {
				CommandAction fakeAction = new CommandAction();
				fakeAction.Load(strAction);
				fakeAction.Post.states = action.Pre.states;
				ExpressionParsing.addCallback(name, this, "executeCallback");
			}
			



			// the value a SetValue command sends, under the button; the board's answer above it
			// when the command has one
			withAns = wa;
			if (setV) {
				textBox = new TextBox();
				textBox.Location = new Point(button.Left, button.Bottom + 2);
				textBox.Width = button.Width;
				gb.Controls.Add(textBox);
			}
			if (wa) {
				answer = new Label();
				answer.Location = new Point(button.Left, 2);
				answer.Size = new Size(button.Width, 20);
				answer.TextAlign = ContentAlignment.MiddleCenter;
				gb.Controls.Add(answer);
			}

			ActivePanel.Populate(this, row, col, w, h, ReflectionUtils.Append(arrPad, pad), false, og);

			//--- CREATE CONTROLS ---

			gb.Controls.Add(button);
			// The button goes inside gb, and gb then goes into this panel, so gb fills the panel.
			Controls.Add(gb);

		}

		/// <summary>CommandPanel.reduceToCapitalizedWithException</summary>
		/// <remarks>
		/// Method to reduce to capitalized but that allow format jumps
		/// to permit correct text displaying on command voice name.
		/// </remarks>
		/// <param name="str">String (TO REDUCE) THE STRING TO BE CAPITALIZED.</param>
		/// <returns>String THE REDUCED RESULT.</returns>
		/// <summary>
		/// Whether the command can be given (its button enabled).
		/// </summary>
		public bool IsActive {
			get { return button != null && button.Enabled; }
			set { if (button != null) button.Enabled = value; }
		}

		/// <summary>
		/// Gives the command as a click of its button would, with val (when not negative) as the
		/// value to set.
		/// </summary>
		public void ActionCommand(int val) {
			if (val >= 0 && textBox != null)
				textBox.Text = val.ToString();
			if (button != null)
				button.PerformClick();
		}

		/// <summary>
		/// Brings the button back up (enabled, not focused) after a command.
		/// </summary>
		public void BtnToUp(object sender) {
			if (button == null) return;
			button.Enabled = true;
			if (button.Focused && Parent != null) Parent.Focus();
		}

		/// <summary>
		/// A click asks for the command to be given (CommandPressed).
		/// </summary>
		private void Button_Click(object sender, EventArgs e) {
			if (CommandPressed != null)
				CommandPressed(this, e);
		}

		/// <summary>
		/// Shows the board's answer to the command (when it has one).
		/// </summary>
		public void ShowAnswer(string str) {
			if (answer != null)
				answer.Text = str;
		}

		private string ReduceToCapitalizedWithException(string str) {
			return str;
		}
		}
}
