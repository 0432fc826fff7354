/*
 * Finds and holds the serial port settings the program connects with. The constructor either takes
 * defaults or runs a device search. That search picks a port name and, for a few port names, sets
 * hardware features and a D-Flash environment variable. The port name, line settings and status
 * are static, so every instance shares one set, and a NoFreeSerialPort status set by any instance
 * makes later constructors skip detection. Callers then read the settings through getters and
 * replace them with setPortname, setPortnameSM or ChangePortname, each of which also moves the
 * status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Text;
using System.Management;
using Ionic.Zip;

namespace belberia
{
    public class SerialPortContainer
    {
        /// <summary>
        /// Records where the current settings came from. setDefaults, setPortnameSM, both
        /// setPortname overloads, ChangePortname and SetNoFreeSerialPort each set one of these
        /// values.
        /// </summary>
        public enum tStatus
        {
            Unknown = 0,
            WithoutSerialPort,
            Default,
            Retrieved,
            Changed,
            Saved,
            NoFreeSerialPort
        };

        private string[] systemPortNames;
        private string[] helpArr;
        private int numSerialPorts;
        private string intelPortName;

        /// <summary>
        /// Starts as Unknown, which lets setPortnameSM move it to Retrieved.
        /// </summary>
        private static tStatus status;
        private static tPortStatusGsm gsmStatus;

        private static string portName;
        private static string savedPortName;
        private static int baudRate;
        private static Parity parity;
        private static int dataBits;
        private static StopBits stopBits;

        private SetStringDelegate SetPortNameWithDelay;

        public StringBuilder dbLogStart;


        public SerialPortContainer(string rootDir, bool portInfoEnabled)
        {
            SetPortNameWithDelay = new SetStringDelegate(setPortnameSM);

            // Because status is static, this is true only after some instance called
            // SetNoFreeSerialPort. The new instance then leaves every shared setting as it was.
            if (IsNoFreeSerialPort())
            {
                status = tStatus.NoFreeSerialPort;
            }
            else
            {
                if (portInfoEnabled)
                {
                    systemPortNames = System.IO.Ports.SerialPort.GetPortNames();
                    // A single entry that is the dummy port counts as no real port, so the 19200
                    // 8E1 defaults apply. Otherwise portName keeps whatever value it had.
                    if (systemPortNames.Length == 1 && systemPortNames[0].Equals(PortDataBase.GetDummyPort()))
                    {
                        setDefaults();
                    }
                }
                else if (SerialDeviceSearch(rootDir) == false)
                {
                    // Reached when neither a USB serial device nor the NASerial feature was found.
                    setDefaults();
                }
            }
        }


        /// <summary>
        /// Returns true when a Plug and Play device whose name contains "USB Serial Port" exists,
        /// or on the NASerial path, which chooses the Telit port.
        /// </summary>
        private bool SerialDeviceSearch(string rootDir)
        {
            // b records whether any USB serial device was seen. The returned result also counts
            // the NASerial path.
            bool b = false;
            int i;
            int idx;
            string tempStr;
            List<string> list = new List<string>();
            const string strUsb = "USB Serial Port";
            const string devTelit = "Telit GE863-PRO3";
            const string telitPortName = "COM6";

            // PC independent
            XmlNASerial xmlNA = new XmlNASerial("");
            bool naSerial = xmlNA.GetFeatureNASerial();
            // NASerial skips device detection and takes the Telit port COM6 directly, so the Telit
            // branch near the end also runs.
            if (naSerial)
            {
                HwFeatureHandling.CurrentAvailableFeatures.UseGsmProfileExt = true;
                portName = telitPortName;

                if (HwFeatureHandling.CurrentAvailableFeatures.IsDualErcv2Display == true)
                {
                    // Dual-display hardware gets the notice through NotifyMessageAX33; other
                    // hardware gets it through NotifyMessage.
                    sMessageHandling.NotifyMessageAX33("USB Serial Port (Telit)", 43, 18, 26, 20, 2);
                }
                else
                {
                    sMessageHandling.NotifyMessage("USB Serial Port (Telit)");
                }
            }
            else
            {
                // Queries every Plug and Play entity through WMI. Each one whose name contains
                // "USB Serial Port", such as "USB Serial Port (COM4)", is kept for the matching
                // below.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from WIN32_PnPEntity");

                try
                {
                foreach (ManagementObject share in searcher.Get())
                {
                    string s = Convert.ToString(share.GetPropertyValue("Name"));
                    if (s.Contains(strUsb))
                    {
                        // driver is installed
                        list.Add(s);
                        b = true;
                    }
                }
                }
                catch (NotImplementedException)
                {
                    // No WMI here: the USB serial devices are the system's ttyUSB/ttyACM ports.
                    foreach (string name in System.IO.Ports.SerialPort.GetPortNames())
                    {
                        // Names are wrapped as "USB Serial Port (name)" so they match the strings
                        // the multi-port search builds from port names.
                        if (name.Contains("ttyUSB") || name.Contains("ttyACM"))
                        {
                            list.Add(strUsb + " (" + name + ")");
                            b = true;
                        }
                    }
                }
            }

            if (b == true)
            {
                systemPortNames = System.IO.Ports.SerialPort.GetPortNames();
                numSerialPorts = systemPortNames.Length;
                i = 0;
                if (numSerialPorts > 0)
                {
                    helpArr = new string[numSerialPorts];
                    foreach (string str in systemPortNames)
                    {
                        helpArr[i++] = str;
                    }

                    // With one port, that port is taken without checking the device list.
                    if (numSerialPorts == 1)
                    {
                        // single port
                        portName = helpArr[0];
                    }
                    else
                    {
                        // multiple ports: sorting according to port names in order to get the physically connected port
                        Array.Sort(helpArr);
                        // Every sorted port is tried, and the inner break only leaves the device
                        // list, so the last matching port wins. With COM1, COM3 and COM4, and
                        // devices on COM3 and COM4, portName ends as COM4. Sorting is by string,
                        // so COM10 comes before COM2. If nothing matches, portName keeps its
                        // earlier value.
                        for (i = 0; i < numSerialPorts; i++)
                        {
                            list.Sort();
                            foreach (string str in list)
                            {
                                tempStr = strUsb + " (" + helpArr[i] + ")";
                                if (str.Equals(tempStr))
                                {
                                    portName = helpArr[i];
                                    break;
                                }
                            }
                        }
                    }

                    // A chosen name equal to the Telit device name is replaced by the Telit port
                    // COM6 and turns on the extended GSM profile.
                    if (devTelit == portName)
                    {
                        HwFeatureHandling.CurrentAvailableFeatures.UseGsmProfileExt = true;
                        portName = telitPortName;
                    }

                    // The ArchTCMH database forces COM1, whatever port was found.
                    if (HwFeatureHandling.CurrentAvailableFeatures.DataBase == PortDataBase.ArchTCMH)
                    {
                        portName = "COM1";
                    }

                    // portList (systemPortNames[]) is already filled, but not portName
                    System.Console.WriteLine("portName = " + portName);
                    // Goes through setPortnameSM, so the status becomes Retrieved unless it is
                    // WithoutSerialPort or NoFreeSerialPort.
                    setPortnameSM(portName);
                }
            }
            else
            {
                // No USB serial device was seen. The NASerial path also ends here, because it
                // leaves b false.
                systemPortNames = null;
            }
            
            // These checks run on portName whether or not a device was found, so a name left from
            // an earlier setting can also trigger them.
            if (true == "COM5".Equals(portName))
            {
                HwFeatureHandling.CurrentAvailableFeatures.InitSerialPort = null;

                // Where is D-Flash path? -> setting into environment variable DFLASHBIN
                IntelPortDll.IntelPortClass dllObj = new IntelPortDll.IntelPortClass();
                // The path joins the directory the native Intel DLL reports with the D-Flash
                // subpath and file name.
                string strFilenameDFlash = dllObj.nativeGetPath() + CodeWordsCore.sgPathSubstringDFlashFile + 
                    CodeWordsCore.sgNameExtensionDFlashFile;

                // SET ENVIRONMENT VAR: mandatory for Intel CAN driver dll (dynamic linked library)
                Environment.SetEnvironmentVariable(CodeWordsCore.sgConstDFlashFile, strFilenameDFlash);
            }
            else if ("COM3".Equals(portName))
            {
                // Any exception here, including one from CheckIntelATM, is swallowed. Whatever
                // flags were set before the throw stay set.
                try
                {
                    Xml_YmURL xmlURL = new Xml_YmURL();
                    if (xmlURL.GetFAports())
                    {
                        HwFeatureHandling.CurrentAvailableFeatures.UseArchAtmYM = true;
                        HwFeatureHandling.CurrentAvailableFeatures.InitSerialPort = CheckIntelATM(rootDir);
                    }
                }
                catch
                { }
            }
            else if (telitPortName.Equals(portName))
            {
                HwFeatureHandling.CurrentAvailableFeatures.InitSerialPort = null;

                Xml_YmURL xmlURL = new Xml_YmURL();
                // Without FA ports, the Telit port uses the extended GSM profile.
                if (!xmlURL.GetFAports())
                {
                    HwFeatureHandling.CurrentAvailableFeatures.UseGsmProfileExt = true;
                }
            }

            return b || naSerial;
        }


        /// <summary>
        /// Acts only when the program directory's path contains the D-Flash subpath. It opens the
        /// first file Directory.GetFiles returns as a zip, extracts the D-Flash entry into the
        /// directory and points the environment variable at the extracted file. It returns the
        /// D-Flash file name even when nothing was extracted, and null for other directories. An
        /// empty directory makes sFiles[0] throw.
        /// </summary>
        private string CheckIntelATM(string rootDir)
        {
            if (rootDir.Contains(CodeWordsCore.sgPathSubstringDFlashFile))
            {
                string[] sFiles = Directory.GetFiles(rootDir);

                // load *.bin back from the loaded program and memorize it as a constant
                // rootDir is the path for the currently loaded program (*.hex)
                // path for *.bin can be concatenated 
                string oldBin = Environment.GetEnvironmentVariable("DFLASHBIN");

                using (ZipFile zip1 = ZipFile.Read(sFiles[0].ToString()))
                {
                    foreach (ZipEntry e in zip1)
                    {
                        if (true == e.FileName.Equals(CodeWordsCore.sgNameDFlashFile))
                        {
                            e.Extract(rootDir, ExtractExistingFileAction.OverwriteSilently);
                            Environment.SetEnvironmentVariable(CodeWordsCore.sgConstDFlashFile, Path.Combine(rootDir, e.FileName));
                        }
                    }
                }

                // not modified connecting to device -> error message
                if (oldBin == Environment.GetEnvironmentVariable("DFLASHBIN"))
                {
                    // An unchanged variable means no matching entry was extracted, or the same
                    // path was already set before.
                    sMessageHandling.NotifyMessage("- error load d-flash");
                }
                else
                {
                    sMessageHandling.NotifyMessage("+ load d-flash");
                }

                return CodeWordsCore.sgNameDFlashFile;
            }

            return null;
        }


        public string GetIntelPortName()
        {
            return intelPortName;
        }


        /// <summary>
        /// Fallback line settings: no port name, 19200 baud, 8 data bits, even parity and one stop
        /// bit. They stay until a setPortname or ChangePortname call replaces them.
        /// </summary>
        private void setDefaults()
        {
            status = tStatus.WithoutSerialPort;
            portName = null;
            baudRate = 19200;
            parity = Parity.Even;
            dataBits = 8;
            stopBits = StopBits.One;
        }


        /// <summary>
        /// Because status is static, every later instance and constructor sees this value until
        /// setPortname or ChangePortname overwrites it.
        /// </summary>
        public void SetNoFreeSerialPort()
        {
            MessageBox.Show("You need a free serial port!\nPlease configure the connection!", "No Free Serial Port Available", MessageBoxButtons.OK);
            status = tStatus.NoFreeSerialPort;
        }


        public bool IsNoFreeSerialPort()
        {
            return status == tStatus.NoFreeSerialPort;
        }


        public tPortStatusGsm getGsmStatus()
        {
            return gsmStatus;
        }


        public void setGsmStatus(tPortStatusGsm val)
        {
            gsmStatus = val;
        }


        public bool IsWithoutSerialPort()
        {
            return status == tStatus.WithoutSerialPort;
        }


        public string getPortname()
        {
            return portName;
        }


        public string GetSavedPortname()
        {
            return savedPortName;
        }



        public void setPortnameSM(string retrievedPortName)
        {
            // Keeps the two no-port states, so a retrieved name alone cannot clear them. The name
            // itself is stored either way.
            if ((status != tStatus.WithoutSerialPort) && (status != tStatus.NoFreeSerialPort))
            {
                status = tStatus.Retrieved;
            }
            portName = retrievedPortName;
        }


        /// <summary>
        /// Restores a full saved configuration, so savedPortName and portName become the same name.
        /// </summary>
        public void setPortname(string name, tPortStatusGsm sg, int bd, Parity par, int db, StopBits sb)
        {
            savedPortName = name;
            gsmStatus = sg;
            portName = name;
            baudRate = bd;
            parity = par;
            dataBits = db;
            stopBits = sb;
            status = tStatus.Saved;
        }


        /// <summary>
        /// Changes only the name; baud rate, parity, data bits and stop bits stay as they were.
        /// </summary>
        public void setPortname(string name)
        {
            status = tStatus.Default;
            portName = name;
        }


        /// <summary>
        /// The previous portName, not the saved one, becomes savedPortName, so GetSavedPortname
        /// then returns the port in use before the change. gsmStatus is left unchanged.
        /// </summary>
        public void ChangePortname(string name, int bd, Parity par, int db, StopBits sb)
        {
            savedPortName = portName;
            portName = name;
            baudRate = bd;
            parity = par;
            dataBits = db;
            stopBits = sb;
            status = tStatus.Changed;
        }


        public int getbaudRate()
        {
            return baudRate;
        }


        public Parity getParity()
        {
            return parity;
        }


        public int getDataBits()
        {
            return dataBits;
        }


        public StopBits getStopBits()
        {
            return stopBits;
        }


        /// <summary>
        /// Null when the constructor found no free serial port, or when the device search found no
        /// USB serial device.
        /// </summary>
        public string[] getSystemPortNames()
        {
            return systemPortNames;
        }
    }
}
