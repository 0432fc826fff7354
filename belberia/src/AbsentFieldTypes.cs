// The types of four fields Form1 declares (myDeviceParser, repeatPrecTimer, guiGenFrontEnd,
// piGuiTest) that this program doesn't contain: empty, since nothing uses those fields.
namespace belberia
{
    public class BPEdeviceParser { }
    public class GuiGenFrontEnd { }
    public class PiGui { }
}
namespace PrecisionTimer
{
    public class Timer { }
}
