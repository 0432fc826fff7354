namespace belberia
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Program start, and what the terminal display and its buffer share: the settings, the
    /// message texts, the version and its year.
    /// </summary>
    public static class TerminalMain
    {
        /// <summary>
        /// Form1 puts the settings it loaded here before it builds the terminal display.
        /// </summary>
        public static SettingsObject AppSettings = new SettingsObject();
        public static MessageList msgL = new MessageList();
        public static string version = typeof(TerminalMain).Assembly.GetName().Version.ToString();
        /// <summary>
        /// The build number counts the days since 1 January 2000.
        /// </summary>
        public static string year = new DateTime(2000, 1, 1).AddDays(typeof(TerminalMain).Assembly.GetName().Version.Build).Year.ToString();

        /// <summary>
        /// The command-line argument ("-fromWB1", "-fromWB2") is read by Form1's
        /// SetProgramEnvironment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }

    /// <summary>
    /// The program's message texts, found by prefix and code among the Woerter resources.
    /// </summary>
    public class MessageList
    {
        public string SearchByCodeAndPrefix(string code, string prefix)
        {
            return Woerter.ResourceManager.GetString(prefix + "_" + code, Woerter.Culture);
        }
    }
}
