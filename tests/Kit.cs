using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// What the test classes share. The README's test command runs them with LD_PRELOAD=stubs/ptyfix.so
// (Mono's SerialPort opens the simulated board's pty), MONO_IOMAP=all and under xvfb-run.
namespace belberia.Tests
{
	/// <summary>
	/// The tests that open CommonSerial's static port or drive a main window on it (Form1 keeps its
	/// CommonSerial and the helpers on it in static fields, which a window built by a test running
	/// beside would replace): they run one at a time, with no other test beside them.
	/// </summary>
	[CollectionDefinition("CommonSerial", DisableParallelization = true)]
	public class CommonSerialCollection
	{
	}

	/// <summary>
	/// A python3 stand-in of stubs/ (args: python3's arguments; env: its variables, NAME=value) run
	/// until it prints a line starting with ready; its output lines are collected. Stopped by Dispose.
	/// </summary>
	class Host : IDisposable
	{
		public readonly BlockingCollection<string> lines = new BlockingCollection<string>();
		readonly Process process;

		public Host(string args, string ready, params string[] env)
		{
			// The variables go through env: reading this process's environment while a variable is
			// set can crash Mono.
			process = Process.Start(new ProcessStartInfo("env", string.Concat(env.Select(e => "\"" + e + "\" ")) + "python3 " + args) { UseShellExecute = false, RedirectStandardOutput = true });
			process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
			process.BeginOutputReadLine();
			WaitFor(ready);
		}

		public void WaitFor(string start)
		{
			string line;
			while (lines.TryTake(out line, 10000))
				if (line.StartsWith(start))
					return;
			throw new TimeoutException(start);
		}

		public void Signal(string name)
		{
			Process.Start(new ProcessStartInfo("kill", "-" + name + " " + process.Id) { UseShellExecute = false }).WaitForExit(5000);
		}

		public virtual void Dispose()
		{
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit(5000);
		}
	}

	/// <summary>
	/// The simulated board (stubs/board.py with its board_*.py modules) on Port(name), its memories
	/// in the folder dir (BOARD_DIR); the CommonSerial Serial set on it is released by Dispose.
	/// </summary>
	class Board : Host
	{
		public readonly string port, dir;
		CommonSerial cs;
		Form1 form;

		public Board(object name, params string[] env)
			: base(Kit.Stub("board.py") + " --port " + Port(name), "board on", env.Concat(new[] { "BOARD_DIR=" + Dir(name) }).ToArray())
		{
			port = Port(name);
			dir = Dir(name);
		}

		/// <summary>
		/// /dev/ttyUSB&lt;the runner's process id&gt;_&lt;name&gt;: runs on one machine never share a port.
		/// </summary>
		public static string Port(object name)
		{
			return "/dev/ttyUSB" + Process.GetCurrentProcess().Id + "_" + name;
		}

		/// <summary>
		/// The board's folder, made before the board starts (a test may fill it first).
		/// </summary>
		public static string Dir(object name)
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "board" + Process.GetCurrentProcess().Id + "_" + name)).FullName;
		}

		/// <summary>
		/// cs (or a new CommonSerial) set on the board's port at 19200 8E1, opened unless open is false.
		/// </summary>
		public CommonSerial Serial(CommonSerial cs = null, bool open = true, tPortStatusGsm status = tPortStatusGsm.standard)
		{
			this.cs = cs = cs ?? new CommonSerial(null);
			cs.UpdatePort(status, port, 19200, Parity.Even, 8, StopBits.One);
			if (open)
				cs.Open();
			return cs;
		}

		/// <summary>
		/// The main window (Kit.Window) on the board's port, as the port list sets it; closed by Dispose.
		/// </summary>
		public Form1 Window()
		{
			form = Kit.Window();
			Kit.Field<SettingsObject>(form, "mySettings").portName = port;
			return form;
		}

		public override void Dispose()
		{
			if (form != null)
				form.Close();
			if (cs != null)
				cs.ReleaseSerialPort();
			base.Dispose();
			File.Delete(port);
			Directory.Delete(dir, true);
		}
	}

	/// <summary>
	/// Reflection on the program's members, the main window and its message loop.
	/// </summary>
	static class Kit
	{
		public static readonly string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
		public const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		public static string Stub(string file)
		{
			return "\"" + Path.Combine(root, "stubs", file) + "\"";
		}

		/// <summary>
		/// The register's database server (started by stubs/db.sh unless it runs): the ODBC
		/// connection string of the data source it registers.
		/// </summary>
		public static string Register()
		{
			ProcessStartInfo psi = new ProcessStartInfo("bash", Stub("db.sh")) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process p = Process.Start(psi))
			{
				string dsn = p.StandardOutput.ReadToEnd().Trim();
				p.WaitForExit();
				Assert.Equal(0, p.ExitCode);
				return "DSN=" + dsn;
			}
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Any).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
		}

		/// <summary>
		/// A text of the program's Woerter resources.
		/// </summary>
		public static string W(string name)
		{
			return new System.Resources.ResourceManager("belberia.Woerter", typeof(Form1).Assembly).GetString(name);
		}

		/// <summary>
		/// Runs the message loop until done() or ms have passed; gives done().
		/// </summary>
		public static bool Until(Func<bool> done, int ms = 30000)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		/// <summary>
		/// Mono's WindowsFormsSynchronizationContext hands everything posted to one control, made on
		/// the first thread that used it (in a test run, the UI thread of an earlier test, gone
		/// since): Here points it at a control of this thread, as under a program's one
		/// Application.Run, so that the workers' posts run in this thread's message loop.
		/// </summary>
		public static void Here()
		{
			FieldInfo invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			if (invokeControl == null)
				return;
			Control control = new Control();
			control.CreateControl();
			invokeControl.SetValue(null, control);
		}

		/// <summary>
		/// The main window shown, its posts run here; the device dvj of belberia/Devices opened.
		/// </summary>
		public static Form1 Window(string dvj = null)
		{
			Here();
			Form1 f = new Form1();
			f.Show();
			if (dvj != null)
				Call(f, "DeviceOpen", Path.Combine(root, "belberia", "Devices", dvj));
			return f;
		}

		/// <summary>
		/// Clicks the window's button and runs the message loop until its worker (and idle, when
		/// given) tell the job has ended.
		/// </summary>
		public static void Run(Form1 f, string button, string worker, Func<bool> idle = null)
		{
			Field<Button>(f, button).PerformClick();
			Until(() => !Field<System.ComponentModel.BackgroundWorker>(f, worker).IsBusy && (idle == null || idle()));
		}

		/// <summary>
		/// The device of a description's text, as DeviceOpen expands it.
		/// </summary>
		public static DeviceObject Expand(string json)
		{
			DeviceReader reader = new DeviceReader();
			reader.SetRawStr(System.Text.Encoding.UTF8.GetBytes(json));
			return (DeviceObject)new JsonExpando(null, null, null, new LogicalExpressionParser(), null, null, null, null, null).Expand(reader.GetRawStr(), reader, false);
		}
	}
}
