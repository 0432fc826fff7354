/*
 * Writes a text log to one file. Start opens the file, writes the optional header and records the
 * start time, and Stop writes the optional footer and closes it. Header and Body write raw text
 * and call Start themselves if the log is closed. Add and AddLine write only while the log is
 * open, putting elapsed ticks in front of the text. AddLine also echoes each line to the debug
 * output with the time in seconds, and every write is flushed at once.
 */
using System;
using System.Text;
using System.IO;

namespace belberia
{
    public class Log
    {
        // **** Memeber by reference
        System.Text.StringBuilder sbLog;
        /// <summary>
        /// swLog wraps fs, and closing swLog in Stop also closes fs.
        /// </summary>
        StreamWriter swLog;
        FileStream fs;

        /// <summary>
        /// True between Start and Stop; while it is false, Add and AddLine drop their text, but
        /// Header and Body call Start first.
        /// </summary>
        private bool logIsActive;
        string fullLogPath;
        /// <summary>
        /// Keeps the path built in the constructor, so each Start derives fullLogPath from it again
        /// instead of adding one stamp suffix after another.
        /// </summary>
        string preLogPath;
        string primaRiga;
        string ultimaRiga;
        bool tickStampEnable;
        /// <summary>
        /// Set in Start once the header is written; Add and AddLine measure elapsed ticks from it.
        /// </summary>
        DateTime logDateTimeInit;
        int tickTimestampScaling;
        string tickTimestampFormat;
        string line;
        string dbStr;

        
        // Le funzioni di aggiunta: se sono False non sono attivi, se sono True posso aggiungere informazioni.

        public Log(string logFolder, string logFileName, string primariga, string ultimariga, bool tickStampEn)
        {
            // *** Variabile privata
            logIsActive = false;

            // *** L'header e il footer
            this.primaRiga = primariga;
            this.ultimaRiga = ultimariga;

            // ***** Abilito la stampa dei TickStamp
            tickStampEnable = tickStampEn;


            // The folder and name are joined with a backslash, e.g. "logs" and "run.txt" give
            // "logs\run.txt".
            fullLogPath = logFolder + "\\" + logFileName;
            preLogPath = fullLogPath;

            if (logIsActive == false)
            {
                sbLog = new System.Text.StringBuilder();
                tickTimestampScaling = 60;
                tickTimestampFormat = "000," +
                                      "000," +
                                      "000," +
                                      "000";
            }
        }


        /// <summary>
        /// A log with no header, footer or time stamp, written through Header and Body.
        /// </summary>
        public Log(string logFolder, string logFileName) : this(logFolder, logFileName, null, null, false)
        {
        }


        // *** Result Init
        public void Init()
        {
            sbLog = new System.Text.StringBuilder();
        }


        /// <summary>
        /// Header and Body write the text as it is, starting the log on the first call.
        /// </summary>
        public void Header(string str)
        {
            Write(str);
        }

        public void Body(string str)
        {
            Write(str);
        }

        private void Write(string str)
        {
            if (logIsActive == false)
                Start();
            // Flushing after each write puts the text in the file even if Stop is never called.
            swLog.Write(str);
            swLog.Flush();
        }



        // *** Result Start
        public void Start()
        {
            // Start does nothing when the log is already open, so a second call keeps the same
            // file.
            if (logIsActive == false)
            {

                String tickStampString = preLogPath;
                // With stamping on, the name gets "_" plus the current time as minutes counted
                // from the DateTime tick origin (Ticks / TicksPerMinute), formatted with the
                // pattern below, so the name changes over time.
                if (tickStampEnable != false)
                {
                    String timeInit, nextFileName2;
                    DateTime currTime;

                    timeInit = tickTimestampFormat;
                    currTime = DateTime.Now;
                    long currenttick = DateTime.Now.Ticks;

                    double d_extracted_ticks_in_1_minute = (double)(currenttick) / (double)(TimeSpan.TicksPerMinute);

                    timeInit = ((d_extracted_ticks_in_1_minute).ToString("00000" + "."
                                                                         + "00000" + "."
                                                                         + "00000"));

                    tickStampString += "_" + timeInit;
                } fullLogPath = tickStampString;
            }



            // *** Start Logging ONLY if false
            if (logIsActive == false)
            {
                // FileMode.Create truncates an existing file, so restarting without a stamp
                // overwrites the earlier log; FileShare.None keeps other handles from opening it
                // while it is in use.
                fs = File.Open(fullLogPath, FileMode.Create, FileAccess.Write, FileShare.None);
                // The parameterless UTF8Encoding writes no byte order mark.
                swLog = new StreamWriter(fs, new UTF8Encoding());

                if (primaRiga != null)
                {
                    swLog.Write(primaRiga);
                    swLog.Flush();
                }

                // Taken after the header is written, so the offsets count from the moment the file
                // is ready.
                logDateTimeInit = DateTime.Now;

                logIsActive = true;
            }
        }


        public void Stop()
        {
            // Stop on a closed log does nothing; afterwards Header or Body opens the file again
            // through Start.
            if (logIsActive == true)
            {
                if (ultimaRiga != null)
                {
                    swLog.Write(ultimaRiga);
                    swLog.Flush();
                }
                swLog.Close();
                logIsActive = false;
            }
        }

        public void Add(String str)
        {
            if (logIsActive == true)
            {
                long currenttick = DateTime.Now.Ticks;


               


                // Elapsed ticks since Start, where one tick is 100 ns; e.g. 1.5 s gives
                // "15000000", padded on the left to 20 characters.
                String timeRIGA = (DateTime.Now - logDateTimeInit).Ticks.ToString();
                String dbStr;
                 

                dbStr = (timeRIGA.PadLeft(20) + str);
                
                String line;
                // Only the first line carries the stamp; further lines of a multi-line str are
                // written as they are.
                using (StringReader reader = new StringReader(dbStr))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        
                        swLog.WriteLine(line);
                    }
                }



                swLog.Flush(); 
            }
        }


        public void AddLine(string str)
        {
            if (logIsActive == false)
                return;

            // A null or empty string yields no lines from the reader, so nothing is written.
            if (str == null)
                str = "";

            String line;
            String s;

            s = str;

            using (StringReader reader = new StringReader(s))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    String lcdStr;
                    int pos1, pos2;

                    sbLog.Clear().Append(Environment.NewLine + line);

                    long currenttick = DateTime.Now.Ticks;

                    String dbStr;
                    // Unlike Add, every line here gets its own stamp, joined to the text with " :
                    // ".
                    dbStr = ((currenttick - logDateTimeInit.Ticks).ToString() + " : " + line);


                    swLog.WriteLine(dbStr);

                    // For the debug copy, the tick count before " : " becomes seconds, e.g.
                    // 25000000 gives 2.5, written with the current culture's decimal sign.
                    String extractedDbStr = dbStr.Substring(0, dbStr.IndexOf(" : "));
                    double d_extractedDbStr = Int64.Parse(extractedDbStr);
                    double d_extractedDbStr2 = (d_extractedDbStr) / (TimeSpan.TicksPerSecond);
                    dbStr = dbStr.Replace(extractedDbStr, d_extractedDbStr2.ToString());

                    swLog.Flush();


                    int pos = dbStr.IndexOf("BarraPrd");
                    if (pos >= 0)
                    {
                        // BarraPrd ID 50
                        pos1 = (dbStr).IndexOf("BarraPrd ID") + "BarraPrd ID".Length + 1;
                        // The value is the text between "BarraPrd ID " and the next ':', e.g.
                        // "BarraPrd ID 50: ok" gives "50"; if no ':' follows, nothing is printed.
                        pos2 = (dbStr).IndexOf(":", pos1);

                        lcdStr = (pos2 > pos1) ? dbStr.Substring(pos1, pos2 - pos1) : null;


                        if (lcdStr != null)
                        {
                            System.Diagnostics.Debug.WriteLine("                lcdNumber = " + lcdStr);
                        }
                    }




                    // The debug line starts with Start's absolute tick count, which is the same
                    // for every line of one session.
                    dbStr = ((logDateTimeInit.Ticks.ToString()) + " - " + dbStr);

                    System.Diagnostics.Debug.WriteLine(dbStr);
                }
            }
        }


    }





}
