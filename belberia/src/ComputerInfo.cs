using System;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace belberia
{
	/// <summary>
	/// The identity of this computer that a licence request names: board, host name, address,
	/// network card and system, and the request letter Registration builds from them.
	/// </summary>
	public class ComputerInfo
	{
		/// <summary>
		/// Registration clears it for its early steps.
		/// </summary>
		public bool logValid = true;

		private string motherName = "";
		private string dns = "";
		private string ipAddress = "";
		private string macAddress = "";
		private string osInfo = "";
		private string networkCardName = "";
		private string applicationName = "";

		/// <summary>
		/// Reads the identity once. The board comes from WMI, which only Windows has: where it
		/// fails the board stays empty. The rest comes from the host name and the first network
		/// card that is up and not the loopback.
		/// </summary>
		public ComputerInfo()
		{
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Product, SerialNumber FROM Win32_BaseBoard"))
				{
					foreach (ManagementObject board in searcher.Get())
					{
						motherName = (board["Product"] + " " + board["SerialNumber"]).Trim();
					}
				}
			}
			catch (Exception)
			{
				motherName = "";
			}

			dns = Dns.GetHostName();
			osInfo = Environment.OSVersion.ToString();

			foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (card.NetworkInterfaceType == NetworkInterfaceType.Loopback || card.OperationalStatus != OperationalStatus.Up)
				{
					continue;
				}
				networkCardName = card.Description;
				macAddress = BitConverter.ToString(card.GetPhysicalAddress().GetAddressBytes());
				foreach (UnicastIPAddressInformation address in card.GetIPProperties().UnicastAddresses)
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
					{
						ipAddress = address.Address.ToString();
						break;
					}
				}
				break;
			}
		}

		/// <summary>
		/// The licence agreement the user accepts, kept beside the program.
		/// </summary>
		public string LicenseAgreementPath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EULA.pdf"); }
		}

		public bool HasLicenseAgreement
		{
			get { return File.Exists(LicenseAgreementPath); }
		}

		public string MotherName
		{
			get { return motherName; }
			set { motherName = value; }
		}

		public string DNS
		{
			get { return dns; }
		}

		public string IpAddress
		{
			get { return ipAddress; }
		}

		public string MacAddress
		{
			get { return macAddress; }
		}

		public string OSinfo
		{
			get { return osInfo; }
		}

		public string networkcardname
		{
			get { return networkCardName; }
		}

		/// <summary>
		/// The licence request letter.
		/// </summary>
		public string EmailBody { get; set; }

		public string ApplicationName
		{
			set { applicationName = value; }
		}

		/// <summary>
		/// Writes the request letter to the user's home folder, named after the application and
		/// this computer ("<application>-<host name>.txt").
		/// </summary>
		public void WriteToFile()
		{
			File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), applicationName + "-" + dns + ".txt"), EmailBody);
		}
	}
}
