using System;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// What the monitor tab (MonitorObject) and a section group ask of a section: its page, its
    /// commands and how their answers split, the answers shown on its panels, and its value's
    /// name and unit in the log.
    /// </summary>
    public partial class MonitorSectionObject
    {
        public enum GraphState { none, plot }
        public enum PlotState { off, on }

        public GraphState boardGraphState;
        public PlotState boardPlotState;

        // shown as a tab: with description/monitor panels, with other panels; logged
        public bool isVisibleDescription, isVisibleGeneric, isLog;
        // 1: the section's commands are cycled one a round, each feeding the sub-section of its
        // index (multiplexedIndexGroup is the sub-section of the last round)
        public int isMultiplex, multiplexedIndexGroup;
        // the name and unit of the section's value in the monitor log
        public string monitorValueName, monitorValueUnit;
        // the last answer to each of the section's commands
        public string[] arrLastAnswer = new string[0];

        // a group's shown sub-sections, by tab position
        protected int[] arrShownIndex;
        // the text of the page a group adds (AddTabPage)
        protected string dbStr;

        /// <summary>
        /// The page the section's panels are on (the section itself).
        /// </summary>
        public Control GetNamedPanel()
        {
            return this;
        }

        /// <summary>
        /// The page that stands for the section among the monitor's tabs (the section itself).
        /// </summary>
        public Control GetDescriptionPanel()
        {
            return this;
        }

        public string[] GetArrStrCommand()
        {
            return arrCmd ?? new string[0];
        }

        public int[] GetArrIntLine()
        {
            return arrCmdLines;
        }

        public int GetIntDemultiplexedItems()
        {
            return arrDemultiplex == null ? 0 : arrDemultiplex.Length;
        }

        /// <summary>
        /// The line (panel) of the section the values of demultiplexer index begin at.
        /// </summary>
        public int GetArrIntDemultiplexedLine(int index)
        {
            return arrDemultiplexedItems != null && index < arrDemultiplexedItems.Length ? arrDemultiplexedItems[index] : arrDemultiplex[index].splitIndex;
        }

        public string[] GetArrCommandsDemultiplex(int index, string str)
        {
            return Demulti(index, str);
        }

        /// <summary>
        /// The number of sub-sections the multiplexed commands feed (0 until the section has any).
        /// </summary>
        public int GetIndexMultiplexedSections()
        {
            MonitorSectionGroupObject g = this as MonitorSectionGroupObject;
            return g != null && g.arrSubSections != null ? g.arrSubSections.Length : (multiplex != null ? multiplex.arrCmd.Length : 0);
        }

        /// <summary>
        /// The answer to multiplexed command indexCmd goes to the sub-section of that index.
        /// </summary>
        public void SetMultiplexedValue(int indexCmd, string ansCmd, int tick, int sRate)
        {
            SetMultiplexedValue(indexCmd, ansCmd, indexCmd, tick, sRate);
        }

        public void SetMultiplexedValue(int indexCmd, string ansCmd, int indexGroup, int tick, int sRate)
        {
            multiplexedIndexGroup = indexGroup;
            MonitorSectionGroupObject g = this as MonitorSectionGroupObject;
            if (g != null && indexGroup < g.arrSubSections.Length)
                g.arrSubSections[indexGroup].SetValue(0, ansCmd, tick, sRate);
            else
                SetValue(indexCmd, ansCmd, tick, sRate);
        }

        /// <summary>
        /// The answer to command sel of the monitor: to the section's dials, and to the panels
        /// the command feeds. Command i feeds arrCmdLines[i] panels (one when not given), after
        /// those of the commands before it; one panel gets the whole answer, several get its
        /// values in turn (split by the section's demultiplexer, else at commas).
        /// </summary>
        public void SetValue(int sel, string str, int tick, int sRate)
        {
            if (str == null)
                return;
            if (sel >= arrLastAnswer.Length)
                Array.Resize(ref arrLastAnswer, sel + 1);
            arrLastAnswer[sel] = str.Trim();
            MonitorSectionGroupObject g = this as MonitorSectionGroupObject;
            if (g != null)
            {
                foreach (MonitorSectionObject sub in g.arrSubSections)
                    sub.SetValue(sel, str, tick, sRate);
                return;
            }
            if (arrMonPanel != null)
                ShowValori(sel, str, tick, sRate);
            if (arrActivePanel == null)
                return;
            int first = 0;
            for (int i = 0; i < sel; i++)
                first += Lines(i);
            int n = Lines(sel);
            string[] values = n == 1 ? new string[] { str.Trim() } : GetIntDemultiplexedItems() > 0 ? Demulti(0, str.Trim()) : str.Trim().Split(virgola);
            for (int k = 0; k < n && first + k < arrActivePanel.Length; k++)
            {
                if (k < values.Length)
                    ShowOnPanel(arrActivePanel[first + k], values[k].Trim(), tick, sRate);
                else
                    ShowOnPanel(arrActivePanel[first + k], null, tick, sRate);
            }
        }

        private int Lines(int cmd)
        {
            return arrCmdLines != null && cmd < arrCmdLines.Length ? arrCmdLines[cmd] : 1;
        }

        /// <summary>
        /// A value on a monitor panel (read tick ms after the one before); null shows the value
        /// as unknown.
        /// </summary>
        private static void ShowOnPanel(ActivePanel p, string v, int tick, int sRate)
        {
            if (p is HistoPanel)
            {
                if (v == null) ((HistoPanel)p).SetUnknown(); else ((HistoPanel)p).SetAndShow(v);
            }
            else if (p is LinearGaugePanel)
            {
                if (v == null) ((LinearGaugePanel)p).SetUnknown(); else ((LinearGaugePanel)p).SetAndShow(v);
            }
            else if (p is LedDisplayPanel)
            {
                if (v == null) ((LedDisplayPanel)p).SetUnknown(); else ((LedDisplayPanel)p).SetAndShow(v);
            }
            else if (p is CheckListPanel)
            {
                if (v == null) ((CheckListPanel)p).SetUnknown(); else ((CheckListPanel)p).SetAndShow(v);
            }
            else if (p is PlotPanel)
            {
                if (v != null) ((PlotPanel)p).SetPlotValori(v, tick, sRate);
            }
            else if (p is DiagnosisPanel)
            {
                if (v == null) return;
                DiagEventArgs dea = new DiagEventArgs();
                dea.SetMsg(v);
                ((DiagnosisPanel)p).Diag_DataReceived(p, dea);
            }
            else if (p is DrawPanel)
            {
                if (v != null) ((DrawPanel)p).RefreshValues(v.Split(virgola));
                p.Invalidate();
            }
        }

        /// <summary>
        /// Several answers at once (one a command, from cmdSel on).
        /// </summary>
        public void SetValues(int cmdSel, string[] arrstr, int tick, int sRate)
        {
            for (int i = 0; i < arrstr.Length; i++)
                SetValue(cmdSel + i, arrstr[i], tick, sRate);
        }

        public void Start_Plot()
        {
            boardPlotState = PlotState.on;
            if (arrMonPanel != null)
                foreach (MonitorPanel mp in arrMonPanel)
                    if (mp is PlotPanel)
                        ((PlotPanel)mp).StartPlot();
        }

        public void Stop_Plot()
        {
            boardPlotState = PlotState.off;
            if (arrMonPanel != null)
                foreach (MonitorPanel mp in arrMonPanel)
                    if (mp is PlotPanel)
                        ((PlotPanel)mp).StopPlot();
        }

        /// <summary>
        /// The section's value in the log: the last answers to the commands it shows (joined
        /// with '|').
        /// </summary>
        public string GetMonitorValue()
        {
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
            for (int i = 0; i < arrLastAnswer.Length; i++)
                if (Lines(i) > 0 && arrLastAnswer[i] != null)
                    l.Add(arrLastAnswer[i]);
            return string.Join("|", l.ToArray());
        }

        public string GetMonitorValueName()
        {
            return monitorValueName ?? Text;
        }

        public string GetMonitorValueUnit()
        {
            return monitorValueUnit ?? "";
        }

        /// <summary>
        /// The section (or sub-section) holding a panel, command or description named mName.
        /// </summary>
        public MonitorSectionObject GetObjectGroupId(string mName)
        {
            MonitorSectionGroupObject g = this as MonitorSectionGroupObject;
            if (g != null)
            {
                foreach (MonitorSectionObject sub in g.arrSubSections)
                    if (sub.GetObjectGroupId(mName) != null)
                        return sub;
                return null;
            }
            return GetObjectFromName(mName) != null ? this : null;
        }

        public DescriptionPanel GetObjectDescriptionName(string desName)
        {
            MonitorSectionGroupObject g = this as MonitorSectionGroupObject;
            if (g != null)
            {
                foreach (MonitorSectionObject sub in g.arrSubSections)
                {
                    DescriptionPanel dp = sub.GetObjectDescriptionName(desName);
                    if (dp != null)
                        return dp;
                }
                return null;
            }
            if (arrDesPanel != null)
                foreach (DescriptionPanel dp in arrDesPanel)
                    if (dp.name == desName)
                        return dp;
            return null;
        }

        /// <summary>
        /// The panel (of any kind) or command named objName, or null.
        /// </summary>
        public object GetObjectFromName(string objName)
        {
            MonitorSectionGroupObject g = this as MonitorSectionGroupObject;
            if (g != null)
            {
                foreach (MonitorSectionObject sub in g.arrSubSections)
                {
                    object o = sub.GetObjectFromName(objName);
                    if (o != null)
                        return o;
                }
                return null;
            }
            foreach (Control[] arr in new Control[][] { arrDesPanel, arrMonPanel, arrCmdPanel, arrEvtPanel, arrActivePanel })
                if (arr != null)
                    foreach (Control c in arr)
                        if (c.Name == objName)
                            return c;
            return null;
        }

        #region parts of the page (SetLayout)
        /// <summary>
        /// The first description, as the header of the dials.
        /// </summary>
        private Control Part1DesDial(DescriptionPanel[] arrDes)
        {
            DescriptionPanel dp = arrDes[0];
            dp.Height = DescriptionPanel.part1desDialHeight;
            dp.Dock = DockStyle.Top;
            return dp;
        }

        /// <summary>
        /// The descriptions not placed yet, one under the other in h pixels.
        /// </summary>
        private Control Part2DesDial(DescriptionPanel[] arrDes, int h)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.FlowDirection = FlowDirection.TopDown;
            flow.AutoScroll = true;
            flow.Dock = DockStyle.Top;
            flow.Height = h;
            foreach (DescriptionPanel dp in arrDes)
                if (dp.Parent == null)
                    flow.Controls.Add(dp);
            return flow;
        }

        private MonitorPanel Part3Mon(MonitorPanel mon, int w)
        {
            mon.Dock = DockStyle.Top;
            mon.MinimumSize = new Size(w, 0);
            return mon;
        }

        private Control Part4Command(CommandPanel cp, int w)
        {
            cp.Dock = DockStyle.Top;
            cp.Height = CommandPanel.vDivHeight;
            return cp;
        }

        private Control Part5Event(EventPanel ep, int w)
        {
            ep.Dock = DockStyle.Top;
            ep.Height = EventPanel.vDivHeight;
            return ep;
        }

        private Control Part6MsgCode(ActivePanel ap, int w)
        {
            ap.Dock = DockStyle.Top;
            return ap;
        }

        private Control Part7PlausibilityFlag(PlausibilityPanel pp, int w)
        {
            pp.Dock = DockStyle.Top;
            pp.Height = PlausibilityPanel.vDivHeight;
            return pp;
        }
        #endregion

        /// <summary>
        /// A value (text) on a meter or on a channel: its bar shows it.
        /// </summary>
        public static void CalcAngleValue(MonitorSectionObject mso, Control c, string str)
        {
            int v = (int)Math.Round(str.ToDouble());
            if (c is VarControl)
                ((VarControl)c).Show(v);
            else if (c is ProgressBar)
            {
                ProgressBar pb = (ProgressBar)c;
                pb.Value = Math.Max(pb.Minimum, Math.Min(pb.Maximum, v));
            }
        }

        /// <summary>
        /// A channel's dial: field i1 of the frame less field i2 (when another one), in units of
        /// 10^exp; the dial moves only when the value differs from oldValue. The value shown.
        /// </summary>
        public static int CalcDialValue(MonitorSectionObject mso, VarControl vc, string[] ss, int i1, int i2, int sel, double exp, int oldValue, int r)
        {
            double v = ss[i1].ToDouble() - (i2 != i1 ? ss[i2].ToDouble() : 0);
            int dial = (int)Math.Round(v / Math.Pow(10.0, exp));
            if (dial != oldValue)
                vc.Show(dial);
            return dial;
        }
    }
}
