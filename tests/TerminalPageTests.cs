using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belberia.Tests
{
	// The runner must run with LD_PRELOAD=stubs/ptyfix.so and under xvfb-run (see
	// DataloggerOneTests). The Terminal tab's jobs, driven through Form1's own methods.
	[Collection("CommonSerial")]
	public class TerminalPageTests
	{
		/// <summary>
		/// The simulated board (stubs/board.py with its board_*.py modules) on /dev/ttyUSB<n>.
		/// </summary>
		class Board : IDisposable
		{
			public readonly string port;
			Process process;

			public Board(int n)
			{
				port = "/dev/ttyUSB" + n;
				string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
				process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "board.py") + "\" --port " + port) { UseShellExecute = false });
				for (int i = 0; i < 100 && !File.Exists(port); i++)
					Thread.Sleep(50);
			}

			public void Dispose()
			{
				process.Kill();
				process.WaitForExit(5000);
				if (File.Exists(port))
					File.Delete(port);
			}
		}

		/// <summary>
		/// Posts to the window's thread, as under Application.Run: Mono's own WinForms context
		/// posts to the first thread that made one, which another test may have ended.
		/// </summary>
		class FormContext : SynchronizationContext
		{
			Control control;

			public FormContext(Control c)
			{
				control = c;
			}

			public override void Post(SendOrPostCallback d, object state)
			{
				control.BeginInvoke(d, state);
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		static T Get<T>(Form1 form, string field)
		{
			return (T)typeof(Form1).GetField(field, Any).GetValue(form);
		}

		static object Call(Form1 form, string method, params object[] args)
		{
			return typeof(Form1).GetMethod(method, Any).Invoke(form, args);
		}

		static string W(string name)
		{
			return (string)typeof(Form1).Assembly.GetType("belberia.Woerter").GetProperty(name, Any).GetValue(null);
		}

		static bool Until(Func<bool> done)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		/// <summary>
		/// A shown main window whose terminal is open on the board's port.
		/// </summary>
		static Form1 OpenTerminal(Board board)
		{
			Form1 form = new Form1();
			form.Show();
			SynchronizationContext.SetSynchronizationContext(new FormContext(form));
			Get<SettingsObject>(form, "mySettings").portName = board.port;
			Call(form, "TerminalToggleOpenClose");
			Assert.True(Get<ToolStripButton>(form, "terminalOpenToolStripButton").Checked, Get<ToolStripStatusLabel>(form, "statusMessage").Text);
			return form;
		}

		[Fact]
		public void LineTypedInTheTerminalReachesTheBoardAndItsAnswerTheDisplay()
		{
			using (Board board = new Board(50))
			{
				Form1 form = OpenTerminal(board);
				try
				{
					RichTextBox display = Get<RichTextBox>(form, "richTextBoxTerminalDisplay");
					foreach (char c in "statx\b\r")
						Call(form, "richTextBoxTerminalDisplay_KeyPress", display, new KeyPressEventArgs(c));
					Assert.True(Until(() => display.Text.Contains("SIM 1.0")));
					Assert.Contains("stat\n", display.Text);

					// The line typed comes back with the up arrow, and goes with the down arrow.
					Label edit = Get<Label>(form, "labelHistory");
					Call(form, "richTextBoxTerminalDisplay_KeyDown", display, new KeyEventArgs(Keys.Up));
					Assert.Equal("stat", edit.Text);
					Call(form, "richTextBoxTerminalDisplay_KeyDown", display, new KeyEventArgs(Keys.Down));
					Assert.Equal("", edit.Text);

					// With echo off the line sent no longer shows; the board's answer does.
					Get<ToolStripMenuItem>(form, "echoOffToolStripMenuItem").PerformClick();
					foreach (char c in "hello\r")
						Call(form, "richTextBoxTerminalDisplay_KeyPress", display, new KeyPressEventArgs(c));
					Assert.True(Until(() => display.Text.Contains("Unknown command: hello")));
					Assert.Equal(display.Text.IndexOf("hello"), display.Text.LastIndexOf("hello"));

					Call(form, "TerminalToggleOpenClose");
					Assert.False(Get<ToolStripButton>(form, "terminalOpenToolStripButton").Checked);
					Assert.False(Get<Button>(form, "buttonTEsend").Enabled);
				}
				finally
				{
					form.Close();
				}
			}
		}

		[Fact]
		public void FileOpenedEditedAndSavedInTheEditor()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "motor[0].speed=1200\n");
			Form1 form = new Form1();
			form.Show();
			try
			{
				RichTextBox edit = Get<RichTextBox>(form, "richTextBoxTerminalEdit");
				ToolStripButton save = Get<ToolStripButton>(form, "saveToolStripButton");
				Call(form, "TerminalEditOpen", path);
				Assert.Equal(tStatusTerminalEdit.Open, Form1.myTextEditor.GetStatusTE());
				Assert.Equal(path, Get<TextBox>(form, "textBoxWorkFile").Text);
				Assert.False(save.Enabled);

				edit.AppendText("motor[1].speed=900");
				Assert.Equal(tStatusTerminalEdit.Modified, Form1.myTextEditor.GetStatusTE());
				save.PerformClick();
				Assert.Equal(tStatusTerminalEdit.Saved, Form1.myTextEditor.GetStatusTE());
				Assert.Equal(new[] { "motor[0].speed=1200", "motor[1].speed=900" }, File.ReadAllLines(path));

				// Cancel drops the changes: the working file is read again.
				edit.AppendText("x");
				Get<ToolStripButton>(form, "cancelToolStripButton").PerformClick();
				Assert.DoesNotContain("x", edit.Text);

				string longPath = "/" + new string('d', 70) + "/table.txt";
				string shortPath = (string)Call(form, "ShortenFilepath", longPath);
				Assert.Equal(60, shortPath.Length);
				Assert.StartsWith("/...", shortPath);
				Assert.EndsWith("/table.txt", shortPath);
			}
			finally
			{
				form.Close();
				File.Delete(path);
			}
		}

		[Fact]
		public void TxtSentCheckedWithOneMismatchAndTablesReadBack()
		{
			using (Board board = new Board(51))
			{
				Form1 form = OpenTerminal(board);
				try
				{
					RichTextBox edit = Get<RichTextBox>(form, "richTextBoxTerminalEdit");
					ToolStripStatusLabel status = Get<ToolStripStatusLabel>(form, "statusMessage");
					Func<bool> idle = () => !Get<System.ComponentModel.BackgroundWorker>(form, "backgroundWorkerSendOrCheck").IsBusy;
					edit.Text = "// motors\nmotor[0].speed = 1200\nmotor[1].speed=900\nmotor[1].ramp=15\n";

					// Send with Check ticked: sent, then read back and found equal.
					Get<CheckBox>(form, "checkBoxTEcheck").Checked = true;
					Get<Button>(form, "buttonTEsend").PerformClick();
					Assert.True(Until(idle));
					Assert.Equal("3 " + W("VerifyMessage_Assignements"), status.Text);
					Assert.Equal(Color.DarkGreen, status.ForeColor);
					Get<CheckBox>(form, "checkBoxTEcheck").Checked = false;

					edit.Text = edit.Text.Replace("ramp=15", "ramp=20");
					Call(form, "TxtCheck");
					Assert.True(Until(idle));
					Assert.Equal(string.Format(W("VerifyMessage_FoundErrorOn"), "motor", "1", "ramp", "15", "20"), status.Text);
					Assert.Equal(Color.Red, status.ForeColor);

					// A line that is no table cell is a syntax error and is not sent; a line the board
					// refuses is one too, and its message stays after the good lines that follow.
					edit.Text = "motor[2].speed=1\nspeed 5\nmotor[3].speed=\nmotor[2].speed=1\n";
					Call(form, "TxtSend");
					Assert.True(Until(idle));
					Assert.Equal(W("VerifyMessage_TableSyntaxError") + ": " + W("VerifyMessage_Line") + "3", status.Text);

					Call(form, "TxtGetTables");
					Assert.True(Until(idle));
					Assert.Equal(new[] { "motor[0].speed=1200", "motor[1].speed=900", "motor[1].ramp=15", "motor[2].speed=1", "" }, edit.Lines);
					Assert.Equal(tStatusTerminalEdit.Modified, Form1.myTextEditor.GetStatusTE());
				}
				finally
				{
					form.Close();
				}
			}
		}

		[Fact]
		public void FontEnlargedAndReducedWithinTheThreeSizes()
		{
			Form1 form = new Form1();
			try
			{
				RichTextBox display = Get<RichTextBox>(form, "richTextBoxTerminalDisplay");
				ToolStripMenuItem enlarge = Get<ToolStripMenuItem>(form, "toolStripMenuFontEnlarge");
				ToolStripMenuItem reduce = Get<ToolStripMenuItem>(form, "toolStripMenuFontReduce");
				for (int i = 0; i < 3; i++)
					enlarge.PerformClick();
				Assert.Equal(18f, display.Font.Size);
				Assert.Equal(2, Get<SettingsObject>(form, "mySettings").RtfDisplayFontIndex);
				reduce.PerformClick();
				Assert.Equal(12f, display.Font.Size);
				for (int i = 0; i < 3; i++)
					reduce.PerformClick();
				Assert.Equal(8f, display.Font.Size);
				Assert.Equal(0, Get<SettingsObject>(form, "mySettings").RtfDisplayFontIndex);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
