/*
 * Builds one monitor tab page that holds description, monitor, command, event, active and
 * plausibility panels, and keeps their live values and enabled state up to date. One constructor
 * takes description and monitor panels and seeds the sample-count controls of the first monitor
 * panel; the other takes active panels. SetLayout then splits the available height among whichever
 * panel arrays are set and rebuilds the page's controls in a fixed order. ShowValori parses a
 * comma-separated reading and drives the dials and bar graphs, remembering each dial's last angle
 * between calls. CommandsEnable switches buttons and check boxes, marshaling to the UI thread when
 * needed, and TimerEventProcessor tracks each plausibility group's alive counter.
 */
using System;
using System.Windows.Forms;
using System.Xml; // Needed for XML Support
using System.Xml.Serialization; // Needed for Serializazione xml
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace belberia
{
    public partial class MonitorSectionObject : TabPage
    {
        /// <summary>
        /// Command names given to the constructor.
        /// </summary>
        public string[] arrCmd;
        public int[] arrCmdLines;
        /// <summary>
        /// Limits, step and value for the sample-count numeric controls. Both constructors start
        /// them at 1..100, step 1, value 1. SetMinMaxStepVal overwrites the first three, and
        /// SetSampleRate overwrites the value.
        /// </summary>
        public int repeatUpDownMin, repeatUpDownMax, repeatUpDownStep, repeatUpDownVal;        
        public LayoutObject layoutObj;
        public DescriptionPanel[] arrDesPanel;
        public MonitorPanel[] arrMonPanel;
        public CommandPanel[] arrCmdPanel;
        public EventPanel[] arrEvtPanel;
        public PlausibilityPanel[] arrPlausiPanel;
        /// <summary>
        /// Widest amplitude label measured by SetLayout. It only grows across calls and sets the
        /// width of the sine controls and of every panel built afterward.
        /// </summary>
        private Int32 panelMaxWidth;        
        public string sectionId;
        public bool hidden;
        protected bool group;
        public ActivePanel[] arrActivePanel;
        /// <summary>
        /// Last three integer fields sent to the bar meters, so ShowValori redraws those meters
        /// only when one of them changes.
        /// </summary>
        private int db1, db2, db3;
        public bool crossDisabled;
        public int[] arrDemultiplexedItems;
        public Demultiplexer[] arrDemultiplex;
        public Multiplexer multiplex;

        /// <summary>
        /// Handler invoked by OnNumUpDownChanged when it is set.
        /// </summary>
        public NumUpDownInitEventHandler NumUpDownData;
        private NumUpDownInitEventArgs numUpDownDataArgs;
        private ControlSetBooleanDelegate myControlSetEnableCallback;

        /// <summary>
        /// Comma separator shared by every split of readings and of amplitude settings.
        /// </summary>
        private static char[] virgola = new char[] { ',' };

        #region PLAUSIBILITY PANEL
        /// <summary>
        /// Timer for the plausibility alive check. StopPlausibilityCheckAlive only acts when it is
        /// set.
        /// </summary>
        System.Windows.Forms.Timer timer;
        #endregion

        /// <summary>
        /// Constructor for an active-panel section. The description, monitor, command, event and
        /// plausibility arrays stay null, so SetLayout, ShowValori and CommandsEnable skip them.
        /// </summary>
        public MonitorSectionObject(String name, String[] arr, String mmsv, LayoutObject layObj,
            ActivePanel[] arrP, int[] arrCL, Demultiplexer[] arrDM, string sId, Boolean customerHide, Multiplexer mu)
        {
            this.Text = name; this.arrCmd = arr;
            this.repeatUpDownMin = 1; this.repeatUpDownMax = 100;
            this.repeatUpDownStep = 1; this.repeatUpDownVal = 1;
            this.arrActivePanel = arrP;
            this.arrCmdLines = arrCL;
            this.arrDemultiplex = arrDM;
            this.multiplex = mu;
            this.sectionId = sId;
            this.hidden = customerHide;


            this.arrDesPanel = null; this.arrMonPanel = null; this.arrCmdPanel = null; this.arrEvtPanel = null; this.arrPlausiPanel = null;
            this.layoutObj = layObj;
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Dock = System.Windows.Forms.DockStyle.Fill;            
        }

       

        /// <summary>
        /// Constructor for a description-and-monitor section. It needs at least one monitor panel,
        /// because it copies the sample-count limits and value into every NSample control of
        /// arrMon[0]: both sides of div1 and div3 and each entry of div2.
        /// </summary>
        public MonitorSectionObject(String name, String[] arr, String mmsv, LayoutObject layObj,
            DescriptionPanel[] arrDes, MonitorPanel[] arrMon, int[] arrCL, Demultiplexer[] arrDM, string sId, Boolean customerHide, Multiplexer mu)
        {
            this.Text = name; this.arrCmd = arr;
            this.repeatUpDownMin = 1; this.repeatUpDownMax = 100;
            this.repeatUpDownStep = 1; this.repeatUpDownVal = 1;
            this.arrDesPanel = arrDes;
            this.arrMonPanel = arrMon; 
            this.arrCmdLines = arrCL;
            this.arrDemultiplex = arrDM;
            this.multiplex = mu;
            this.sectionId = sId;
            this.hidden = customerHide;


            this.arrCmdPanel = null; this.arrEvtPanel = null; this.arrActivePanel = null; this.arrPlausiPanel = null;
            this.layoutObj = layObj;
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            this.arrMonPanel[0].div1.LeftSineWe.tbNSample.Minimum = this.repeatUpDownMin;
            this.arrMonPanel[0].div1.LeftSineWe.tbNSample.Maximum = this.repeatUpDownMax;
            this.arrMonPanel[0].div1.LeftSineWe.tbNSample.Increment = this.repeatUpDownStep;
            this.arrMonPanel[0].div1.LeftSineWe.tbNSample.Value = this.repeatUpDownVal;

            this.arrMonPanel[0].div1.RightSineWe.tbNSample.Minimum = this.repeatUpDownMin;
            this.arrMonPanel[0].div1.RightSineWe.tbNSample.Maximum = this.repeatUpDownMax;
            this.arrMonPanel[0].div1.RightSineWe.tbNSample.Increment = this.repeatUpDownStep;
            this.arrMonPanel[0].div1.RightSineWe.tbNSample.Value = this.repeatUpDownVal;

            for (int i = 0; i < this.arrMonPanel[0].div2.arrUpDown.Length; i++)
            {
                this.arrMonPanel[0].div2.arrUpDown[i].tbNSample.Minimum = this.repeatUpDownMin;
                this.arrMonPanel[0].div2.arrUpDown[i].tbNSample.Maximum = this.repeatUpDownMax;
                this.arrMonPanel[0].div2.arrUpDown[i].tbNSample.Increment = this.repeatUpDownStep;
                this.arrMonPanel[0].div2.arrUpDown[i].tbNSample.Value = this.repeatUpDownVal;
            }

            this.arrMonPanel[0].div3.LeftSineWe.tbNSample.Minimum = this.repeatUpDownMin;
            this.arrMonPanel[0].div3.LeftSineWe.tbNSample.Maximum = this.repeatUpDownMax;
            this.arrMonPanel[0].div3.LeftSineWe.tbNSample.Increment = this.repeatUpDownStep;
            this.arrMonPanel[0].div3.LeftSineWe.tbNSample.Value = this.repeatUpDownVal;

            this.arrMonPanel[0].div3.RightSineWe.tbNSample.Minimum = this.repeatUpDownMin;
            this.arrMonPanel[0].div3.RightSineWe.tbNSample.Maximum = this.repeatUpDownMax;
            this.arrMonPanel[0].div3.RightSineWe.tbNSample.Increment = this.repeatUpDownStep;
            this.arrMonPanel[0].div3.RightSineWe.tbNSample.Value = this.repeatUpDownVal;
        }

       
        /// <summary>
        /// Leaves every field at its default, so all panel arrays are null.
        /// </summary>
        public MonitorSectionObject(){}


        #region PLAUSIBILITY PANEL
        /// <summary>
        /// Only shortens the timer interval to 1 ms; the timer itself is not stopped here.
        /// </summary>
        public void StopPlausibilityCheckAlive()
        {
            if (this.timer != null)
                this.timer.Interval = 1;
        }

        /// <summary>
        /// Walks every group of the first plausibility panel, so arrPlausiPanel must hold at least
        /// one panel. A received alive value one lower than the stored one counts counterAlive
        /// down. Any other value is stored and resets the counter to counterAliveMax.
        /// </summary>
        private void TimerEventProcessor(Object obj, EventArgs ea)
        {
            foreach (PlausibilityGroup group in this.arrPlausiPanel[0].arrPlausiGroup)
            {
                // Example: with lastAliver 8, an rxAlive of "7" takes the countdown branch, while
                // "8" stores 8 and resets the counter.
                if ((double)group.lastAliver == group.rxAlive.Text.ToDouble() + 1.0)
                {
                    // Once the countdown reaches zero, indicator index 2 is shown and stays for as
                    // long as the received value keeps the same relation. Before that, index 1 is
                    // shown.
                    if (group.counterAlive == 0)
                    {
                        group.counterAlive = 0;
                        group.dynIndicator1.SelectedIndex = 2;
                    }
                    else
                    {
                        group.dynIndicator1.SelectedIndex = 1;
                        group.counterAlive--;
                    }
                }
                else
                {
                    // The parsed value is truncated to int, so a fractional reading is stored
                    // without its fraction.
                    group.lastAliver = (int)group.rxAlive.Text.ToDouble();
                    group.counterAlive = group.counterAliveMax;
                    group.dynIndicator1.SelectedIndex = 1;
                }
            }
        }
#endregion


        public Boolean IsGroup()
        {
            return group;
        }


        #region NUMUPDOWN

        /// <summary>
        /// Raises NumUpDownData with this page as sender, and only if a handler is set.
        /// </summary>
        protected virtual void OnNumUpDownChanged(NumUpDownInitEventArgs ea)
        {
            if (NumUpDownData != null)
                NumUpDownData(this, ea);
        }


        /// <summary>
        /// Handles each amplitude control in turn: both sides of div1 and div3 and each div2 entry.
        /// It parses the control's text with SetMinMaxStepVal and derives Step as one hundredth of
        /// the control's own Maximum minus Minimum. It then copies Maximum into the matching bar
        /// meter's legend. Example: Minimum 0 and Maximum 2000 give Step 20.
        /// </summary>
        public void NumUpDownChanged()
        {
            int step;
            this.SetMinMaxStepVal(this.arrMonPanel[0].div1.LeftSineWe.tbAmpl.Text);
            step = (int)(this.arrMonPanel[0].div1.LeftSineWe.tbAmpl.Maximum - this.arrMonPanel[0].div1.LeftSineWe.tbAmpl.Minimum) / 100;
            // A range below 100 gives 0 by integer division, so Step stays 0; a negative quotient
            // becomes 1.
            this.arrMonPanel[0].div1.LeftSineWe.tbAmpl.Step = (step < 1) ? ((step < 0) ? 1 : 0) : step;
            this.arrMonPanel[0].div1.LeftBarMetre.VBarMetro.LegendMax = (int)this.arrMonPanel[0].div1.LeftSineWe.tbAmpl.Maximum;

            this.SetMinMaxStepVal(this.arrMonPanel[0].div1.RightSineWe.tbAmpl.Text);
            step = (int)(this.arrMonPanel[0].div1.RightSineWe.tbAmpl.Maximum - this.arrMonPanel[0].div1.RightSineWe.tbAmpl.Minimum) / 100;
            this.arrMonPanel[0].div1.RightSineWe.tbAmpl.Step = (step < 1) ? ((step < 0) ? 1 : 0) : step;
            this.arrMonPanel[0].div1.RightBarMetre.VBarMetro.LegendMax = (int)this.arrMonPanel[0].div1.RightSineWe.tbAmpl.Maximum;
            
            // Each div2 control is paired with the bar graph at the same index, so arrBargraph
            // must be at least as long as arrUpDown.
            for (int i = 0; i < this.arrMonPanel[0].div2.arrUpDown.Length; i++)
            {
                this.SetMinMaxStepVal(this.arrMonPanel[0].div2.arrUpDown[i].tbAmpl.Text);
                step = (int)(this.arrMonPanel[0].div2.arrUpDown[i].tbAmpl.Maximum - this.arrMonPanel[0].div2.arrUpDown[i].tbAmpl.Minimum) / 100;
                this.arrMonPanel[0].div2.arrUpDown[i].tbAmpl.Step = (step < 1) ? ((step < 0) ? 1 : 0) : step;
                this.arrMonPanel[0].div2.arrBargraph[i].VBarMetro.LegendMax = (int)this.arrMonPanel[0].div2.arrUpDown[i].tbAmpl.Maximum;
            }
            
            this.SetMinMaxStepVal(this.arrMonPanel[0].div3.LeftSineWe.tbAmpl.Text);
            step = (int)(this.arrMonPanel[0].div3.LeftSineWe.tbAmpl.Maximum - this.arrMonPanel[0].div3.LeftSineWe.tbAmpl.Minimum) / 100;
            this.arrMonPanel[0].div3.LeftSineWe.tbAmpl.Step = (step < 1) ? ((step < 0) ? 1 : 0) : step;
            this.arrMonPanel[0].div3.LeftBargraph.VBarMetro.LegendMax = (int)this.arrMonPanel[0].div3.LeftSineWe.tbAmpl.Maximum;
            
            this.SetMinMaxStepVal(this.arrMonPanel[0].div3.RightSineWe.tbAmpl.Text);
            step = (int)(this.arrMonPanel[0].div3.RightSineWe.tbAmpl.Maximum - this.arrMonPanel[0].div3.RightSineWe.tbAmpl.Minimum) / 100;
            this.arrMonPanel[0].div3.RightSineWe.tbAmpl.Step = (step < 1) ? ((step < 0) ? 1 : 0) : step;
            this.arrMonPanel[0].div3.RightBargraph.VBarMetro.LegendMax = (int)this.arrMonPanel[0].div3.RightSineWe.tbAmpl.Maximum;
        }


        /// <summary>
        /// Expects text of the form min,max,exponent,count, where the step is ten to the power of
        /// the exponent. For example, "0,1000,1,5" sets min 0, max 1000 and step 10. Empty text
        /// changes nothing.
        /// </summary>
        private void SetMinMaxStepVal(String str)
        {
            #region SET MIN MAX VALUES
            try
            {
                if (str.Length > 0)
                {
                    String[] arr = str.Split(virgola);
                    int min = Convert.ToInt32(arr[0]);
                    int max = Convert.ToInt32(arr[1]);
                    int step = Convert.ToInt32(Math.Pow(10.0, Convert.ToDouble(arr[2])));
                    int count = Convert.ToInt32(arr[3]);
                    // The fields are assigned only after all four parts parse. Text that is
                    // malformed or has fewer than four parts therefore leaves all three values
                    // untouched and is only logged.
                    this.repeatUpDownStep = step;
                    this.repeatUpDownMin = min;
                    this.repeatUpDownMax = max;
                }
            }
            catch (Exception e)
            {
                // Parse failures are written to the log only when logging is enabled; otherwise
                // they pass silently.
                if (Commons.LOGENABLE)
                    Commons.Dumper.Write("sectionPbject.cs - SetMinMaxStepVal\r\n" + e.Message + "\r\n" +
                        "Text value: [" + str + "]", RLogDumper.LogType.Error);
            }
            #endregion
        }

        #endregion


        #region SAMPLE RATE
        /// <summary>
        /// Only stores the value. SetLayout reads it to decide whether bar graphs average samples,
        /// and the constructors copied it into the NSample controls only at construction.
        /// </summary>
        public void SetSampleRate(int val)
        {
            this.repeatUpDownVal = val;
        }
        #endregion


        #region INIT CONTROLS
        /// <summary>
        /// Must run after the page sits inside a TabControlExt two levels up; that control's height
        /// minus the padding is the height budget. Each panel array that is set takes its fixed
        /// height off the budget, and a TabControlExt already on the page takes its own height. The
        /// remainder goes to the second description part.
        /// </summary>
        public void SetLayout()
        {
            int height = ((TabControlExt) this.Parent.Parent).Height - Commons.MONITOR_PANEL_PADDING;
            int compare = 0;

            if (arrDesPanel != null)
                height -= arrDesPanel.Length * DescriptionPanel.vDivHeight;
            if (arrMonPanel != null)
                for (int i = 0; i < arrMonPanel.Length; i++)
                {
                    MonitorPanel monp = this.arrMonPanel[i];
                    height -= VarControlDiv.panelHeight;

                    VarControl sine = monp.div1.LeftSineWe;
                    compare = TextRenderer.MeasureText(sine.lblAmpl.Text, sine.lblAmpl.Font).Width;
                    // The first measurement seeds panelMaxWidth; later ones replace it only when
                    // wider.
                    panelMaxWidth = (panelMaxWidth == 0) ? compare : ((compare > panelMaxWidth) ? compare : panelMaxWidth);

                    sine = monp.div3.LeftSineWe;
                    compare = TextRenderer.MeasureText(sine.lblAmpl.Text, sine.lblAmpl.Font).Width;
                    panelMaxWidth = (compare > panelMaxWidth) ? compare : panelMaxWidth;

                    // Together with the earlier subtraction, each monitor panel costs eight panel
                    // heights.
                    height -= VarControlDiv.panelHeight * 7;

                    monp.div1.LeftSineWe.UpdatePanelWidth(panelMaxWidth);
                    monp.div1.RightSineWe.UpdatePanelWidth(panelMaxWidth);
                    monp.div3.LeftSineWe.UpdatePanelWidth(panelMaxWidth);
                    monp.div3.RightSineWe.UpdatePanelWidth(panelMaxWidth);
                }
            if (arrCmdPanel != null)
                height -= CommandPanel.vDivHeight * arrCmdPanel.Length;
            if (arrEvtPanel != null)
                height -= EventPanel.vDivHeight * arrEvtPanel.Length;
            if (arrActivePanel != null)
                for (int i = 0; i < arrActivePanel.Length; i++)
                {
                    height -= ActivePanel.vDivHeight;
                    // An active panel whose first item is of type D gives back
                    // CommandPanel.vDivHeight minus 17, so it uses less of the budget than the
                    // others.
                    if (this.arrActivePanel[i].arrActPnl.Length > 0)
                        if (this.arrActivePanel[i].arrActPnl[0].Type == ActiveItemPanel.ItemType.D.ToString())
                            height += (CommandPanel.vDivHeight - 17);
                }
                    
            if (arrPlausiPanel != null)
                height -= PlausibilityPanel.vDivHeight * arrPlausiPanel.Length;

            // Only the first TabControlExt child is counted, and its height is read before the
            // controls are cleared.
            foreach(Control c in this.Controls)
                if (c is TabControlExt)
                {
                    height -= c.Size.Height;
                    break;
                }

            // Existing children are removed, not disposed. They are rebuilt in this order:
            // description, monitor, command, event, active and plausibility panels.
            this.Controls.Clear();
            this.SuspendLayout();

            if (this.arrDesPanel != null)
                if (this.layoutObj != null)
                {
                    // With part one enabled, part two gets what is left after part one and a
                    // reduced height plus 2 per monitor panel, and it is added only if that is
                    // positive. For example, a budget of 600, a part-one height of 100 and two
                    // monitor panels of reduced height 90 leave 600 - 100 - 2*92 = 316. A mode
                    // value other than TRUE or FALSE adds no description panel.
                    if (this.layoutObj.mode.Part1desDial.Equals(LayoutModeObject.Valore.TRUE))
                    {
                        int part2desDialHeight = height - DescriptionPanel.part1desDialHeight;
                        if (this.arrMonPanel != null)
                            part2desDialHeight -= ((MonitorPanel.vDivHeightReduced + 2) * this.arrMonPanel.Length);
                        this.Controls.Add(this.Part1DesDial(this.arrDesPanel));
                        if (part2desDialHeight > 0)
                            this.Controls.Add(this.Part2DesDial(this.arrDesPanel, part2desDialHeight));
                    }
                    else if (this.layoutObj.mode.Part1desDial.Equals(LayoutModeObject.Valore.FALSE))
                        this.Controls.Add(this.Part2DesDial(this.arrDesPanel, height));
                }
                else
                    this.Controls.Add(this.Part2DesDial(this.arrDesPanel, height));

            if (arrMonPanel != null)
                for (int i = 0; i < arrMonPanel.Length; i++)
                {
                    MonitorPanel mon = this.Part3Mon(arrMonPanel[i], this.panelMaxWidth);
                    this.Controls.Add(mon);
                    // Monitor panels that have a hider are indented from the left by 100 plus the
                    // default track bar width, minus 18.
                    if (this.arrMonPanel[i].hider != null)
                        mon.Margin = new System.Windows.Forms.Padding(100 + VarControl.defaultTrkBarSize.Width - 18, mon.Margin.Top, mon.Margin.Right, mon.Margin.Bottom);
                    // When there is more than one sample per reading, bar graphs in the panel's
                    // first child container switch to averaging.
                    if (this.repeatUpDownVal > 1)
                        foreach(Control c in mon.Controls[0].Controls)
                            if (c is HybridIndicatorBargraph)
                                ((HybridIndicatorBargraph)c).SampleRateAverage();
                }

            if (arrCmdPanel != null)
                for (int i = 0; i < arrCmdPanel.Length; i++)
                    this.Controls.Add(this.Part4Command(arrCmdPanel[i], this.panelMaxWidth));
            if (arrEvtPanel != null)
                for (int i = 0; i < arrEvtPanel.Length; i++)
                    this.Controls.Add(this.Part5Event(arrEvtPanel[i], this.panelMaxWidth));
            if (arrActivePanel != null)
                for (int i = 0; i < arrActivePanel.Length; i++)
                    this.Controls.Add(this.Part6MsgCode(arrActivePanel[i], this.panelMaxWidth));

            if (arrPlausiPanel != null)
                for (int i = 0; i < arrPlausiPanel.Length; i++)
                    this.Controls.Add(this.Part7PlausibilityFlag(this.arrPlausiPanel[i], this.panelMaxWidth));

            this.ResumeLayout();
        }
        #endregion


        /// <summary>
        /// Parses one comma-separated reading into fields read at fixed indices 0 to 14. A reading
        /// with fewer than 15 fields throws and is only logged, and dials drawn before the failure
        /// keep their new values. sel is advanced once per dial and passed to CalcDialValue.
        /// </summary>
        public void ShowValori(int sel, string str, int tick, int sampleRate)
        {
            try
            {
                // Does nothing when there are no monitor panels or when the first panel's div1
                // caption is blank.
                if (this.arrMonPanel == null || this.arrMonPanel[0].div1.Text.Equals(Commons.BLANK))
                    return;

                MonitorSectionObject mcs = this;
                string[] ss = str.Split(MonitorSectionObject.virgola);
                int c1i = 0, c1i1 = 1, c1i2 = 2, c1r = 3;
                int c1ri = 5;
                int c1i3 = 6, c1i4 = 7, c1i5 = 8;
                int c2r = 9;
                int c21r = 10;
                int c20r = 12;
                int c3i = 13;
                int c30r = 14;

                // Each dial's previous angle goes into CalcDialValue and the result is stored
                // back, so the next reading starts from this one.
                int dialOldValue = mcs.arrMonPanel[0].div1.LeftSineWe.angleOldValue;
                // The scaling comes from the third comma field of the amplitude text, which is the
                // exponent in the min,max,exponent,count layout that SetMinMaxStepVal reads.
                double dbAmpl = Convert.ToDouble(mcs.arrMonPanel[0].div1.LeftSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                int dialVal = MonitorSectionObject.CalcDialValue(this, mcs.arrMonPanel[0].div1.LeftSineWe, ss, c1i1, c1i2, sel++, dbAmpl, dialOldValue, c1r);
                mcs.arrMonPanel[0].div1.LeftSineWe.angleOldValue = dialVal;
                dialOldValue = mcs.arrMonPanel[0].div1.RightSineWe.angleOldValue;
                dbAmpl = Convert.ToDouble(mcs.arrMonPanel[0].div1.RightSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                dialVal = MonitorSectionObject.CalcDialValue(this, mcs.arrMonPanel[0].div1.RightSineWe, ss, c1i3, c1i4, sel++, dbAmpl, dialOldValue, c1r);
                mcs.arrMonPanel[0].div1.RightSineWe.angleOldValue = dialVal;


                // div2 draws its bar graphs from fields 9, 10 and 12.
                mcs.arrMonPanel[0].div2.Bargraph(this, mcs, ss, c2r, c21r, sel++, c20r);


                dialOldValue = mcs.arrMonPanel[0].div3.LeftSineWe.angleOldValue;
                dbAmpl = Convert.ToDouble(mcs.arrMonPanel[0].div3.LeftSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                dialVal = MonitorSectionObject.CalcDialValue(this, mcs.arrMonPanel[0].div3.LeftSineWe, ss, c3i, c3i, sel++, dbAmpl, dialOldValue, c30r);
                mcs.arrMonPanel[0].div3.LeftSineWe.angleOldValue = dialVal;
                dialOldValue = mcs.arrMonPanel[0].div3.RightSineWe.angleOldValue;
                dbAmpl = Convert.ToDouble(mcs.arrMonPanel[0].div3.RightSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                dialVal = MonitorSectionObject.CalcDialValue(this, mcs.arrMonPanel[0].div3.RightSineWe, ss, c3i, c3i, sel++, dbAmpl, dialOldValue, c30r);
                mcs.arrMonPanel[0].div3.RightSineWe.angleOldValue = dialVal;

                // After all values are drawn, each control set to more than one sample advances
                // its VBargraphData children by one step.
                mcs.arrMonPanel[0].div2.BargraphCheckForExceed(mcs);
                if (arrMonPanel[0].div1.LeftSineWe.tbNSample.Value > 1)
                    foreach (Control c in mcs.arrMonPanel[0].div1.LeftSineWe.Controls)
                        if (c is VBargraphData)
                            ((VBargraphData)c).PerformStep();
                if (arrMonPanel[0].div1.RightSineWe.tbNSample.Value > 1)
                    foreach (Control c in mcs.arrMonPanel[0].div1.RightSineWe.Controls)
                        if (c is VBargraphData)
                            ((VBargraphData)c).PerformStep();
                foreach (VarControl vc in mcs.arrMonPanel[0].div2.arrUpDown)
                    if (vc.tbNSample.Value > 1)
                        foreach (Control c in vc.Controls)
                            if (c is VBargraphData)
                                ((VBargraphData)c).PerformStep();
                if (arrMonPanel[0].div3.LeftSineWe.tbNSample.Value > 1)
                    foreach (Control c in mcs.arrMonPanel[0].div3.LeftSineWe.Controls)
                        if (c is VBargraphData)
                            ((VBargraphData)c).PerformStep();
                if (arrMonPanel[0].div3.RightSineWe.tbNSample.Value > 1)
                    foreach (Control c in mcs.arrMonPanel[0].div3.RightSineWe.Controls)
                        if (c is VBargraphData)
                            ((VBargraphData)c).PerformStep();

                MonitorPanel mop;
                // Extra monitor panels reuse the same reading. Only the right side of div1 and
                // both sides of div3 are drawn for them; div1 right reads field 3 for both value
                // indices and field 5 as reference.
                if (arrMonPanel.Length > 1)
                    for (int i = 1; i < arrMonPanel.Length; i++)
                    {
                        mop = mcs.arrMonPanel[i];
                        // Fields 0, 1 and 2 are compared with db1..db3. When any of them differs,
                        // they are cached and sent to the first panel's bar meters. This happens
                        // only when there is more than one monitor panel, and after the first pass
                        // through the loop the cached values already match.
                        if (this.db1 != Convert.ToInt32(ss[c1i])
                            || this.db2 != Convert.ToInt32(ss[c1i1])
                            || this.db3 != Convert.ToInt32(ss[c1i2]))
                        {
                            this.db1 = Convert.ToInt32(ss[c1i]);
                            this.db2 = Convert.ToInt32(ss[c1i1]);
                            this.db3 = Convert.ToInt32(ss[c1i2]);
                            MonitorSectionObject.CalcAngleValue(this, mcs.arrMonPanel[0].div1.LeftBarMetre.VBarMetro, ss[c1i]);
                            MonitorSectionObject.CalcAngleValue(this, mcs.arrMonPanel[0].div2.arrBargraph[0].VBarMetro, ss[c1i1]);
                            MonitorSectionObject.CalcAngleValue(this, mcs.arrMonPanel[0].div2.arrBargraph[1].VBarMetro, ss[c1i2]);
                        }
                        dialOldValue = mop.div1.RightSineWe.angleOldValue;
                        dbAmpl = Convert.ToDouble(mop.div1.RightSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                        dialVal = MonitorSectionObject.CalcDialValue(this, mop.div1.RightSineWe, ss, c1r, c1r, sel++, dbAmpl, dialOldValue, c1ri);
                        mop.div1.RightSineWe.angleOldValue = dialVal;
                        dialOldValue = mop.div3.LeftSineWe.angleOldValue;
                        dbAmpl = Convert.ToDouble(mop.div3.LeftSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                        dialVal = MonitorSectionObject.CalcDialValue(this, mop.div3.LeftSineWe, ss, c3i, c3i, sel++, dbAmpl, dialOldValue, c30r);
                        mop.div3.LeftSineWe.angleOldValue = dialVal;
                        dialOldValue = mop.div3.RightSineWe.angleOldValue;
                        dbAmpl = Convert.ToDouble(mop.div3.RightSineWe.tbAmpl.Text.Split(MonitorSectionObject.virgola)[2]);
                        dialVal = MonitorSectionObject.CalcDialValue(this, mop.div3.RightSineWe, ss, c3i, c3i, sel++, dbAmpl, dialOldValue, c30r);
                        mop.div3.RightSineWe.angleOldValue = dialVal;
                        if (arrMonPanel[i].div1.RightSineWe.tbNSample.Value > 1)
                            foreach (Control c in mop.div1.RightSineWe.Controls)
                                if (c is VBargraphData)
                                    ((VBargraphData)c).PerformStep();
                        if (arrMonPanel[i].div3.LeftSineWe.tbNSample.Value > 1)
                            foreach (Control c in mop.div3.LeftSineWe.Controls)
                                if (c is VBargraphData)
                                    ((VBargraphData)c).PerformStep();
                        if (arrMonPanel[i].div3.RightSineWe.tbNSample.Value > 1)
                            foreach (Control c in mop.div3.RightSineWe.Controls)
                                if (c is VBargraphData)
                                    ((VBargraphData)c).PerformStep();
                    }
            }
            catch (Exception e)
            {
                if (Commons.LOGENABLE)
                    Commons.Dumper.Write("sectionPbject.cs - ShowValori\r\n" + e.Message + "\r\nString: \r\n" + str, RLogDumper.LogType.Error);
            }

        }


        /// <summary>
        /// Splits the text with the separator of the demultiplexer at that index. An index outside
        /// arrDemultiplex throws.
        /// </summary>
        public String[] Demulti(int index, string str)
        {
            return str.Split(arrDemultiplex[index].separator);
        }


        /// <summary>
        /// Sends the fixed text "0" to each monitor panel's left bar meter and "3" to both div1
        /// sine controls. arrMonPanel must be set.
        /// </summary>
        public void ShowIdle()
        {
            int c1i = 0, c1r = 3;

            foreach (MonitorPanel monp in this.arrMonPanel)
            {
                MonitorSectionObject.CalcAngleValue(this, monp.div1.LeftBarMetre.VBarMetro, Convert.ToString(c1i));
                MonitorSectionObject.CalcAngleValue(this, monp.div1.LeftSineWe, Convert.ToString(c1r));
                MonitorSectionObject.CalcAngleValue(this, monp.div1.RightSineWe, Convert.ToString(c1r));
            }
        }


        public Boolean IsHidden()
        {
            return this.hidden;
        }


        /// <summary>
        /// Runs on a background thread, which does not keep the process alive. After the delay,
        /// CommandsEnable(true) runs on that thread and relies on its marshaling to reach the UI
        /// controls.
        /// </summary>
        public void CommandsEnableDelay(int msDelay)
        {
            // Creo un thread a cui passo il delay

            Thread thread = new Thread(
                    unused =>
                    {
                        Thread.Sleep(msDelay);
                        this.CommandsEnable(true);
                    });
            thread.IsBackground = true;
            thread.Start();
        }


        public void CommandsEnable(Boolean en)
        {
            #region Description Panel
            // Description panel buttons go through ControlSetEnable, which marshals to the
            // control's thread on its own.
            if (this.arrDesPanel != null)
                for (int i = 0; i < this.arrDesPanel.Length; i++)
                {
                    this.ControlSetEnable(this.arrDesPanel[i].StartCommand, en);
                    this.ControlSetEnable(this.arrDesPanel[i].StopCommand, en);
                    this.ControlSetEnable(this.arrDesPanel[i].RefreshCommand, en);
                }
            #endregion

            #region Command List
            if (this.arrCmdPanel != null)
                for (int j = 0; j < this.arrCmdPanel.Length; j++)
                    foreach (CommandObject cmd in this.arrCmdPanel[j].arrCmd)
                        if (cmd != null)
                        {
                            // When called from a non-UI thread, the change is sent through Invoke
                            // on this page. An Invoke failure is logged when logging is on.
                            if (this.InvokeRequired)
                            {
                                try
                                {
                                    this.myControlSetEnableCallback =
                                        new ControlSetBooleanDelegate(ControlSetEnable);
                                    this.Invoke(this.myControlSetEnableCallback,
                                        new object[] { cmd.btn, en });
                                }
                                catch (Exception ex)
                                {
                                    if (Commons.LOGENABLE)
                                        Commons.Dumper.Write("event " + ex.Message, RLogDumper.LogType.Error);
                                }

                            }
                            else
                            {
                                cmd.btn.Enabled = en;
                            }
                        }
            #endregion

            #region Associated Event Command List
            if (this.arrEvtPanel != null)
                for (int j = 0; j < this.arrEvtPanel.Length; j++)
                    foreach (CommandObject cmd in this.arrEvtPanel[j].arrCmd)
                        if (cmd != null)
                        {
                            // Uses the same marshaling as the command list, but a failure here
                            // shows a message box instead of being logged.
                            if (this.InvokeRequired)
                            {
                                try
                                {
                                    this.myControlSetEnableCallback = new ControlSetBooleanDelegate(ControlSetEnable);
                                    this.Invoke(this.myControlSetEnableCallback, new object[] { cmd.btn, en });
                                }
                                catch (Exception ex) { MessageBox.Show("event " + ex.Message); }

                            }
                            else
                            {
                                cmd.btn.Enabled = en;
                            }
                        }
            #endregion

            #region Associated Event Check Box
            // Check boxes of event panels are switched through each entry's chk control rather
            // than its button.
            if (this.arrEvtPanel != null)
                for (int j = 0; j < this.arrEvtPanel.Length; j++)
                    foreach (CommandObject cmd in this.arrEvtPanel[j].arrChk)
                        if (cmd != null)
                        {
                            if (this.InvokeRequired)
                            {
                                try
                                {
                                    this.myControlSetEnableCallback = new ControlSetBooleanDelegate(ControlSetEnable);
                                    this.Invoke(this.myControlSetEnableCallback, new object[] { cmd.chk, en });
                                }
                                catch (Exception ex) { MessageBox.Show("event " + ex.Message); }

                            }
                            else
                            {
                                cmd.chk.Enabled = en;
                            }
                        }
            #endregion
        }

        private void ControlSetEnable(Control control, Boolean en)
        {
            // Called off the UI thread, the change runs on the control's thread.
            if (control.InvokeRequired)
                control.Invoke(new ControlSetBooleanDelegate(ControlSetEnable), new object[] { control, en });
            else
                control.Enabled = en;
        }
    }
}
