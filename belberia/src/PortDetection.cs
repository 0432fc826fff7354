namespace belberia {
  using System;
  using System.Management;
  using System.IO.Ports;
  using System.Windows.Forms;


  /// <summary>
  ///  Class for managing serial port detection and/or selection
  /// </summary>
  public class PortDetection {
  public string portName;
  /// <summary>
  /// Both flags start false, so a new instance counts as inactive and not preferred until detection
  /// sets them.
  /// </summary>
  public bool isActive = false;
  public bool isBestMatch = false;
  public int baudRate;
  public String boardFamilyName;
  public String firmwareVer;
  }  //  PortDetection class completed
}  //  belberia namespace completed
