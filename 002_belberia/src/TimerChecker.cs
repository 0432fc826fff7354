using System.Threading;

namespace belberia
{
	/// <summary>
	/// Timer callbacks for serial waits. Each callback sets autoEvent to wake the waiting thread.
	/// </summary>
	public class TimerChecker
	{
	    bool timeoutExit;
	    AutoResetEvent autoEvent;
	    
	    public TimerChecker(AutoResetEvent autoEvent)
	    {
	        this.timeoutExit = false;
	        this.autoEvent = autoEvent;
	        // The event starts set, so the first wait returns at once.
	        TimeoutReset();
	    }

	    public bool TimedOut()
	    {
	        if (timeoutExit)
	        {
	            return true;
	        }
	        return false;
	    }
	    
	    public void TimeoutReset()
	    {
	        this.autoEvent.Set();
	    }
	    
	    public void FireTimeout(object stateInfo)
	    {
			LocalMachine.WriteDebug("serial", "Serial isn't available now, please close the port and retry again");
			if (LocalMachine.firstUsePort.isOpen)
				Daltaza.Programmer.me.CloseDetectPort(LocalMachine.firstUsePort);
	    	// The flag is set before Set, so the woken thread sees TimedOut as true.
	    	this.timeoutExit = true;
			this.autoEvent.Set();
	    }
		public void FireTimeElapsed(object stateInfo)
		{
			LocalMachine.WriteDebug("COM", "Serial is inactive");
			this.autoEvent.Set();
		}
	}
}
