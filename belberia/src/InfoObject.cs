/*
 * Stores a version string and three path strings passed in at construction, and hands back only
 * the version through its one public method.
 */
using System.Drawing;
using Microsoft.Win32;
using System.Management;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data.Odbc;
using System.Xml.XPath;
using System.Net.Sockets;
using Label=System.Windows.Forms.Label;
using TextBox=System.Windows.Forms.TextBox;
using ListBox=System.Windows.Forms.ListBox;
using ComboBox=System.Windows.Forms.ComboBox;
using CheckBox=System.Windows.Forms.CheckBox;
using Button=System.Windows.Forms.Button;
using Pen=System.Drawing.Pen;


namespace belberia
{
    public class InfoObject
    {
        private string helpFile;
        private string memoFile;
        private string imgFolder;
        private string version; //作业系统程序版本

        /// <summary>
        /// Each argument is stored exactly as given, with no checks, so null or empty values are
        /// kept unchanged.
        /// </summary>
        public InfoObject(string standardMemoPath, 
            string helpPath, string imgFolderPath, string ver)
        {
            memoFile = standardMemoPath;
            helpFile = helpPath;
            imgFolder = imgFolderPath;
            version = ver;
        }

        /// <summary>
        /// Returns the constructor's ver argument as is, so the result may be null.
        /// </summary>
        public string GetVersion()
        {
            return version;
        }
    }
}
