// Stands in for the outside serial-port library whose port type CommonSerial declares a field
// of. That path is switched off in the program (it uses System.IO.Ports.SerialPort), and no
// member of it is called.
namespace SciCom
{
    public class PortController
    {
    }
}
