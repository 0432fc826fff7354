/*
 * Lists serial ports through the WMI Win32_SerialPort class, or through the system port list when
 * WMI throws NotImplementedException. Each port whose Description contains a search-table entry
 * becomes a ComPortDescriptor that takes its driver text and port type from the same table index.
 * Analize calls GetComPortScope, keeps the result in arrComPort and sets the flags that
 * NoSerialPort reports. SetPortName checks the chosen port name against the same port source,
 * SetPortNameRetrieved stores it unchecked, and SetGsmStatus tags matching entries with a status
 * that GetGsmStatus later reads. Analize must run first, or the status and count methods return
 * only defaults.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;

namespace belberia
{
    public class SerialPortMgmt
    {
        /// <summary>
        /// Static, so it is shared by all instances: each constructor call overwrites it, and the
        /// last instance built decides its value.
        /// </summary>
        public static String piBusyComPort; // If busy, it is forced here in InitMessageTread
        /// <summary>
        /// Set only by Analize. It is null before the first scan and after a scan that finds
        /// nothing, which is why the GSM methods check it for null.
        /// </summary>
        public ComPortDescriptor[] arrComPort;
        /// <summary>
        /// Matched case-insensitively as a substring of a WMI port Description, and the lowest
        /// matching index wins.
        /// </summary>
        static string[] arrSearchRegex;
        static string[] arrVidDriver;
        static string[] arrPortType;

        static SerialPortMgmt()
        {
            piBusyComPort = "";

            // Search texts, driver descriptions and port types share the same index
            arrSearchRegex = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

            arrVidDriver = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

            // Enum.Parse in the scan methods turns these strings back into tPortType values.
            // Several entries repeat a type, so different search entries can give the same type.
            // Its length must equal that of the other two tables, because one index reads all
            // three.
            arrPortType = new string[]
            {
                tPortType.True_Serial.ToString(),
                tPortType.USB_FTDI.ToString(),
                tPortType.USB_FTDI.ToString(),
                tPortType.USB_Prolific.ToString(),
                tPortType.USB_Prolific.ToString(),
                tPortType.GSM_modem_Siemens.ToString(),
                tPortType.USB_ATEN.ToString(),
                tPortType.PCI_serial.ToString(),
                tPortType.USB_Brainboxes.ToString(),
                tPortType.USB_Brainboxes.ToString(),
                tPortType.USB_Spansion.ToString(),
                tPortType.PCI_Express_Legacy_COM_Port.ToString(),
                tPortType.USB_Sontheim.ToString(),
                tPortType.USB_CH340.ToString(),
                tPortType.PCI_serial.ToString()
            };
        }

        /// <summary>
        /// Writes the shared static field, so the value every other instance sees changes too.
        /// </summary>
        public SerialPortMgmt ( String piReservedComPort )
        {
            piBusyComPort = piReservedComPort;
        }
        
        // If no parameters then piBusyComPort is unknown and we try to find searchable units
        public SerialPortMgmt()
        {
            piBusyComPort = "";
        }

        /// <summary>
        /// Set by either scan method to the number of descriptors it built. It keeps its old value
        /// when a scan returns null.
        /// </summary>
        private int numValidPorts;

        // Returns Number of valid serial ports found in Analize
        public int GetNumSerialPorts()
        {
            return numValidPorts;
        }

        /// <summary>
        /// Set to true by Analize when the scan returns null or an empty array, and false
        /// otherwise.
        /// </summary>
        private bool noSerialPorts;
        private bool atLeastOneActiveSerialPort;

        private String portName;

        public String GetPortName()
        {
            return portName;
        }

        /// <summary>
        /// Accepts the name only if it exactly matches a WMI DeviceId (without WMI: a system port
        /// name), with case counting. Otherwise portName becomes null, so GetPortName must be
        /// checked for null.
        /// </summary>
        public void SetPortName(String str)
        {
            try
            {
		    // Each call opens a new connection to the default scope rather than reusing one.
		    System.Management.ManagementScope xserv = new System.Management.ManagementScope();
		    xserv.Connect ();
		    System.Management.ManagementClass mc = new System.Management.ManagementClass ( xserv, new System.Management.ManagementPath( "Win32_SerialPort" ), new System.Management.ObjectGetOptions () );
		    System.Management.ManagementObjectCollection coll = mc.GetInstances();
            // Stops at the first equal DeviceId. The comparison is ordinal and case-sensitive, so
            // "com3" does not match "COM3".
            foreach (System.Management.ManagementObject serialPortObject in coll) {
			    String deviceId = System.Convert.ToString( serialPortObject.Properties["DeviceId"].Value );
          	    if ( str == deviceId )
                {
                    portName = str;
                    return;
                }
			    serialPortObject.Dispose();
		    }
            }
            catch (NotImplementedException)
            {
                // No WMI here: the name must be one of the system's serial ports.
                if (Array.IndexOf(System.IO.Ports.SerialPort.GetPortNames(), str) >= 0)
                {
                    portName = str;
                    return;
                }
            }

            // Reached when no port matches, in either branch. Any exception other than
            // NotImplementedException leaves the method before this line, so portName keeps its
            // previous value in that case.
            portName = null;
        }

        /// <summary>
        /// Stores the name with no check, so unlike SetPortName it can hold a name that no port
        /// has.
        /// </summary>
        public void SetPortNameRetrieved(String str)
        {
            portName = str;
        }

        private String forcedPortName;

        public void SetForcedPortName(String str)
        {
            forcedPortName = str;
        }


        // ----------------------- GSM desktop functions :

        private static tPortStatusGsm gsmStatus;

        /// <summary>
        /// Returns the status of the first entry whose device ID matches and whose status is set,
        /// or Undefined if there is none.
        /// </summary>
        public tPortStatusGsm GetGsmStatus ( String str )
        {
            int x = 0;

            if(arrComPort == null || arrComPort.Length == 0)
                return tPortStatusGsm.Undefined;

            // Goo find valid ATTR : 
            while ( x < this.arrComPort.Length )
            {
                // An entry counts only when its status is set and its name equals str. With two
                // entries named "COM3" where the first is still Undefined, the second one's status
                // is returned.
                if ( this.arrComPort[x].detectedStatus != tPortStatusGsm.Undefined && this.arrComPort[x].name == str )
                    return this.arrComPort[x].detectedStatus;
                x++;
            }
            return tPortStatusGsm.Undefined;
        }

        /// <summary>
        /// Ignores names and returns the first entry that has a status and isReady set. With an
        /// empty array the loop never runs and the result is Undefined.
        /// </summary>
        public tPortStatusGsm GetGsmStatus ()
        {
            int x = 0;
            if(arrComPort == null)
                return tPortStatusGsm.Undefined;
            while ( x < this.arrComPort.Length )
            {
                if ( this.arrComPort[x].detectedStatus != tPortStatusGsm.Undefined )
                    if ( this.arrComPort[x].isReady )
                        return this.arrComPort[x].detectedStatus;
                x++;
            }
            return tPortStatusGsm.Undefined;
        }

        public void SetGsmStatus(tPortStatusGsm st)
        {
            if(arrComPort == null)
                return;
            // Search port 
            int x = 0;
            while ( x < this.arrComPort.Length )
            {
                // Writes st to every entry named like the current portName, not only the first
                // one. When no entry matches, nothing changes.
                if ( this.arrComPort[x].name == portName )
                {
                    this.arrComPort[x].detectedStatus = st;
                }
                x++;
            }
        }


        public bool NoSerialPort()
        {
            return noSerialPorts;
        }

        public bool AtLeastOneActiveSerialPort()
        {
            return atLeastOneActiveSerialPort;
        }

        public bool IsReady(String str)
        {
            return true;
        }

        // =========================================================
        // ANALIZE
        // Analiza serial ports disponibles
        // =========================================================
        public void Analize()
        {
            // A constructor may have stored null in the shared field, so null is turned into an
            // empty string here.
            piBusyComPort = piBusyComPort == null ? "" : piBusyComPort;

            // Replaces the result of any earlier scan.
            this.arrComPort = this.GetComPortScope();

            atLeastOneActiveSerialPort = false;
            // ---------------------------- Check for No Valid Com Port ----------------------
            if ( this.arrComPort == null || this.arrComPort.Length == 0 )
            {
                // A null result and an empty array both count as no ports.
                this.noSerialPorts = true;
                return;
            }

            // --------------------------- Check for Valid Com Ports provided in config from Serial Port Control Unit :
            noSerialPorts = false;
            
            // Index 0 exists here because the empty case returned above.
            System.Diagnostics.Debug.WriteLine(arrComPort[0].name);

            return;
        }


        /// <summary>
        /// Set to true, together with the message below, when a scan ends with no port.
        /// </summary>
        private bool portScopeException;
        private string portScopeExceptionMsg;

        // ===========================================================
        // GetComPortScope
        // Returns array with all Com PORTS matching the search list
        // ===========================================================
        public ComPortDescriptor[] GetComPortScope()
        {
            // Makes two passes over one WMI collection: the first counts matches to size the
            // array, and the second fills it using the same first-match rule, so cont should end
            // equal to numFound.
            int numFound = 0;
            int i;
            int cont;
	        string vid = "";

            // ------------------------- PORT AVAILABLE LIST 

           System.Management.ManagementScope xserv = new System.Management.ManagementScope(); 
            System.Management.ManagementObjectCollection coll;

            try
            {
            // These options are set before Connect, which uses them when it opens the connection.
            xserv.Options.Impersonation = ImpersonationLevel.Impersonate;
            xserv.Options.Authentication = AuthenticationLevel.PacketPrivacy;
            xserv.Options.EnablePrivileges = true;

            // Only NotImplementedException switches to the system port list. A ManagementException
            // or any other error passes on to the caller.
            xserv.Connect();
            System.Management.ManagementClass mc = new System.Management.ManagementClass(xserv, new System.Management.ManagementPath("Win32_SerialPort"), new System.Management.ObjectGetOptions());
            coll = mc.GetInstances();
            }
            catch (NotImplementedException)
            {
                // No WMI here: the list is the system's serial ports.
                return GetComPortScopeSystem();
            }

            // Returns null without setting portScopeException, unlike the empty case further down.
            if(coll == null)
                return null;
            
	        // Go through list and count number of Com Ports
            foreach (System.Management.ManagementObject serialPortObject in coll)
            {
                vid = System.Convert.ToString( serialPortObject.Properties["DeviceID"].Value );
                String serialPortDescription = System.Convert.ToString( serialPortObject.Properties["Description"].Value );
                String serialPortDeviceId = System.Convert.ToString( serialPortObject.Properties["PNPDeviceID"].Value );
                i = 0;
                
		        // The break stops at the first matching index, so each port is counted at most
		        // once.
		        while ( i < arrSearchRegex.Length )
		        {
                    if ( serialPortDescription.IndexOf(arrSearchRegex[i], StringComparison.OrdinalIgnoreCase) > -1 )
                    {
 				        numFound ++;
				        break;
		            }
                    i++;
                }               

	
		        // Each object is disposed after its properties are read; the second loop
		        // enumerates the collection again.
		        serialPortObject.Dispose();
	        }

	        // With no match, the caller gets null and the flag and message record why.
	        if ( numFound == 0 )
	        {
                portScopeException = true;
                portScopeExceptionMsg = "No COM port found";
		        return null;
            }

            ComPortDescriptor[] ret = new ComPortDescriptor[numFound];

	        // Fill ret with Port names and descriptions
            cont = 0;

            foreach (System.Management.ManagementObject serialPortObject in coll)
            {
                String serialPortDescription = System.Convert.ToString( serialPortObject.Properties["Description"].Value );
                vid = System.Convert.ToString( serialPortObject.Properties["DeviceID"].Value );
                // ----------------------------- Get System Device Description
                String serialPortDeviceId = System.Convert.ToString( serialPortObject.Properties["PNPDeviceID"].Value );
		        i = 0;
		        while ( i < arrSearchRegex.Length )
		        {
                    if ( serialPortDescription.IndexOf(arrSearchRegex[i], StringComparison.OrdinalIgnoreCase) > -1 )
                    {
                        ret[cont] = new ComPortDescriptor();
                        // The description joins the driver text with the PNP device ID. The name
                        // is the DeviceID, the value SetPortName compares against.
                        ret[cont].description = arrVidDriver[i] + " > " + serialPortDeviceId;
                        // Throws ArgumentException if the stored string is not a tPortType member
                        // name.
                        ret[cont].type = (tPortType)Enum.Parse(typeof(tPortType), arrPortType[i]);
                        ret[cont].name = vid;
				        cont ++;
				        break;
		            }
			        i ++;
		         }
			serialPortObject.Dispose();
		}

	        // Counts the descriptors actually filled, not the first-pass count.
	        this.numValidPorts = cont;
	
	        return ret;
        }

        // The system's serial ports, sorted, each taking the first search entry (all texts are
        // empty, so every port matches index 0).
        private ComPortDescriptor[] GetComPortScopeSystem()
        {
            string[] names = System.IO.Ports.SerialPort.GetPortNames();
            // Uses the default culture-aware string order, so "COM10" sorts before "COM2".
            Array.Sort(names);
            if (names.Length == 0)
            {
                portScopeException = true;
                portScopeExceptionMsg = "No COM port found";
                return null;
            }
            ComPortDescriptor[] ret = new ComPortDescriptor[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                ret[i] = new ComPortDescriptor();
                // With no PNP ID in this path, the port name follows the " > " separator instead.
                ret[i].description = arrVidDriver[0] + " > " + names[i];
                ret[i].type = (tPortType)Enum.Parse(typeof(tPortType), arrPortType[0]);
                ret[i].name = names[i];
            }
            // Keeps GetNumSerialPorts consistent with the WMI path.
            this.numValidPorts = names.Length;
            return ret;
        }

        // ==============================================================
        // ShowReport
        // Returns string explaining action taken on AnyWay
        // ==============================================================
        public String ShowReport()
        {
            // GetPortName may return null, and concatenation treats null as empty, which gives
            // "Port ready : .".
            String str = "Port ready : " + this.GetPortName()+ ".\r\n";
            if ( this.noSerialPorts )
            {
                // Replaces the ready text entirely rather than adding to it.
                str = "No serial ports.\r\n";
            }
            {
                String str2 = "\r\nGSM GIS status : ";
                // The GSM line only goes to debug output, and the caller receives str alone. The
                // status is looked up under the fixed name "A".
                if ( this.GetGsmStatus("A") != tPortStatusGsm.Undefined )
                    str2 += " OK..\r\n";
                else
                    str2 += " is OFF..\r\n";
                System.Diagnostics.Debug.WriteLine(str + str2);
            }
            return str;
        }
    }
}
