// Placeholders for types Form1 declares fields of, until their real files join the build.
// Each line goes when the issue named beside it brings the real type in.
namespace belberia
{
    public class BPEdeviceParser { }        // JSON device pages (1)
    public class GuiGenFrontEnd { }         // bench and production-test panels
    public class PiGui { }                  // bench and production-test panels
}
namespace PrecisionTimer
{
    public class Timer { }                  // bench and production-test panels
}
