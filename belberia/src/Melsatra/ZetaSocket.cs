using System.IO;
using System.Net.Sockets;
using System.Text;
using belberia;

namespace Melsatra
{
    /// <summary>
    /// The link to the EVNENOR print server, at EVNENOR_IP:EVNENOR_PORT of the print server's
    /// common.ini. A label goes as the line
    /// "LABEL printer|;|idHw|;|user|;|userId|;|byte count" (CR LF), then the label's UTF-8 bytes;
    /// the server answers "OK" once it has it all.
    /// </summary>
    public class ZetaSocket
    {
        private TcpClient client;
        private string printer;

        public void ConnectToEVNENOR(string printer)
        {
            this.printer = printer;
            client = new TcpClient(GlobalStatic.melsatraIniDictionary["EVNENOR_IP"].Trim(),
                                   int.Parse(GlobalStatic.melsatraIniDictionary["EVNENOR_PORT"].Trim()));
        }

        /// <summary>
        /// Throws IOException when the server does not answer "OK".
        /// </summary>
        public void PrintingLabel(string idHw, string body, string user, string userId)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.UTF8.GetBytes("LABEL " + printer + "|;|" + idHw + "|;|" + user + "|;|" + userId + "|;|" + data.Length + "\r\n");
            NetworkStream ns = client.GetStream();
            ns.Write(head, 0, head.Length);
            ns.Write(data, 0, data.Length);
            string answer = new StreamReader(ns, Encoding.ASCII).ReadLine();
            if (answer != "OK")
                throw new IOException("Print server: " + answer);
        }

        public void DisconnectFromEVNENOR()
        {
            client.Close();
        }
    }
}
