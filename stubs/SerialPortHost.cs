// Stands in for the host-installation modules SerialPortContainer consults while it looks for
// the serial device: the site XML configurations (NA serial profile, YM URL ports), the hardware
// feature table, the message bar and the Intel CAN driver library. None of them is installed
// on this host, so every feature reads as absent and messages go to the console.
namespace belberia
{
    public class XmlNASerial
    {
        public XmlNASerial(string path)
        {
        }

        public bool GetFeatureNASerial()
        {
            return false;
        }
    }

    public class Xml_YmURL
    {
        public bool GetFAports()
        {
            return false;
        }
    }

    public class PortDataBase
    {
        public static readonly PortDataBase ArchTCMH = new PortDataBase();

        /// <summary>No placeholder port is installed here.</summary>
        public static string GetDummyPort()
        {
            return null;
        }
    }

    public class HwFeatureHandling
    {
        public static HwFeatureHandling CurrentAvailableFeatures = new HwFeatureHandling();

        public bool UseGsmProfileExt;
        public bool IsDualErcv2Display;
        public bool UseArchAtmYM;
        public string InitSerialPort;
        public PortDataBase DataBase;
    }

    public static class sMessageHandling
    {
        public static void NotifyMessage(string msg)
        {
            System.Console.WriteLine(msg);
        }

        public static void NotifyMessageAX33(string msg, int a, int b, int c, int d, int e)
        {
            System.Console.WriteLine(msg);
        }
    }

    public static class CodeWordsCore
    {
        public const string sgConstDFlashFile = "DFLASHBIN";
        public const string sgPathSubstringDFlashFile = "DFlash";
        public const string sgNameExtensionDFlashFile = ".bin";
        public const string sgNameDFlashFile = "DFlash.bin";
    }
}

namespace IntelPortDll
{
    public class IntelPortClass
    {
        public string nativeGetPath()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
