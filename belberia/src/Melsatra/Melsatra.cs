/*
 * Declares shared value sets: search categories and user states, flag enums for boards and
 * permissions, and CAN message layouts for native interop. The flag enums give each item its own
 * bit and build combined members as bitwise ORs of those bits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melsatra
{
	public enum tSearch
	{
		/// <summary>
		/// Undefined has no initializer and takes 0, so default(tSearch) is Undefined rather than
		/// any category.
		/// </summary>
		Undefined,
		ComponentiSW = 15,
		ClienteCamera = 14,
		SetControlliCodeAndDes = 13,
		GruppiMerceCollaudabili = 12,
		GruppiMerceologici = 11,
		RuoloUtente = 10,
		CollaudatoreDatiComuni = 9,
		ClienteDatiComuni = 8,
		AssociazioneProdottiSetControlli = 7,
		SetControlli = 6,
		Controlli = 5,
		ProfiloUtente = 4,
		Collaudatore = 3,
		Prodotto = 1,
		Cliente = 2,
		Directory = 16, Estensione = 17, Tutti = 18
	}

	public enum tStatusUtente
	{
		Unknown,
		Attivo = 2,
		Disabilitato = 1
	}

	public enum zShift
	{
		Undefined,
		LH = 3,
		LTLS = 2,
		Denied = 1
	}
}

namespace GrantedProperties
{
	[global::System.Flags]
	public enum tAllowedSet
	{
		/// <summary>
		/// 65535 sets the low 16 bits, so it contains every board bit declared below.
		/// </summary>
		AllBoards = 65535,
		/// <summary>
		/// Combined members are ORs of single bits: IDXYandID3 = 4 | 8 = 12, MAVandLAB3 = 1 | 2 =
		/// 3.
		/// </summary>
		IDXYandID3 = 12,
		IDXYonly = 4,
		MAVandLAB3 = 3,
		LAB3only = 2,
		MAVonly = 1,
		None = 0
	}

	[global::System.Flags]
	public enum tAllowedSetDue
	{
		AllBoards = 65535,
		ID3 = 8,
		IDXY = 4,
		LAB3 = 2,
		GP200 = 16,
		MAV = 1,
		None = 0
	}

	[global::System.Flags]
	public enum tCluster
	{
		ID3 = 8,
		IDXY = 4,
		LAB3 = 2,
		GP200 = 16,
		MAV = 1,
		None = 0
	}

	public enum tDvjLevel
	{
		Unknown,
		Welravia = 7,
		Manufacturer = 6,
		Service = 5,
		NotUsed = 1,
		User = 4,
		Guest = 3,
		None = 2,
		DEMO = 8
	}

	public enum tGrantedKeys
	{
		Datalogger = 10,
		Salt = 13,
		HidType = 12,
		AllowedSet = 11,
		Bootloader = 9,
		PlainDvjIni = 8,
		UserLevel = 7,
		Terminal = 6,
		ExpireDate = 5,
		SerialNumbers = 4,
		PartNumbers = 3,
		Customer = 2,
		Surname = 1,
		Name = 0
	}

	public enum tGrantedValues
	{
		Write = 5,
		Read = 4,
		Undefined = 0,
		False = 3,
		True = 2,
		None = 1
	}

	[global::System.Flags]
	public enum tHid
	{
		Unknown = 0,
		/// <summary>
		/// Letter groups are ORs of single letters: cbh = 8 | 4 | 1 = 13, cmb = 4 | 2 | 1 = 7.
		/// </summary>
		cbh = 13,
		cmb = 7,
		cb = 5,
		h = 8,
		b = 4,
		m = 2,
		c = 1
	}
}

namespace Peak.Can.Basic
{
	public enum TPCANDevice : byte
	{
		PCAN_LAN = 8,
		PCAN_VIRTUAL = 7,
		PCAN_PCC = 6,
		PCAN_USB = 5,
		PCAN_PCI = 4,
		PCAN_DNG = 3,
		PCAN_ISA = 2,
		PCAN_PEAKCAN = 1,
		PCAN_NONE = 0
	}

	[global::System.Flags]
	public enum TPCANMessageType : byte
	{
		PCAN_MESSAGE_STATUS = 128,
		PCAN_MESSAGE_ESI = 16,
		PCAN_MESSAGE_BRS = 8,
		PCAN_MESSAGE_FD = 4,
		PCAN_MESSAGE_EXTENDED = 2,
		PCAN_MESSAGE_RTR = 1,
		/// <summary>
		/// Being 0, STANDARD is contained in every value, so HasFlag(PCAN_MESSAGE_STANDARD) is
		/// always true.
		/// </summary>
		PCAN_MESSAGE_STANDARD = 0
	}

	public enum TPCANMode : byte
	{
		PCAN_MODE_EXTENDED = 2,
		PCAN_MODE_STANDARD = 0
	}

	public struct TPCANMsg
	{
		public uint ID;

		/// <summary>
		/// U1 marshals the flag enum as one byte, matching its byte underlying type.
		/// </summary>
		[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public TPCANMessageType MSGTYPE;

		public byte LEN;

		/// <summary>
		/// ByValArray with SizeConst = 8 marshals DATA inline as a fixed 8-byte block.
		/// </summary>
		[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] DATA;
	}

	public struct TPCANMsgFD
	{
		public uint ID;

		[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public TPCANMessageType MSGTYPE;

		public byte DLC;

		/// <summary>
		/// The 64-byte inline block gives this struct a different unmanaged size from TPCANMsg.
		/// </summary>
		[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] DATA;
	}
}
