/*
 * Declares the delegate types through which the program's parts call each other, and holds no
 * state or logic of its own. The event handlers take a sender and a typed argument object. The
 * serial and model delegates give a method's shape, so a caller can reach an operation through an
 * instance bound to any method with a matching signature. The control callbacks are the shapes
 * handed to Control.Invoke or BeginInvoke, which run them on the thread that owns the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace belberia
{
	// Event handlers
	public delegate void ActivityEventHandler(object sender, ActivityEventArgs e);
	public delegate void BoardFamilyEventHandler(object sender, BoardFamilyEventArgs e);
	public delegate void BPEhStatusEventHandler(object sender, BPEhStatusEventArgs e);
	public delegate void CloneEEDataEventHandler(object sender, CloneEEDataEventArgs e);
	/// <summary>
	/// Most CommonSerialData handlers here take CommonSerialDataEventArgs, so one method with that
	/// parameter list can be added to any of them. They are still distinct types, so an instance of
	/// one can't be assigned to a variable of another without wrapping it in a new delegate.
	/// </summary>
	public delegate void CommonSerialDataDeviceEventHandler(object sender, CommonSerialDataEventArgs e);
	public delegate void CommonSerialDataDumpMachineEventHandler(object sender, CommonSerialDataEventArgs e);
	public delegate void CommonSerialDataGsmConnectEventHandler(object sender, CommonSerialDataEventArgs e);
	public delegate void CommonSerialDataHeaderDLEventHandler(object sender, CommonSerialDataEventArgs e);
	/// <summary>
	/// Takes LedTxRxEventArgs, not CommonSerialDataEventArgs, so a handler written for the other
	/// CommonSerialData events won't bind here.
	/// </summary>
	public delegate void CommonSerialDataLedTxRxEventHandler(object sender, LedTxRxEventArgs e);
	public delegate void CommonSerialDataRemoteDisplayEventHandler(object sender, CommonSerialDataEventArgs e);
	public delegate void CommonSerialDataRemoteMonitorEventHandler(object sender, CommonSerialDataEventArgs e);
	public delegate void CommonSerialDataTerminalEventHandler(object sender, CommonSerialDataEventArgs e);
	public delegate void DeviceDataEventHandler(object sender, DeviceDataEventArgs e);
	public delegate void DiagEventHandler(object sender, DiagEventArgs e);
	public delegate void FeedEventHandler(object sender, FeedEventArgs e);
	public delegate void FlowProgressDataEventHandler(object sender, FlowProgressDataEventArgs e);
	public delegate void GsmStateEventHandler(object sender, GsmStateEventArgs e);
	public delegate void LogMessageEventHandler(object sender, LogMessageEventArgs e);
	public delegate void MessageBoxEventHandler(object sender, MessageBoxEventArgs e);
	public delegate void MessageEnWlEventHandler(object sender, MessageEnWlEventArgs e);
	public delegate void NumUpDownInitEventHandler(object sender, NumUpDownInitEventArgs e);
	/// <summary>
	/// Same shape for both Pi handlers; a single PiSerialDataEventArgs method can serve the device
	/// side and the terminal side.
	/// </summary>
	public delegate void PiSerialDataDeviceEventHandler(object sender, PiSerialDataEventArgs e);
	public delegate void PiSerialDataTerminalEventHandler(object sender, PiSerialDataEventArgs e);
	public delegate void RemoteDisplayDataEventHandler(object sender, RemoteDisplayDataEventArgs e);
	public delegate void RemoteMonitorDataEventHandler(object sender, RemoteMonitorDataEventArgs e);
	public delegate void SendSectionEventHandler(object sender, SendSectionEventArgs e);
	/// <summary>
	/// Has EventHandler's exact parameters but is its own type. A method group with (object,
	/// EventArgs) binds directly, while an existing EventHandler instance must be wrapped first.
	/// </summary>
	public delegate void SendToSerialCancellationPendingEventHandler(object sender, EventArgs e);
	public delegate void SmartPanelEventHandler(object sender, SmartPanelEventArgs e);
	public delegate void SmileyStateEventHandler(object sender, SmileyStateEventArgs e);
	public delegate void TablesDataEventHandler(object sender, TablesDataEventArgs e);
	public delegate void StatusMessageEventHandler(object sender, StatusMessageEventArgs e);
	public delegate void TArrowEventHandler(object sender, TArrowEventArgs e);
	public delegate void TextFocusEventHandler(object sender, TextFocusEventArgs e);
	public delegate void UploadDataEventHandler(object sender, UploadDataEventArgs e);

	// Serial access (bound to CommonSerial)
	public delegate string AT_CommandAndGetAnsDelegate(string str);
	public delegate void ClearRQDelegate();
	public delegate bool GetBoolDelegate();
	public delegate byte[] GetBufferDelegate();
	public delegate int GetIntDelegate();
	public delegate tSerialMode GetModeDelegate();
	public delegate tStatusReceive GetStatusReceiveDelegate();
	public delegate string GetStringDelegate();
	public delegate void InitHeaderFlowDelegate(int totalLen, int numPackets, int lenPacket);
	public delegate void InitStreamDelegate(int expectedLen);
	public delegate void InitStreamReTransDelegate(int numPackets, int lenPacket);
	public delegate bool IsFlexDelegate();
	public delegate byte[] ReadBinaryDelegate(int len);
	/// <summary>
	/// Has the same signature as ReadLineTimerDelegate below, yet the two types don't convert into
	/// each other; bind each from the method group.
	/// </summary>
	public delegate string ReadLineTimeDelegate(int valTimeOut);
	public delegate string ReadLineTimerDelegate(int valTimeOut);
	public delegate void ResetRxBufferDelegate();
	public delegate void SetBodyDelegate(byte[] arr, int offset, int len);
	public delegate void SetBodyDownloadedDelegate(bool val);
	public delegate void SetIdleDelegate();
	public delegate void SetIntDelegate(int val);
	public delegate void SetModeDelegate(tSerialMode mode);
	public delegate void SetStatusReceiveDelegate(tStatusReceive val);
	public delegate bool TimeOutDelegate();
	public delegate void TimeOutResetDelegate(int val);
	/// <summary>
	/// The WriteAndGet family starts from a string to send and a tStatusReceive to wait for. Each
	/// variant adds int arguments at fixed positions, so swapping two of them still compiles; for
	/// example, in the packet-time form, (s, w, 64, 2000) and (s, w, 2000, 64) both type-check.
	/// </summary>
	public delegate byte[] WriteAndGetBytesDelegate(string strToSerial, tStatusReceive waitStatus);
	public delegate void WriteAndGetBytesFlowDelegate(string str, tStatusReceive waitStatus, int pLen);
	public delegate byte[] WriteAndGetBytesPacketDelegate(string strToSerial, tStatusReceive waitStatus, int len);
	public delegate byte[] WriteAndGetBytesPacketTimeDelegate(string strToSerial, tStatusReceive waitStatus, int len, int wtime);
	public delegate string WriteAndGetLineDelegate(string strToSerial, tStatusReceive waitStatus);
	public delegate string WriteAndGetLineTimeDelegate(string strToSerial, tStatusReceive waitStatus, int valTimeOut);
	public delegate string WriteAndGetLineTimeoutCharDelayDelegate(string strToSerial, tStatusReceive waitStatus, int valTimeOut, int chardelay);
	public delegate string WriteAndGetLineTimeoutDelegate(string strToSerial, tStatusReceive waitStatus, int valTimeOut);
	public delegate string[] WriteAndGetLinesTimeDelegate(string strToSerial, tStatusReceive waitStatus, int valTimeOut, int lines);
	/// <summary>
	/// Returns a SerialResult instead of raw bytes or a line, so callers read the outcome from that
	/// object.
	/// </summary>
	public delegate SerialResult WriteAndGetPacketsResultDelegate(string strToSerial, int packetNum, int packetTotalLen);
	/// <summary>
	/// Takes the buffer and then four ints in a row: offset, sndLen, recLen and wtime. Only their
	/// order tells them apart.
	/// </summary>
	public delegate byte[] WriteBinAndGetPacketTimeoutDelegate(byte[] arr, int offset, int sndLen, int recLen, int wtime);
	public delegate string WriteBinaryAndGetLineDelegate(byte[] arr, int offset, int num, tStatusReceive waitStatus);
	public delegate string WriteBinaryAndGetLineTimeoutDelegate(byte[] arr, int offset, int num, tStatusReceive waitStatus, int tout);
	/// <summary>
	/// Returns nothing, so a method returning int, such as one fitting WriteBinaryResultDelegate,
	/// can't bind here: C# has no return conversion from a value type to void.
	/// </summary>
	public delegate void WriteBinaryDelegate(byte[] arr, int num);
	public delegate void WriteDelayDelegate(string str, int delay);
	public delegate void WriteDelegate(string str);

	// Model access
	public delegate tPeer GetConnectedPeerDelegate();
	public delegate tPeer GetPeerDelegate();
	/// <summary>
	/// Pairs with SetNamesDelegate; both are keyed by a tNames value.
	/// </summary>
	public delegate string GetNamesDelegate(tNames name);
	public delegate string GetStringConnectedPeerDelegate();
	/// <summary>
	/// The parameter is the nested type VersionContainer.tFeature, not a namespace-level enum.
	/// </summary>
	public delegate bool IsFeatureEnabledDelegate(VersionContainer.tFeature feature);
	public delegate string LoadLineGenInfoDelegate(int pos);
	public delegate void SetAccessStatusDelegate(tAccessStatus val);
	public delegate void SetBoolDelegate(bool val);
	public delegate void SetBoolTwoDelegate(bool val1, bool val2);
	public delegate void SetHeaderDelegate(byte[] header, int len);
	public delegate void SetLevelDelegate(tUserLevel level);
	public delegate void SetNamesDelegate(tNames name, string str);
	public delegate void SetStrArrayDelegate(string[] arr);
	/// <summary>
	/// Three parameters in a fixed order: text, flag, then warning level.
	/// </summary>
	public delegate void SetStringBoolWarninglevelDelegate(string str, bool val, tStatusMessageWarningLevel level);
	public delegate void SetStringDelegate(string str);

	// Thread-safe control callbacks
	public delegate void BPEhSetCommandAnsTextLineCallback(string line);
	/// <summary>
	/// Control.Invoke takes a Delegate and an object array. The arguments are matched to these
	/// signatures only at run time, so a wrong count or type fails then, not when compiling.
	/// </summary>
	public delegate void BPEhSetMonitorLayoutTextLinesCallback(string[] lines);
	public delegate void ButtonSetIndexCallback(Button button, int index);
	public delegate void CheckBoxSetBooleanDelegate(CheckBox checkBox, bool val);
	public delegate void ControlControlDelegate(Control parent, Control child);
	public delegate void ControlDoDelegate(Control control);
	/// <summary>
	/// Through Control.Invoke the bool comes back as object and has to be cast or unboxed by the
	/// caller.
	/// </summary>
	public delegate bool ControlGetBooleanDelegate(Control control);
	public delegate string ControlGetStringDelegate(Control control);
	public delegate void ControlSetBooleanDelegate(Control control, bool val);
	public delegate void ControlSetColorDelegate(Control control, Color color);
	public delegate void ControlSetDockStyleDelegate(Control control, DockStyle style);
	public delegate void ControlSetImageDelegate(Control control, Image image);
	public delegate void ControlSetIntDelegate(Control control, int val);
	public delegate void ControlSetLocationDelegate(Control control, int x, int y);
	public delegate void ControlSetObjectDelegate(Control control, object obj);
	public delegate void ControlSetTextDelegate(Control control, string text);
	public delegate void DataGridViewGenericCallback(DataGridView dgv);
	public delegate void DataGridViewOneObjectCallback(DataGridView dgv, object obj);
	public delegate void DataGridViewSetRowHeaderWidthCallback(DataGridView dgv, int width);
	/// <summary>
	/// Takes only the TArrowEventArgs, with no sender, so it can't stand in for TArrowEventHandler.
	/// </summary>
	public delegate void OnArrowOperationDelegate(TArrowEventArgs e);
	/// <summary>
	/// Takes the NumericUpDown to act on plus the same NumUpDownInitEventArgs that
	/// NumUpDownInitEventHandler carries.
	/// </summary>
	public delegate void NumUpDownInitDelegate(NumericUpDown nud, NumUpDownInitEventArgs e);
	public delegate void RefreshGlobalGUICallback();
	public delegate void RemoteDisplayExternalCloseCallback();
	public delegate void RemoteMonitorExternalCloseCallback();
	public delegate void ScrollableControlSetBoolDelegate(ScrollableControl control, bool val);
	/// <summary>
	/// Same shape as SetTxLightCallback; one method taking a bool can back either.
	/// </summary>
	public delegate void SetRxLightCallback(bool on);
	public delegate void SetTxLightCallback(bool on);
	public delegate void StatusProgressBarSetValueCallback(int val);
	public delegate void TabControlSelectTabDelegate(TabControl tc, int index);
	public delegate void TabControlSetBooleanDelegate(TabControl tc, bool val);
	public delegate void TabControlTabPageDoDelegate(TabControl tc, TabPage tp);
	/// <summary>
	/// The col then row order matches TableLayoutPanel's Controls.Add(control, column, row).
	/// </summary>
	public delegate void TableLayoutAddControlDelegate(TableLayoutPanel parent, Control child, int col, int row);
	public delegate void TableLayoutPanelInitCallback(TableLayoutPanel tlp);
	public delegate void TextBoxSetBoolDelegate(TextBox textBox, bool val);
	public delegate void TextEditorAppendCallback(string str);

	// Model access (VersionContainer, User)
	public delegate void SetSerialNumberDelegate(string sn);
	public delegate void SetUserDelegate(tUserId user);

	// GSM modem
	public delegate void GsmControllerDataEventHandler(object sender, GsmConnectDataEventArgs e);
	/// <summary>
	/// Binds to methods taking GsmConnectDataEventArgs. The transition handler below is the one
	/// that takes GsmControllerDataEventArgs.
	/// </summary>
	public delegate void GsmControllerTransitionEventHandler(object sender, GsmControllerDataEventArgs e);
	public delegate void PinManagerDataEventHandler(object sender, PinManagerDataEventArgs e);
	/// <summary>
	/// Takes FromPinManagerDataEventArgs, so it can't share a method with
	/// PinManagerDataEventHandler.
	/// </summary>
	public delegate void FromPinManagerDataEventHandler(object sender, FromPinManagerDataEventArgs e);

	// A job's timeout check or step, the GSM call state, bytes to the port
	public delegate void DoSomethingDelegate();
	/// <summary>
	/// Has GetBoolDelegate's shape but is a separate type.
	/// </summary>
	public delegate bool GetGsmStatusDelegate();
	/// <summary>
	/// Takes the whole array with no count, unlike WriteBinaryDelegate.
	/// </summary>
	public delegate void WriteBytesDelegate(byte[] arr);

	// The black-box dump's port write and its file names
	public delegate int WriteBinaryResultDelegate(byte[] arr, int num);
	/// <summary>
	/// Both parameters are enums, so the compiler rejects a call with them in the wrong order.
	/// </summary>
	public delegate string GetNamesTableDelegate(tGenTableSource source, tGenTableFormat format);

	// The BPEh console's monitor readings
	public delegate void BPEhMonitorDataEventHandler(object sender, BPEhMonitorDataEventArgs e);

	// A device page's command buttons
	public delegate void CommandEventHandler(object sender, EventArgs e);
}
