/*
 * A panel wrapping one label whose text can be set from any thread through SetText.
 * Double-clicking the label flashes it in the system caption colors for half a second and writes
 * its text to the console. It also carries a public tLab3Step state field that SmartPanel assigns.
 */
namespace belberia
{
	#region Using directives

	using System;
	using System.Threading;
	using System.Timers;


	using System.Runtime.InteropServices;

	using System.Drawing;
	using System.Drawing.Drawing2D;

	using System.Windows.Forms;

	using System.Management;



	#endregion

	public class StepPanel : Panel
	{
		public Label label;

		public tLab3Step state;

		ControlSetTextDelegate myControlSetTextCallback;
		System.Windows.Forms.Timer timer;

		Color tmpBackColor;
		Color tmpForeColor;

		public StepPanel()
		{
			this.label = new Label();
			this.label.Parent = this;

			this.label.DoubleClick += new EventHandler(StepPanel_DoubleClick);
		}

		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			this.timer.Stop();
			this.timer.Dispose();

			this.label.BackColor = this.tmpBackColor;
			this.label.ForeColor = this.tmpForeColor;
		}
		
		public void SetText(string str)
		{
			ControlSetText(this.label, str);
		}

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

		void StepPanel_DoubleClick(object sender, EventArgs e)
		{
			// Saved so the timer tick can put the label's colors back.
			this.tmpBackColor = this.label.BackColor;
			this.tmpForeColor = this.label.ForeColor;

			this.label.BackColor = SystemColors.ActiveCaptionText;
			this.label.ForeColor = SystemColors.ActiveCaption;

			// A Forms timer ticks on the UI thread, so its handler may change the label directly;
			// it stops and disposes the timer on the first tick, so the flash happens only once.
			this.timer = new System.Windows.Forms.Timer();
			this.timer.Tick += new EventHandler(TimerEventProcessor);
			this.timer.Interval = 500;
			this.timer.Start();

			Console.Out.WriteLine(this.label.Text);
		}
	}
}
