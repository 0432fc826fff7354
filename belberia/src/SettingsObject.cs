/*
 * Holds the application's window layout, folders, user choices and colours, and saves or loads
 * them as one object. SettingsObject's constructor supplies defaults. SettingsManager serialises
 * the object with XmlSerializer to a single file under the local application data folder. The
 * static constructor prepares the serializer and the path before either Load or Save runs. Load
 * returns the stored object, or fresh defaults when no file exists. Save overwrites the file.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace belberia
{
    /// <summary>
    /// XmlSerializer writes only public fields and needs the parameterless constructor, which is
    /// why every setting is a public field.
    /// </summary>
    [Serializable()]
    public class SettingsObject
    {
        public Size mainWindowSize;
        public int split1;
        public int split2;
        public int splitH1;
        public Point mainWindowLocation;
        public FormStartPosition mainWindowStartPosition;
        public string language;
        public string savePath;
        public string savePathDLdump;
        public string logFolder;
        public string boardFamilyName;
        public string portName;
        public string forcedPortName;
        public string lastCheckUpdateSigned;
        public string etichettePathVariabileUltimoLotto;
        /// <summary>
        /// The production settings list read last (Produzione reads it before ListaImpostazioni.txt).
        /// </summary>
        public string WB1pathUltimoFileImpostazioni;
        public string lastUsername;
        public string fontString;
        public string lastFwUpdateDialogFolder;
        public string lastDeviceInterfaceDialogFolder;
        public string lastTxtDialogFolder;
        public bool historySort;
        public bool tickLog;
        public bool debugColor;
        /// <summary>
        /// The constructor leaves language, fontString aside, and RtfDisplayFontIndex unset, so
        /// they keep null and 0.
        /// </summary>
        public tDisplayLineTag terminalLogStyle;
        /// <summary>
        /// Colours are stored as ARGB integers so they serialise as plain numbers.
        /// </summary>
        public int bbBackColorARGB;
        public int bbForeColorWelraviaARGB;
        public int bbForeColorCustomerARGB;
        public bool debugLogOn;
        public int RtfDisplayFontIndex;
        public int RtfDisplayBufferMaxLength;
        public SettingsObject()
        {
            mainWindowSize = new Size(1200, 900);
            split1 = 800;
            split2 = 400;
            splitH1 = 400;
            mainWindowLocation = new Point(-1, -1);
            mainWindowStartPosition = FormStartPosition.CenterScreen;
            // Defaults sit under a WELRAVIA folder in the user's Documents.
            savePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\WELRAVIA\" + "terminal";
            savePathDLdump = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\WELRAVIA\" + "dldump";
            logFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\WELRAVIA\" + "terminal";
            boardFamilyName = "???";
            portName = "NONE";
            forcedPortName = "";
            lastCheckUpdateSigned = "";
            etichettePathVariabileUltimoLotto = "";
            WB1pathUltimoFileImpostazioni = "";
            lastUsername = "";
            fontString = "";
            lastFwUpdateDialogFolder = FirmwareUpdaterDialog.defaultPath;
            lastDeviceInterfaceDialogFolder = @"C:";
            lastTxtDialogFolder = @"C:";
            historySort = false;
            tickLog = true;
            terminalLogStyle = tDisplayLineTag.none;
            BlackboardColorReset();
            debugLogOn = false;
            RtfDisplayBufferMaxLength = 200000;
        }
        public void BlackboardColorReset()
        {
            // ToArgb packs the channels as 0xFF202020, which as a signed int is -14671840.
            this.bbBackColorARGB = Color.FromArgb(255, 32, 32, 32).ToArgb();
            this.bbForeColorWelraviaARGB = Color.FromArgb(255, 240, 240, 240).ToArgb();
            this.bbForeColorCustomerARGB = Color.FromArgb(255, 255, 136, 0).ToArgb();
        }
    }
    public class SettingsManager
    {
        enum tStatusSettings
        {
            Unknown,
            Retrieved,
            Modified,
            Saved,
            FileRead,
        }
        /// <summary>
        /// Load and Save set this; no shown code reads it.
        /// </summary>
        static tStatusSettings status;
        static string settingsPath;

        static public void Save(SettingsObject so)
        {
            // File.Create truncates any existing file. The writer is closed before the stream so
            // its buffered text is flushed to disk first.
            fs = File.Create(settingsPath);
            writer = new StreamWriter(fs);
            serializer.Serialize(writer, so);
            writer.Close();
            fs.Close();
            status= tStatusSettings.Saved;
            
        }
        static private TextWriter writer;
        static private FileStream fs;
        static private XmlSerializer serializer;
        /// <summary>
        /// Runs once, before the first Load or Save. If it throws, the exception reaches callers
        /// wrapped in a TypeInitializationException, and the class cannot be used afterwards.
        /// </summary>
        static SettingsManager()
        {
            status = tStatusSettings.Unknown;
            try
            {
                serializer = new XmlSerializer(typeof(SettingsObject));

                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\WELRAVIA\";
                if (!string.IsNullOrEmpty(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                // The file holds XML text, despite its extension.
                settingsPath = path + @"LansaTecSettings.bin";
            }
            catch (Exception e)
            {
                throw new Exception("Settings static constructor aborted:" + e);
            }
        }
        static public SettingsObject Load()
        {
            if (File.Exists(settingsPath))
            {
                fs = new FileStream(settingsPath, FileMode.Open);
                // Deserialisation starts from the parameterless constructor, so settings missing
                // from an older file keep their constructor defaults.
                SettingsObject fileSo = (SettingsObject)serializer.Deserialize(fs);
                status = tStatusSettings.FileRead;
                fs.Close();
                return fileSo;
            }
            SettingsObject so = new SettingsObject();
            // Defaults are not written to disk here; the file appears only after Save.
            status = tStatusSettings.Retrieved;
            return so;
        }
    }

}
