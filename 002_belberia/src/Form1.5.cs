using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Management;
using System.Net.Sockets;
using System.Windows.Forms;
using DotNumerics.LinearAlgebra;
using GraphLib;
using Microsoft.Win32;
using PortController;
using ThreadMessaging;

namespace belberia
{
	public partial class Form1 : Form, IMessageFilter
	{
		/// <summary>
		/// Values are explicit, so reordering members keeps each integer; renumbering changes every
		/// cast value.
		/// </summary>
		private enum tGenInfoStatus
		{
			Undefined = 0,
			Loaded = 1,
			Saved = 2,
			Modify = 3,
			Modified = 4,
			Stored = 5
		}

		private enum tGenInfoStatusSerial
		{
			Undefined = 0,
			Loading = 1,
			Storing = 2
		}

		/// <summary>
		/// Renaming these members changes their ToString and Enum.Parse text.
		/// </summary>
		private enum tStatusCheckGSM
		{
			unknown = 0,
			waitAT = 1,
			waitCarriageReturn = 2
		}
	}
}
