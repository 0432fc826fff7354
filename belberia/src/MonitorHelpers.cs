using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace belberia
{
    /// <summary>
    /// Settings shared by the monitor and command pages.
    /// </summary>
    public static class Commons
    {
        public static bool LOGENABLE = false;
        public static RLogDumper Dumper = new RLogDumper("monitor.log");
        // room left under a monitor page's tabs for its panels
        public static int MONITOR_PANEL_PADDING = 40;
        // text of a monitor panel that shows no dials
        public static string BLANK = "-";
        // title of the command group whose confirmations Escape cancels
        public static string TestsGroupName = "Tests";
    }

    /// <summary>
    /// Appends time-stamped lines of a kind (error, info) to a log file.
    /// </summary>
    public class RLogDumper
    {
        public enum LogType { Info, Error }

        private string file;

        public RLogDumper(string file)
        {
            this.file = file;
        }

        public void Write(string str, LogType type)
        {
            File.AppendAllText(file, DateTime.Now.ToString("s") + " " + type + " " + str + Environment.NewLine);
        }
    }

    /// <summary>
    /// The tab control holding the monitor pages.
    /// </summary>
    public class TabControlExt : TabControl
    {
    }

    /// <summary>
    /// How a monitor section lays out its description panels: the first one as a dial header
    /// (Part1desDial TRUE) or all in one list.
    /// </summary>
    public class LayoutModeObject
    {
        public enum Valore { FALSE, TRUE }

        public Valore Part1desDial = Valore.FALSE;
    }

    /// <summary>
    /// One channel of a dial monitor panel: a sample counter, an amplitude bar (its Text is
    /// "min,max,exp,count") and its label; angleOldValue is the value shown last.
    /// </summary>
    public class VarControl : Panel
    {
        public static Size defaultTrkBarSize = new Size(120, 20);

        public NumericUpDown tbNSample = new NumericUpDown();
        public ProgressBar tbAmpl = new ProgressBar();
        public Label lblAmpl = new Label();
        public int angleOldValue;

        public VarControl(string name)
        {
            lblAmpl.Text = name;
            lblAmpl.AutoSize = true;
            tbAmpl.Text = "0,1000,0,1";
            tbAmpl.Maximum = 1000;
            tbAmpl.Size = defaultTrkBarSize;
            tbNSample.Width = 50;
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.Controls.Add(lblAmpl);
            flow.Controls.Add(tbAmpl);
            flow.Controls.Add(tbNSample);
            Controls.Add(flow);
            Height = VarControlDiv.panelHeight;
        }

        /// <summary>
        /// All channels of a page get the width of the widest label.
        /// </summary>
        public void UpdatePanelWidth(int w)
        {
            lblAmpl.AutoSize = false;
            lblAmpl.Width = w;
            Width = w + tbAmpl.Width + tbNSample.Width + 20;
        }

        /// <summary>
        /// Shows v on the bar, held within its range.
        /// </summary>
        public void Show(int v)
        {
            tbAmpl.Value = Math.Max(tbAmpl.Minimum, Math.Min(tbAmpl.Maximum, v));
            angleOldValue = v;
        }
    }

    /// <summary>
    /// A bar meter whose legend runs up to LegendMax.
    /// </summary>
    public class VBarMetro : ProgressBar
    {
        public int LegendMax
        {
            get { return Maximum; }
            set { Maximum = Math.Max(Minimum + 1, value); }
        }
    }

    public class BarMetre : Panel
    {
        public VBarMetro VBarMetro = new VBarMetro();

        public BarMetre()
        {
            VBarMetro.Dock = DockStyle.Fill;
            Controls.Add(VBarMetro);
            Height = 20;
        }
    }

    /// <summary>
    /// The bar of a channel averaging several samples: each sample is one step.
    /// </summary>
    public class VBargraphData : ProgressBar
    {
    }

    public class HybridIndicatorBargraph : ProgressBar
    {
        /// <summary>
        /// The bar counts the samples of an average: it restarts and advances one step a sample.
        /// </summary>
        public void SampleRateAverage()
        {
            Value = Minimum;
            Step = 1;
        }
    }

    /// <summary>
    /// One row of a dial monitor panel: a left and a right channel, the channels of a bargraph
    /// row (arrUpDown with their bars), and the meters beside them.
    /// </summary>
    public class VarControlDiv : Panel
    {
        public static int panelHeight = 26;

        public VarControl LeftSineWe = new VarControl("L");
        public VarControl RightSineWe = new VarControl("R");
        public VarControl[] arrUpDown = { new VarControl("1"), new VarControl("2") };
        public BarMetre[] arrBargraph = { new BarMetre(), new BarMetre() };
        public BarMetre LeftBarMetre = new BarMetre(), RightBarMetre = new BarMetre();
        public BarMetre LeftBargraph = new BarMetre(), RightBargraph = new BarMetre();

        public VarControlDiv()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.Controls.AddRange(new Control[] { LeftSineWe, RightSineWe });
            Controls.Add(flow);
            Height = panelHeight;
        }

        /// <summary>
        /// The bargraph row: field r of the frame to the first bar and its channel, field r1 to
        /// the second; r0 (when inside the frame) is the common zero subtracted from both.
        /// </summary>
        public void Bargraph(MonitorSectionObject owner, MonitorSectionObject mcs, string[] ss, int r, int r1, int sel, int r0)
        {
            int zero = r0 < ss.Length ? Convert.ToInt32(ss[r0]) : 0;
            int v = Convert.ToInt32(ss[r]) - zero, v1 = Convert.ToInt32(ss[r1]) - zero;
            arrUpDown[0].Show(v);
            arrUpDown[1].Show(v1);
            MonitorSectionObject.CalcAngleValue(owner, arrBargraph[0].VBarMetro, v.ToString());
            MonitorSectionObject.CalcAngleValue(owner, arrBargraph[1].VBarMetro, v1.ToString());
        }

        /// <summary>
        /// A bar whose value passed its legend's top shows red.
        /// </summary>
        public void BargraphCheckForExceed(MonitorSectionObject mcs)
        {
            for (int i = 0; i < arrBargraph.Length; i++)
                arrBargraph[i].BackColor = arrUpDown[i].angleOldValue > arrBargraph[i].VBarMetro.LegendMax ? Color.IndianRed : SystemColors.Control;
        }
    }

    /// <summary>
    /// An item of a message-code panel; Type is its kind's name (ItemType).
    /// </summary>
    public class ActiveItemPanel
    {
        public enum ItemType { D, M, C }

        public string name;
        public string Type;
    }

    /// <summary>
    /// A command of a panel: its name, and the button (or check box) that gives it.
    /// </summary>
    public class CommandObject
    {
        public string cmdname;
        public Button btn;
        public CheckBox chk;

        public CommandObject(string name, Button b)
        {
            cmdname = name;
            btn = b;
        }
    }

    /// <summary>
    /// The commands of a group: their objects, their panels and the group's other panels.
    /// </summary>
    public class CommandsObjectStructure
    {
        public CommandObject[] arrCmd;
        public CommandPanel[] arrPnl;
        public ActivePanel[] arrActPnl;

        public CommandsObjectStructure(CommandPanel[] pnl, ActivePanel[] act)
        {
            arrPnl = pnl ?? new CommandPanel[0];
            arrActPnl = act ?? new ActivePanel[0];
            arrCmd = new CommandObject[arrPnl.Length];
            for (int i = 0; i < arrPnl.Length; i++)
                arrCmd[i] = new CommandObject(arrPnl[i].name, arrPnl[i].button);
        }
    }

    /// <summary>
    /// The user's choices kept in the registry (HKCU\Software\belberia); a missing one is "".
    /// </summary>
    public static class RegistryMode
    {
        public static string keyHamburgerMenuCommandsMode = "CommandsMode";
        public static string keyHamburgerMenuCommandsLayoutVertical = "Vertical";
        public static string keyHamburgerMenuCommandsLayoutHorizontal = "Horizontal";

        public static string Retrieve(string key)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\belberia"))
                    return rk == null ? "" : Convert.ToString(rk.GetValue(key, ""));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Month names of the monitor log's folders, by month number.
    /// </summary>
    public enum BPMonths
    {
        January = 1, February, March, April, May, June, July, August, September, October, November, December
    }

    public static class StringExtensions
    {
        /// <summary>
        /// The number the text holds (invariant culture).
        /// </summary>
        public static double ToDouble(this string str)
        {
            return double.Parse(str.Trim(), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A dictionary of a monitor description: value to text.
    /// </summary>
    public class Diz
    {
        public string name;
        public string[] names;

        public Diz(string name, string[] names)
        {
            this.name = name;
            this.names = names;
        }
    }

    /// <summary>
    /// Commands a section cycles through, one a round, each feeding the sub-section of its index.
    /// </summary>
    public class Multiplexer
    {
        public string[] arrCmd;

        public Multiplexer(string[] arrCmd)
        {
            this.arrCmd = arrCmd;
        }
    }

    /// <summary>
    /// Splits one monitor answer into values at separator; splitIndex is the first one kept.
    /// </summary>
    public class Demultiplexer
    {
        public char[] separator;
        public int splitIndex;

        public Demultiplexer(string sep, int splitIndex)
        {
            separator = string.IsNullOrEmpty(sep) ? new char[] { ',' } : sep.ToCharArray();
            this.splitIndex = splitIndex;
        }
    }
}
