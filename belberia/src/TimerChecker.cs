/*
 * Tracks a timeout in one of two ways. The AutoResetEvent constructor pairs with FireTimeout and
 * FireTimeElapsed, which fit a timer callback and signal the event. The named constructor is
 * instead polled through SetStart and GetElapsed.
 */
using System.Threading;

namespace belberia
{
	public class TimerChecker
	{
	    bool timeoutExit;
	    AutoResetEvent autoEvent;
	    string name;
	    string message;
	    System.DateTime end;
	    
	    public TimerChecker(AutoResetEvent autoEvent)
	    {
	        this.timeoutExit = false;
	        this.autoEvent = autoEvent;
	        TimeoutReset();
	    }

	    /// <summary>
	    /// A checker that is asked, rather than woken: SetStart gives the start and the span,
	    /// GetElapsed tells whether the span is over. name and message go to the debug output.
	    /// </summary>
	    public TimerChecker(string name, string message)
	    {
	        this.name = name;
	        this.message = message;
	    }

	    public void SetStart(System.DateTime start, int ms)
	    {
	        this.end = start.AddMilliseconds(ms);
	        this.timeoutExit = false;
	    }

	    public bool GetElapsed()
	    {
	        // end is compared with DateTime.UtcNow, so start must be UTC time. The debug line is
	        // written once per span.
	        if (!timeoutExit && System.DateTime.UtcNow >= end)
	        {
	            timeoutExit = true;
	            System.Diagnostics.Debug.WriteLine(name + ": " + message);
	        }
	        return timeoutExit;
	    }

	    public bool TimedOut()
	    {
	        if (timeoutExit)
	        {
	            return true;
	        }
	        return false;
	    }
	    
	    /// <summary>
	    /// Needs the event constructor; in polled mode autoEvent is null and this throws.
	    /// </summary>
	    public void TimeoutReset()
	    {
	        this.timeoutExit = false;
	        this.autoEvent.Reset();
	    }
	    
	    /// <summary>
	    /// Unlike FireTimeElapsed, this also sets timeoutExit, so TimedOut then reports true.
	    /// </summary>
	    public void FireTimeout(object stateInfo)
	    {
			System.Diagnostics.Debug.WriteLine("serial: Serial isn't available now, please close the port and retry again");
	    	this.timeoutExit = true;
			this.autoEvent.Set();
	    }
		public void FireTimeElapsed(object stateInfo)
		{
			System.Diagnostics.Debug.WriteLine("COM: Serial is inactive");
			this.autoEvent.Set();
		}
	}
}
