using System;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace belberia {
	/// <summary>
	/// Class used to generate EventPanel object.
	/// Il costruttore costruisce l'oggetto Panel con tutti i dati ricevuti come parametri.
	/// Gestisce gli eventi sul click del button che lo compone, generando l'evento PanelEventFired;
	/// l'evento sarà propagato all'oggetto che ha istanziato l'ActivePanel.
	/// </summary>

	public class EventPanel : ActivePanel {
		 

		// private boolean value telling whether the background mask has to be made
		private bool dbBackColor;

		// private string value containing the name of the panel at display or if
		// no name displayed of the value/operation done
		private String toolTipText;
		// protected objects (visible panel and voices)

		//--- COMPONENTS ---
		public Button button;
		//--- ---

		// public strings containing the voice background and fore colors used
		// to delegate to colorize them
		public String strForeColor, strBackColor;
		static int[] pad = {0, 0, 0, 0}; 
		// to split strings with separator

		static char[] separatori = {','};	

		// local event args and event handler for panel event management
		private EventArgs peEA;
		private EventHandler pj;

		// the description and parameter panel an event entry of a section stands for
		public ParameterPanel parPanel;
		public DescriptionPanel desPanel;

		// height of an event row on a monitor page; its command (the button) and check boxes
		public static int vDivHeight = 40;
		public CommandObject[] arrCmd { get { return new CommandObject[] { new CommandObject(ns, button) }; } }
		public CommandObject[] arrChk = new CommandObject[0];

		// what runs on a click before the event is raised (see AddExecuteEvent)
		private System.Collections.Generic.List<Func<object, bool>> executeEvents = new System.Collections.Generic.List<Func<object, bool>>();

		/// <summary>
		/// An empty event entry, to be linked to its panels.
		/// </summary>
		public EventPanel() {
		}

		/// <summary>
		/// Runs f on every click of the button, before PanelEventFired.
		/// </summary>
		public void AddExecuteEvent(Func<object, bool> f) {
			executeEvents.Add(f);
		}

		/// <summary>
		/// EventPanel.EventPanel
		/// </summary>
		/// <param name="bck"></param>
		/// <param name="buttonText"></param>
		/// <param name="align"></param>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <param name="w"></param>
		/// <param name="h"></param>
		/// <param name="eventId"></param>
		/// <param name="ttText"></param>
		/// <param name="fsize"></param>
		/// <param name="fstyle_"></param>
		/// <param name="fColor"></param>
		/// <param name="bColor"></param>
		/// <param name="pbs"></param>
		/// <param name="og"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="arrPad"></param>
		/// <param name="image"></param>

		public EventPanel(
				bool bck, string buttonText, ContentAlignment align,
				int row, int col, int w, int h, 
				  string eventId, string ttText, float fsize, FontStyle fstyle_,
				string fColor, string bColor, string pbs, bool og,
				int x, int y, int[] arrPad, Image image) {

			this.dbBackColor = bck;

			//--- GUI OBJECTS CONSTRUCTION ---
			Button b = button = new Button();

			// fill child voices (objects constructions)
			b.Text = buttonText;
			b.TextAlign = align;
			b.Image = image;
			// set consequential text align
			b.ImageAlign = ReflectionUtils.ConvertToImageAlign(align);


			// The image sits above the caption, and its alignment follows the text alignment set
			// just above.
			b.TextImageRelation = TextImageRelation.ImageAboveText;

			b.Size = new Size(w, h);
			b.Location = new Point(x, y);
			b.Dock = DockStyle.None;
			// This keeps the family of the panel's current font and applies the requested size
			// and style.
			b.Font = new Font(Font.FontFamily, fsize, fstyle_);

			//--- GUI OBJECTS CONSTRUCTION ---

			// fill panel data
			toolTipText = ttText;
			// set colors
			this.strForeColor = fColor;
			this.strBackColor = bColor;
			color(fColor, bColor);

			bind(b, eventId);

			// Placement in the grid uses the row and column given here, with arrPad combined with
			// the all-zero default pad.
			ActivePanel.Populate(this, row, col, w, h, ReflectionUtils.Append(arrPad, pad), false, og);

			//--- CREATE BUTTON CONTROLS ---
			Controls.Add(b);
		}


		/// <summary>EventPanel.PanelEventFired</summary>
		/// <remarks>
		/// Raised when the panel button is clicked.
		/// </remarks>
		public event EventHandler PanelEventFired;


		/// <summary>EventPanel.raise_PanelEventFired</summary>
		///<param name="value0">Event Fire Sender.</param>
		/// <param name="value1">Event Arguments.</param> 
		/// <remarks>
		/// Event call method.
		/// </remarks> 
		protected void raise_PanelEventFired(object value0, EventArgs value1) {
			// Subscribers always receive this panel as sender and the peEA field as arguments;
			// value0 and value1 are not passed on.
			OnPanelEventFired(peEA);
		}


		/// <summary>EventPanel.OnPanelEventFired</summary>
		/// <remarks>
		/// This method is called when the panel event fires.
		/// </remarks> 
		protected virtual void OnPanelEventFired(EventArgs ea) {
			// The handler list is copied to a local first, so a subscriber removed between the
			// null check and the call cannot cause a NullReferenceException.
			EventHandler pEF = PanelEventFired;
			if (pEF != null) {
				pEF(this, ea);
			}
		} //publish


		// other methods

		//--- GETTERS -----
		public string GetName_() {
			return button.Name.ToString();
		}
		public string GetMemo() {
			// Event panels carry no memo, so this is always empty.
			return "";
		}
		public string GetToolTip() {
			return toolTipText;
		}
		public string GetPanelId() {
			return ns;
		}

		//--- GETTERS -----

		private void Button_Click(object sender, EventArgs e) {
			// peEA is set before raising because raise_PanelEventFired forwards that field, not
			// its own argument.
			foreach (Func<object, bool> f in executeEvents) f(this);
			peEA = new EventArgs(); raise_PanelEventFired(this, peEA);
		}
	}
}
