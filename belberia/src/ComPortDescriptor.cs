/*
 * Describes one serial port through public fields only; callers fill and read them directly.
 */
using System.IO.Ports;
using System.Management;

namespace belberia
{
	public class ComPortDescriptor
	{
		public string	name;
		public string	description;
		public string	instanceName;
		public string	providerType;
		public bool		isValid;
		public bool isBusy;
		public bool isReady;
		public tPortStatusGsm	detectedStatus;
		public tPortType type;
		public string typeAndDriver;
	}
}
