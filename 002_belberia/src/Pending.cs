// Placeholders for types Form1 declares fields of, until their real files join the build.
// Each line goes when the issue named beside it brings the real type in.
namespace belberia
{
    public class ParameterPanel { }         // JSON device pages (1)
    public class DLplusParser { }           // datalogger jobs (2)
    public class about { }                  // licence, about
    public class BPEdeviceParser { }        // JSON device pages (1)
    public class GuiGenFrontEnd { }         // bench and production-test panels
    public class PiGui { }                  // bench and production-test panels
    public class BPEhLink { }               // JSON device pages (1)
    public class BlackBoxDumpMachineDue { } // datalogger jobs (2)
    public class DeviceObject { }           // JSON device pages (1)
    public class JsonExpando { }            // JSON device pages (1)
    public class LogicalExpressionParser { } // JSON device pages (1)
    public class Registration { }           // licence, about
    public class AutoLink { }           // datalogger jobs (2)
    public class Bootloader { }         // datalogger jobs (2)
    public class DeviceReader { }       // JSON device pages (1)
    public class Produzione { }         // production
    public class RangeSelection { }     // JSON device pages (1)
    public class RemoteDisplay { }      // datalogger jobs (2)
    public class RemoteMonitor { }      // datalogger jobs (2)
    public class SmartPanel { }         // datalogger jobs (2)
    public class LedDisplayGeneric { }  // JSON device pages (2)
}
namespace PrecisionTimer
{
    public class Timer { }                  // bench and production-test panels
}
