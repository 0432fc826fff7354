/*
 * A tab control that hosts monitor sections, passes incoming command answers on to the sections
 * that are shown, and builds a semicolon-separated log file with one row per command round. Init
 * adds an empty first tab page, then every section's named panel, and a description panel for each
 * section flagged visible, keeping the indices of those shown sections in arrShownIndex. Most
 * accessors act only on arrShownIndex[0], the first shown section. Values are passed on only while
 * isRunning is true. LogStart opens the file and puts the header into sbLog, SetValue adds a row
 * when a round's last answer arrives, LogWrite writes the gathered text, and LogStop closes the
 * file.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;


namespace belberia
{
    public class MonitorObject : System.Windows.Forms.TabControl
    {
        public MonitorSectionObject[] arrMonitorSection;

        /// <summary>
        /// Indices into arrMonitorSection of the sections that got a description panel, in
        /// ascending order.
        /// </summary>
        private int[] arrShownIndex;

        private BPEhMonitorDataEventHandler py;
        private BPEhMonitorDataEventArgs mdea;

        private ControlControlDelegate myControlAddControlCallback;
        private ControlDoDelegate myControlClearCallback;

        /// <summary>
        /// Tab index minus one, since tab 0 is the empty page that Init adds first.
        /// </summary>
        public int selectedTabIndex;

        public bool isRunning;

        // Log
        protected StringBuilder sbLog;
        /// <summary>
        /// Null while no log file is open; SetValue adds rounds to the log only when it is not
        /// null.
        /// </summary>
        private StreamWriter swLog;
        private string fullLogPath;
        public AutoResetEvent waitLogEvent;
        /// <summary>
        /// Set once by LogInit and never reset; it is the base for the file name's elapsed time and
        /// for the Total(s) column.
        /// </summary>
        private DateTime dateTimeInit;

        /// <summary>
        /// LogStart sets this to the lowest index of a non-group section with isLog, or to the last
        /// index when there is none.
        /// </summary>
        private int lastMonitorIndexInCommandRound;

        int dbInt;
        string[] dbArrStr;

        MonitorSectionObject selectedSubSection;

        public MonitorObject(MonitorSectionObject[] arrMS)            
        {
            arrMonitorSection = arrMS;
            Init();
            
        }
        /// <summary>
        /// Init is not run here, so arrMonitorSection, arrShownIndex and the log state stay unset.
        /// </summary>
        public MonitorObject()
        {
        }
        public event BPEhMonitorDataEventHandler MonitorSelectionData;
        /// <summary>
        /// The event is raised only when at least one handler is attached.
        /// </summary>
        protected virtual void OnMonitorSelection(BPEhMonitorDataEventArgs mdEA)
        {
            if (MonitorSelectionData != null)
            {
                MonitorSelectionData(this, mdEA);
            }
        }
        private void Init()
        {
            myControlAddControlCallback = new ControlControlDelegate(ControlAddControl);
            Dock = DockStyle.Fill;
            Location = new System.Drawing.Point(202, 39);
            SelectedIndex = 0;
            Size = new System.Drawing.Size(300, 464);
            SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            Padding = new System.Drawing.Point(0, 0);
            TabIndex = 0;
            // This empty page is tab 0, which is why tab indices are reduced by one when mapped to
            // sections.
            ControlAddControl(this, new TabPage());
            Controls[0].Dock = DockStyle.Fill;

            // Sized for all sections; only the shown ones' entries are kept below.
            arrShownIndex = new int[arrMonitorSection.Length];
            int j = 0;
            for (int i = 0; i < arrMonitorSection.Length; i++)
            {
                // Every section's named panel is added, whether or not the section is shown.
                Control obj = (Control)arrMonitorSection[i].GetNamedPanel();
                ControlAddControl(this, obj);
                
                if ((arrMonitorSection[i].isVisibleDescription==true) || (arrMonitorSection[i].isVisibleGeneric==true))
                {
                    ControlAddControl(this, arrMonitorSection[i].GetDescriptionPanel());
                    arrShownIndex[j] = i;
                    j++;

                }
            }
            // Trims the array to the shown sections; with four sections where only 1 and 3 are
            // flagged visible, it becomes {1, 3}. With none shown it is empty, and every accessor
            // that reads arrShownIndex[0] throws IndexOutOfRangeException.
            Array.Resize(ref arrShownIndex, j);
            LogInit();
        }

        #region ControlCommunication
        /// <summary>
        /// Called from another thread, it goes through Invoke so that the add runs on the parent's
        /// own thread.
        /// </summary>
        private void ControlAddControl(Control parent, Control child)
        {
            if ((parent.InvokeRequired != true))
            {
                parent.Controls.Add(child);
                parent.Refresh();
            }
            else
            {
                parent.Invoke(myControlAddControlCallback, parent, child);
            }
        }

        public string[] GetArrCommandsSelected()
        {
            return arrMonitorSection[arrShownIndex[0]].GetArrStrCommand();
        }

        public int[] GetArrCommandsLinesSelected()
        {
            return arrMonitorSection[arrShownIndex[0]].GetArrIntLine();
        }

        /// <summary>
        /// Returns null when the first shown section reports zero items; otherwise it returns one
        /// demultiplexed line number for each item, in item order.
        /// </summary>
        public int[] GetDemultiplexedItems()
        {
            int idem = arrMonitorSection[arrShownIndex[0]].GetIntDemultiplexedItems();
            if (idem == 0)
                return null;
            int[] rIdem = new int[idem];

            for (int i = 0; i < idem; i++)
            {
                rIdem[i] = arrMonitorSection[arrShownIndex[0]].GetArrIntDemultiplexedLine(i);
            }
            return rIdem;
        }

        public string[] GetDemultiplexSelected(int indexDemulti, string str)
        {
            return arrMonitorSection[arrShownIndex[0]].GetArrCommandsDemultiplex(indexDemulti, str);
        }
        public bool IsMultiplexed()
        {
            return arrMonitorSection[arrShownIndex[0]].isMultiplex == 1;
        }
        public void SetMultiplexedValue(int indexCmd, string ansCmd, int tick, int sRate)
        {
            // When the first shown section has no visible description, the loop keeps waiting
            // until it reports a nonzero multiplexed section index, and then passes its
            // multiplexedIndexGroup along with the value.
            if (isRunning == true)
                if (arrMonitorSection[arrShownIndex[0]].isVisibleDescription == false)
                {
                    while (arrMonitorSection[arrShownIndex[0]].GetIndexMultiplexedSections() == 0) ;
                    arrMonitorSection[arrShownIndex[0]].SetMultiplexedValue(indexCmd, ansCmd, arrMonitorSection[arrShownIndex[0]].multiplexedIndexGroup, tick, sRate);
                }
                else
                {
                    arrMonitorSection[arrShownIndex[0]].SetMultiplexedValue(indexCmd, ansCmd, tick, sRate);
                }
        }

        public void SetSampleRate(int val)
        {
            if (isRunning == true)
                arrMonitorSection[arrShownIndex[0]].SetSampleRate(val);
        }

        /// <summary>
        /// Every shown section receives the value. With five selected commands, an answer with sel
        /// 4 ends the round and adds its row to the log.
        /// </summary>
        public void SetValue(int sel, string str, int tick, int sRate)
        {
            if (isRunning == true)         
                for (int i = 0; i < arrShownIndex.Length; i++)
                    arrMonitorSection[arrShownIndex[i]].SetValue(sel, str, tick, sRate);
            // The answer to the round's last command completes the round's line of the log.
            if (isRunning == true && swLog != null && sel == GetArrCommandsSelected().Length - 1)
                LogRound(tick);
        }

        public void SetValues(int cmdSel, string[] arrstr, int tick, int sRate)
        {
            if (isRunning == true)            
                arrMonitorSection[arrShownIndex[0]].SetValues(cmdSel, arrstr, tick, sRate);
        }

        public void Start_Plot()
        {
            for (int i = 0; i < arrShownIndex.Length; i++)
                arrMonitorSection[arrShownIndex[i]].Start_Plot();
        }

        public void Stop_Plot()
        {
            for (int i = 0; i < arrShownIndex.Length; i++)
                arrMonitorSection[arrShownIndex[i]].Stop_Plot();
        }

        /// <summary>
        /// True only when the first shown section is both in plot graph state and has plotting
        /// switched on.
        /// </summary>
        public bool IsPlotSelected()
        {
            return ((arrMonitorSection[arrShownIndex[0]].boardGraphState == MonitorSectionObject.GraphState.plot) && (arrMonitorSection[arrShownIndex[0]].boardPlotState == MonitorSectionObject.PlotState.on));
        }

        #endregion

        private void tabMonitor_Selected(object sender, TabControlEventArgs e)
        {
            // Selecting tab 0, the empty page, gives -1, and the next line then throws
            // IndexOutOfRangeException.
            selectedTabIndex = ((TabControl)sender).SelectedIndex - 1;
            selectedSubSection = arrMonitorSection[arrShownIndex[selectedTabIndex]];
        }
        private void tabMonitor_Selecting(object sender, TabControlCancelEventArgs e)
        {
        }


        #region Log

        private void LogInit()
        {
            // Init of Log
            sbLog = new StringBuilder();
            swLog = null;
            waitLogEvent = new AutoResetEvent(false);            
            fullLogPath = "";
            // Construction time, because Init calls this method.
            dateTimeInit = DateTime.Now;

        }

        public void LogStart()
        {
            // In case log is activated, a new log file is created
            DateTime dateTime = DateTime.Now;
            // Builds the folder log/YYYY/MM Name/DD_HH from the current time, where Name is the
            // BPMonths name of the month number.
            string monthInitTimePathLog = @"log/" + dateTime.Year.ToString().PadLeft(4, '0') + @"/" +
                                    dateTime.Month.ToString().PadLeft(2, '0') + " " + ((BPMonths)dateTime.Month).ToString() +
                                    "/" + dateTime.Day.ToString().PadLeft(2, '0') +
                                    "_" + dateTime.Hour.ToString().PadLeft(2, '0');
            if (!Directory.Exists(monthInitTimePathLog))
            {
                Directory.CreateDirectory(monthInitTimePathLog);
            }
            TimeSpan ts = dateTime - dateTimeInit;
            
            // The file name uses the day and hour of dateTimeInit plus the time elapsed since
            // then. For example, a start 1 h 2 min 3.004 s after 09:00 on day 05 gives
            // 05_09_00.01.02.03.004.csv.
            fullLogPath = monthInitTimePathLog + @"\" + dateTimeInit.Day.ToString().PadLeft(2, '0')+"_"
                + dateTimeInit.Hour.ToString().PadLeft(2, '0') + "_" + ts.ToString("dd\\.hh\\.mm\\.ss\\.fff") + ".csv";

            // With append set to false, an existing file of the same name is overwritten.
            swLog = new StreamWriter(fullLogPath, false);
            sbLog.Length = 0;

            lastMonitorIndexInCommandRound = arrMonitorSection.Length - 1;

            // Header columns go from the last section to the first. A non-group section with isLog
            // adds a name[unit] column, and a group adds its non-group isLog sub-sections in
            // forward order, with nested groups skipped. LogRound follows the same order, so its
            // values line up with these columns.
            for (int i = arrMonitorSection.Length - 1; i >= 0; i--)
            {
                if (
                        !(arrMonitorSection[i] is MonitorSectionGroupObject)
                    )
                {
                    if (arrMonitorSection[i].isLog)
                    {
                        sbLog.Append(arrMonitorSection[i].GetMonitorValueName() + "[" + arrMonitorSection[i].GetMonitorValueUnit() + "];");
                        lastMonitorIndexInCommandRound = i;
                        }
                } else
                {
                    MonitorSectionGroupObject mSGO = ((MonitorSectionGroupObject)arrMonitorSection[i]);
                    for (int j=0; j<mSGO.arrSubSections.Length; j++)
                    {
                        if (
                          !(mSGO.arrSubSections[j] is MonitorSectionGroupObject)
                        )
                        {
                            if (mSGO.arrSubSections[j].isLog)
                                sbLog.Append(mSGO.arrSubSections[j].GetMonitorValueName() + "[" + mSGO.arrSubSections[j].GetMonitorValueUnit() + "];");
                        }
                    }
                }
            }

            // Section 0 gets one more column here, whatever its isLog flag is.
            sbLog.Append(arrMonitorSection[0].GetMonitorValueName() + "[" + arrMonitorSection[0].GetMonitorValueUnit() + "];");
            sbLog.Append("Total(s);");
            sbLog.Append("Monitor(ms);");
            // The header ends with a line break, so the first row starts on a new line.
            LogAddLine("");
        }

        /// <summary>
        /// A round's line: the values of the sections in the header's columns, section 0's once
        /// more, the seconds since construction and the round's monitor time (ms).
        /// </summary>
        private void LogRound(int tick)
        {
            // Rounds add no line break of their own; LogWrite ends the gathered text with one.
            for (int i = arrMonitorSection.Length - 1; i >= 0; i--)
            {
                if (!(arrMonitorSection[i] is MonitorSectionGroupObject))
                {
                    if (arrMonitorSection[i].isLog)
                        LogAdd(arrMonitorSection[i].GetMonitorValue() + ";");
                }
                else
                {
                    MonitorSectionGroupObject mSGO = ((MonitorSectionGroupObject)arrMonitorSection[i]);
                    for (int j = 0; j < mSGO.arrSubSections.Length; j++)
                        if (!(mSGO.arrSubSections[j] is MonitorSectionGroupObject) && mSGO.arrSubSections[j].isLog)
                            LogAdd(mSGO.arrSubSections[j].GetMonitorValue() + ";");
                }
            }
            LogAdd(arrMonitorSection[0].GetMonitorValue() + ";");
            // Seconds with three decimals in the invariant culture, so the decimal separator is
            // always a point, as in 12.345.
            LogAdd((DateTime.Now - dateTimeInit).TotalSeconds.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + ";");
            LogAdd(tick + ";");
        }

        public void LogStop()
        {
            // At the end of evet, log is turned off and its file is closed
            sbLog.Length = 0;
            if (swLog != null)
            {
                swLog.Close();
                swLog = null;
            }
            
        }

        /// <summary>
        /// Throws NullReferenceException when no log is open, because swLog is null before LogStart
        /// and after LogStop.
        /// </summary>
        public void LogWrite()
        {
            // String Builder of monitor test
            swLog.WriteLine(sbLog);
            sbLog.Length = 0;
        }

        // Logger
        private void LogAdd(string str)
        {
            sbLog.Append(str);
        }

        private void LogAddLine(string str)
        {
            sbLog.AppendLine(str);
        }

        public void SetLogFolder(string str)
        {
            // LogStart replaces this value with a path it builds itself.
            fullLogPath =str;
        }
        #endregion

        /// <summary>
        /// Sections are searched in array order; the first non-null match is returned, or null when
        /// no section has one.
        /// </summary>
        public MonitorSectionObject GetObjectGroupId(string mName)
        {
            MonitorSectionObject ret;
            for (int i = 0; i < arrMonitorSection.Length; i++)
            {
                ret = arrMonitorSection[i].GetObjectGroupId(mName);
                if (ret != null)
                    return ret;
            }
            return null;
        }
        public DescriptionPanel GetObjectDescriptionName(string desName)
        {
            DescriptionPanel ret;
            for (int i = 0; i < arrMonitorSection.Length; i++)
            {
                ret = arrMonitorSection[i].GetObjectDescriptionName(desName);
                if (ret != null)
                    return ret;
            }
            return null;
        }
        public Object GetObjectFromName(string objName)
        {
            object ret;
            for (int i = 0; i < arrMonitorSection.Length; i++)
            {
                ret = arrMonitorSection[i].GetObjectFromName(objName);
                if (ret != null)
                    return ret;
            }
            return null;
        }
    }
}
