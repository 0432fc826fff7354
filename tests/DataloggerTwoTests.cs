/*
 * Runs a RemoteMonitor straight on a board's serial link, with no main window. The test checks
 * that one session reports every line the board sends and closes itself at its end. It also checks
 * that the session writes a log built from the header and legend files placed in the board's Z
 * folder beforehand.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace belberia.Tests
{
	[Collection("CommonSerial")]
	public class DataloggerTwoTests
	{
		[Fact]
		public void RemoteMonitorSessionIsAcknowledgedAndLogged()
		{
			// The header and legend files must exist before the board and monitor start.
			string z = Path.Combine(Board.Dir(32), "Z");
			Directory.CreateDirectory(z);
			File.WriteAllText(Path.Combine(z, "RemoteMonitorHeader.txt"), "MONITOR\r\n");
			File.WriteAllText(Path.Combine(z, "RemoteMonitorLegend.txt"), "T\r\nP\r\n");
			using (Board board = new Board(32))
			{
				string dir = board.dir;
				RemoteMonitor rm = new RemoteMonitor(board.Serial(), new SessionContainer(), new NamesContainer(dir, dir, "user", dir, dir, new VersionContainer()), new VersionContainer());
				List<string> shown = new List<string>();
				// The session's last event comes once it is closed and its log written.
				bool ended = false;
				// Events arrive off the test thread, so shown and ended are touched only under the
				// lock; ended records whether the monitor had already closed when the event came.
				rm.RemoteMonitorData += (s, e) => { lock (shown) { shown.Add(e.GetLine2()); ended = !rm.IsOpen(); } };
				rm.Open(tGsmConnection.GSM_CONNECTED);
				board.Signal("USR1");
				Kit.Until(() => { lock (shown) return ended; }, 8000);
				// The monitor's timer is stopped so that no further tick runs during the checks.
				rm.timer.Stop();
				Assert.False(rm.IsOpen());
				lock (shown)
					Assert.Equal(new[] { "@1;TEMP 21.5", "@2;PRESS 1013", "@1;LEVEL 42" }, shown.Distinct());
				string log = File.ReadAllText(Directory.GetFiles(Path.Combine(z, "Log"), "RemoteMonitor_*.txt").Single());
				Assert.Contains("MONITOR", log);
				// The legend's lines appear in the log separated by spaces.
				Assert.Contains(" T P ", log);
				Assert.Contains("@2;PRESS 1013", log);
			}
		}
	}
}
