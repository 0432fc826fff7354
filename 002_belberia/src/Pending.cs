// Placeholders for types Form1 declares fields of, until their real files join the build.
// Each line goes when the issue named beside it brings the real type in.
namespace belberia
{
    public class ParameterPanel { }         // JSON device pages (1)
    public class Terminal { }               // main-window jobs
    public class BPEdeviceParser { }        // JSON device pages (1)
    public class GuiGenFrontEnd { }         // bench and production-test panels
    public class PiGui { }                  // bench and production-test panels
    public class BPEhLink { }               // JSON device pages (1)
    public class DeviceObject { }           // JSON device pages (1)
    public class JsonExpando { }            // JSON device pages (1)
    public class LogicalExpressionParser { } // JSON device pages (1)
    public class ByteScan { }           // main-window jobs
    public class DeviceReader { }       // JSON device pages (1)
    public class RangeSelection { }     // JSON device pages (1)
    public class SmartPanel { }         // datalogger jobs (2)
    public class LedDisplayGeneric { }  // JSON device pages (2)
}
namespace PrecisionTimer
{
    public class Timer { }                  // bench and production-test panels
}
