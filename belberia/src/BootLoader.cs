/*
 * Runs a firmware upload on a BackgroundWorker and reports its progress to listeners, over the
 * serial link owned by a CommonSerial. The constructor binds delegate fields to that one
 * CommonSerial instance, and the upload code reaches the port through them.
 * backgroundWorker_DoWork passes its string argument to HexUploadMicrochip. In auxiliary mode it
 * first takes the port from the program's link and hands it back afterwards.
 * backgroundWorker_RunWorkerCompleted turns the integer result into a final progress report or an
 * abort report, and in both cases returns the link to MAV mode. A static constructor fills a
 * device table, grouped by eFamily, once for all instances.
 */
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;

/// <summary>
/// Chip families that a device table entry belongs to. The enum is declared outside the namespace,
/// so it sits in the global namespace and code in the belberia namespace uses it without a using
/// directive.
/// </summary>
enum eFamily
{
    dsPIC30F,
    dsPIC33F,
    PIC24H,
    PIC24F
};

namespace belberia
{
///////////////////////////////////////////
//                                       //
//        CLASSE bootloader              //
//                                       //
//                                       //
// Gestisce l'upload degli FW Bootloader //
//                                       //
///////////////////////////////////////////

    public partial class Bootloader
    {
        private NamesContainer myNC;
        private VersionContainer myVC;
        /// <summary>
        /// The serial object that every delegate field below is bound to; it is set once, in the
        /// constructor.
        /// </summary>
        private CommonSerial myCommonSerial;

        /// <summary>
        /// Each delegate field is bound to a method of myCommonSerial in the constructor, so every
        /// call through these fields acts on that one instance.
        /// </summary>
        private WriteDelegate WriteSerial;
        private WriteBinAndGetPacketTimeoutDelegate WriteBinAndGetPacketTimeout;
        private WriteAndGetLineTimeoutCharDelayDelegate WriteAndGetLineTimeoutCharDelay;
        private WriteBinaryDelegate WriteBinary;
        private ReadBinaryDelegate ReadBinary;
        /// <summary>
        /// Returns false when the port cannot be freed, and DoWork then stops with result -1
        /// without uploading.
        /// </summary>
        private GetBoolDelegate ReleaseSerialPort;
        private DoSomethingDelegate OpenSerialPortAgain;
        private SetModeDelegate SetMode;
        /// <summary>
        /// Public, unlike the other delegates, so callers outside the class can read the serial
        /// mode through the bootloader.
        /// </summary>
        public GetModeDelegate GetMode;
        private ReadLineTimerDelegate ReadLineTimer;
        private ReadLineTimerDelegate ReadBootMavTimer;
        
        private int waitTimeTx;
        private System.Threading.Timer delayTimer;
        private System.Threading.TimerCallback timerDelegate;
        private System.Threading.AutoResetEvent autoEvent;

        TimerChecker delayChecker;

        private UploadDataEventHandler qf;
        /// <summary>
        /// qf and udea keep the handler list and arguments of the latest report; each call to
        /// OnProgressChanged overwrites both.
        /// </summary>
        private UploadDataEventArgs udea;

        /// <summary>
        /// DoWork casts its argument to string, so the worker must be started with a string or
        /// null; any other type throws InvalidCastException.
        /// </summary>
        public BackgroundWorker backgroundWorker;
        private int percentProgress;
        private int progress;

        string msg;
        /// <summary>
        /// Chooses the DoWork branch: when true, the upload takes the serial port from the
        /// program's link and gives it back afterwards.
        /// </summary>
        private bool isAux;

        /// <summary>
        /// Static, so it is shared by all instances and filled once by the static constructor.
        /// </summary>
        private static sDevice[] arrDeviceMicrochip;
        private mem_cMemRow[] ppMemory;
        private static string[] separators;
        private int extAddress;

        public event UploadDataEventHandler ProgressChanged;
        /// <summary>
        /// The sender argument value0 is not passed on: OnProgressChanged always reports this
        /// instance as the sender.
        /// </summary>
        protected void raise_ProgressChanged(object value0, UploadDataEventArgs value1)
        {
            OnProgressChanged(value1);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs ea)
        {
            // Either branch ends with Result 0 once HexUploadMicrochip returns; only the failed
            // release ends with -1.
            if (isAux)
            {
                // If the port cannot be released, nothing is uploaded. Result -1 tells the
                // completion handler to report the upload refused and restore MAV mode.
                if (!ReleaseSerialPort())
                {
                    ea.Result = -1;
                    return;
                }
                // The upload holds the port itself while the program's link (its poll) is released.
                CommonSerial.serialPort.Open();
                HexUploadMicrochip((string)ea.Argument);
                // Release first, then reopen through the link, in that order, so the link regains
                // the port only after the upload has finished with it.
                ReleaseSerialPort();
                OpenSerialPortAgain();
            }
            else
            {
                // A non-auxiliary upload uses the port as it already stands, with no release or
                // reopen around it.
                HexUploadMicrochip((string)ea.Argument);
            }
            // Result is 0 whatever HexUploadMicrochip did, as long as it returned, and the
            // completion handler treats 0 as a finished upload.
            ea.Result = 0;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The trace line is written on every completion, before the result is examined.
            Trace.WriteLine("FINISH");
            // The cast needs DoWork to have stored an int. Only 0 and -1 are handled: any other
            // value leaves the mode and the progress untouched.
            if ((int)e.Result == 0)
            {
                // Every upload, auxiliary or not, gets a final 100% report from here: it ends the
                // upload for the window, after success or failure.
                percentProgress = 100;
                // The message, the percentage and the operation go to every ProgressChanged
                // subscriber through raise_ProgressChanged.
                UploadDataEventArgs args = new UploadDataEventArgs("Upload...", percentProgress, UploadDataEventArgs.Operation.WRITE);
                raise_ProgressChanged(this, args);
                // The mode changes only after the report has been raised, so subscribers see
                // completion while the link is still in upload mode.
                SetMode(tSerialMode.MAV);
            }
            if ((int)e.Result == -1)
            {
                // The mode is restored before the abort report, so the link is back in MAV mode
                // when subscribers hear of the refusal.
                SetMode(tSerialMode.MAV);
                Report("The serial port cannot be released: nothing uploaded", 100, tUploadState.Aborted);
            }
        }

        /// <summary>
        /// The delegates are bound here, so a null refSerial throws NullReferenceException at the
        /// first binding, and every later serial call goes to the CommonSerial given here.
        /// </summary>
        public Bootloader(CommonSerial refSerial, BoardFamilyContainer refBFC, VersionContainer refVC, NamesContainer refNC)
        {
            myNC = refNC;
            myVC = refVC;
            myCommonSerial = refSerial;

            WriteSerial = myCommonSerial.Write;
            WriteBinAndGetPacketTimeout = myCommonSerial.WriteBinAndGetPacketTimeout;
            WriteAndGetLineTimeoutCharDelay = myCommonSerial.WriteAndGetLineTimeoutCharDelay;
            WriteBinary = myCommonSerial.WriteBinary;
            ReadBinary = myCommonSerial.ReadBinary;
            ReleaseSerialPort = myCommonSerial.ReleaseSerialPort;
            OpenSerialPortAgain = myCommonSerial.Open;
            SetMode = myCommonSerial.SetMode;
            GetMode = myCommonSerial.GetMode;
            ReadLineTimer = myCommonSerial.ReadLineTimer;
            ReadBootMavTimer = myCommonSerial.ReadBootMavTimer;
        }

        protected virtual void OnProgressChanged(UploadDataEventArgs ea)
        {
            // The event is copied to a field before the null check. A handler that another thread
            // removes between the check and the call then still receives this report, and the call
            // is never made on null.
            qf = ProgressChanged;
            if (qf != null)
            {
                // ea already has this type, so the cast leaves the value as it is.
                udea = (UploadDataEventArgs)ea;
                qf(this, udea);
            }
        }

        #region MICROCHIP_BOOTLOADER
        
        /// <summary>
        /// Runs once, before the first instance is built or any static member is used, so
        /// arrDeviceMicrochip and separators are ready for every Bootloader.
        /// </summary>
        static Bootloader()
        {
            // Each entry gives a name, a number, a second number and a family. Every dsPIC30F
            // entry has 1 as its third value and every other family has 3, apart from the last
            // entry. Numbers repeat across families: 193 appears for DEVICE_006 (dsPIC30F) and for
            // DEVICE_027 (dsPIC33F). Names repeat with different numbers: DEVICE_002 has 192 and
            // 576. Neither field alone therefore picks out one entry. The last entry has an empty
            // name and zeros.
            arrDeviceMicrochip = new sDevice[]
            {
                new sDevice("DEVICE_001", 64, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_002", 192, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_002", 576, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_003", 194, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_003", 577, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_004", 448, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_005", 449, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_006", 193, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_007", 195, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_008", 352, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_009", 257, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_010", 256, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_011", 321, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_012", 128, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_013", 129, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_014", 512, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_015", 513, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_016", 392, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_017", 641, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_018", 402, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_019", 704, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_020", 403, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_021", 706, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_022", 407, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_023", 705, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_024", 408, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_025", 707, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_026", 640, 1, eFamily.dsPIC30F),
                new sDevice("DEVICE_027", 193, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_028", 205, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_029", 207, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_030", 213, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_031", 214, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_032", 215, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_033", 217, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_034", 229, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_035", 231, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_036", 237, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_037", 238, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_038", 239, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_039", 245, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_040", 247, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_041", 255, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_042", 137, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_043", 138, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_044", 139, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_045", 145, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_046", 151, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_047", 161, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_048", 163, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_049", 169, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_050", 174, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_051", 175, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_052", 183, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_053", 191, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_054", 2050, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_055", 2051, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_056", 2048, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_057", 2049, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_058", 3855, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_059", 3853, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_060", 3847, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_061", 3851, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_062", 3849, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_063", 3843, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_064", 1583, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_065", 1581, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_066", 1575, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_067", 1573, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_068", 1567, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_069", 1565, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_070", 1559, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_071", 1557, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_072", 1543, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_073", 1541, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_074", 1579, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_075", 1577, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_076", 1571, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_077", 1569, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_078", 1563, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_079", 1561, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_080", 1555, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_081", 1553, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_082", 1539, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_083", 1537, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_084", 3072, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_085", 3073, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_086", 3074, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_087", 3076, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_088", 3078, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_089", 3075, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_090", 3077, 3, eFamily.dsPIC33F),
                new sDevice("DEVICE_091", 65, 3, eFamily.PIC24H),
                new sDevice("DEVICE_092", 71, 3, eFamily.PIC24H),
                new sDevice("DEVICE_093", 73, 3, eFamily.PIC24H),
                new sDevice("DEVICE_094", 75, 3, eFamily.PIC24H),
                new sDevice("DEVICE_095", 93, 3, eFamily.PIC24H),
                new sDevice("DEVICE_096", 95, 3, eFamily.PIC24H),
                new sDevice("DEVICE_097", 101, 3, eFamily.PIC24H),
                new sDevice("DEVICE_098", 103, 3, eFamily.PIC24H),
                new sDevice("DEVICE_099", 97, 3, eFamily.PIC24H),
                new sDevice("DEVICE_100", 99, 3, eFamily.PIC24H),
                new sDevice("DEVICE_101", 113, 3, eFamily.PIC24H),
                new sDevice("DEVICE_102", 115, 3, eFamily.PIC24H),
                new sDevice("DEVICE_103", 123, 3, eFamily.PIC24H),
                new sDevice("DEVICE_104", 2058, 3, eFamily.PIC24H),
                new sDevice("DEVICE_105", 2059, 3, eFamily.PIC24H),
                new sDevice("DEVICE_106", 3871, 3, eFamily.PIC24H),
                new sDevice("DEVICE_107", 3869, 3, eFamily.PIC24H),
                new sDevice("DEVICE_108", 3863, 3, eFamily.PIC24H),
                new sDevice("DEVICE_109", 1663, 3, eFamily.PIC24H),
                new sDevice("DEVICE_110", 1661, 3, eFamily.PIC24H),
                new sDevice("DEVICE_111", 1639, 3, eFamily.PIC24H),
                new sDevice("DEVICE_112", 1637, 3, eFamily.PIC24H),
                new sDevice("DEVICE_113", 1655, 3, eFamily.PIC24H),
                new sDevice("DEVICE_114", 1653, 3, eFamily.PIC24H),
                new sDevice("DEVICE_115", 1623, 3, eFamily.PIC24H),
                new sDevice("DEVICE_116", 1621, 3, eFamily.PIC24H),
                new sDevice("DEVICE_117", 1607, 3, eFamily.PIC24H),
                new sDevice("DEVICE_118", 1605, 3, eFamily.PIC24H),
                new sDevice("DEVICE_119", 1029, 3, eFamily.PIC24F),
                new sDevice("DEVICE_120", 1032, 3, eFamily.PIC24F),
                new sDevice("DEVICE_121", 1035, 3, eFamily.PIC24F),
                new sDevice("DEVICE_122", 1030, 3, eFamily.PIC24F),
                new sDevice("DEVICE_123", 1033, 3, eFamily.PIC24F),
                new sDevice("DEVICE_124", 1036, 3, eFamily.PIC24F),
                new sDevice("DEVICE_125", 1031, 3, eFamily.PIC24F),
                new sDevice("DEVICE_126", 1034, 3, eFamily.PIC24F),
                new sDevice("DEVICE_127", 1037, 3, eFamily.PIC24F),
                new sDevice("", 0, 0, eFamily.PIC24F)
            };

            // A one-element array, shared by all instances like the device table.
            separators = new string[1];
            separators[0] = "SEPARATOR";
        }

        #endregion
    }
}
