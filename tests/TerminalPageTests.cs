/*
 * Drives the Terminal tab against a Board: keys typed into the display, line history and echo, and
 * the editor's open, change, save and cancel. It also sends and checks assignment lines, reads the
 * tables back and steps the font size. Handlers are called by name through Kit's Call, and
 * background work is awaited by polling with Until.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	// The Terminal tab's jobs, driven through Form1's own methods.
	[Collection("CommonSerial")]
	public class TerminalPageTests
	{
		/// <summary>
		/// A shown main window whose terminal is open on the board's port.
		/// </summary>
		static Form1 OpenTerminal(Board board)
		{
			Form1 form = board.Window();
			Call(form, "TerminalToggleOpenClose");
			// The status text is the failure message, so a port that fails to open tells why.
			Assert.True(Field<ToolStripButton>(form, "terminalOpenToolStripButton").Checked, Field<ToolStripStatusLabel>(form, "statusMessage").Text);
			return form;
		}

		[Fact]
		public void LineTypedInTheTerminalReachesTheBoardAndItsAnswerTheDisplay()
		{
			using (Board board = new Board(50))
			{
				Form1 form = OpenTerminal(board);
				RichTextBox display = Field<RichTextBox>(form, "richTextBoxTerminalDisplay");
				// The backspace removes the x, so the board gets "stat" and answers "SIM 1.0". The
				// echoed line ends in a newline.
				foreach (char c in "statx\b\r")
					Call(form, "richTextBoxTerminalDisplay_KeyPress", display, new KeyPressEventArgs(c));
				Assert.True(Until(() => display.Text.Contains("SIM 1.0")));
				Assert.Contains("stat\n", display.Text);

				// The line typed comes back with the up arrow, and goes with the down arrow.
				Label edit = Field<Label>(form, "labelHistory");
				// Up puts the last line sent in the history label, and Down steps past it to an
				// empty line.
				Call(form, "richTextBoxTerminalDisplay_KeyDown", display, new KeyEventArgs(Keys.Up));
				Assert.Equal("stat", edit.Text);
				Call(form, "richTextBoxTerminalDisplay_KeyDown", display, new KeyEventArgs(Keys.Down));
				Assert.Equal("", edit.Text);

				// With echo off the line sent no longer shows; the board's answer does.
				Field<ToolStripMenuItem>(form, "echoOffToolStripMenuItem").PerformClick();
				foreach (char c in "hello\r")
					Call(form, "richTextBoxTerminalDisplay_KeyPress", display, new KeyPressEventArgs(c));
				Assert.True(Until(() => display.Text.Contains("Unknown command: hello")));
				// Equal first and last positions mean "hello" shows once, inside the board's
				// answer and not as an echo.
				Assert.Equal(display.Text.IndexOf("hello"), display.Text.LastIndexOf("hello"));

				Call(form, "TerminalToggleOpenClose");
				Assert.False(Field<ToolStripButton>(form, "terminalOpenToolStripButton").Checked);
				// Closing the port also disables the send button.
				Assert.False(Field<Button>(form, "buttonTEsend").Enabled);
			}
		}

		[Fact]
		public void FileOpenedEditedAndSavedInTheEditor()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "motor[0].speed=1200\n");
			Form1 form = Window();
			try
			{
				RichTextBox edit = Field<RichTextBox>(form, "richTextBoxTerminalEdit");
				ToolStripButton save = Field<ToolStripButton>(form, "saveToolStripButton");
				Call(form, "TerminalEditOpen", path);
				Assert.Equal(tStatusTerminalEdit.Open, Form1.myTextEditor.GetStatusTE());
				Assert.Equal(path, Field<TextBox>(form, "textBoxWorkFile").Text);
				// Nothing is changed yet, so Save stays disabled.
				Assert.False(save.Enabled);

				edit.AppendText("motor[1].speed=900");
				Assert.Equal(tStatusTerminalEdit.Modified, Form1.myTextEditor.GetStatusTE());
				save.PerformClick();
				Assert.Equal(tStatusTerminalEdit.Saved, Form1.myTextEditor.GetStatusTE());
				// The appended text follows the file's trailing newline, so the file now holds two
				// lines.
				Assert.Equal(new[] { "motor[0].speed=1200", "motor[1].speed=900" }, File.ReadAllLines(path));

				// Cancel drops the changes: the working file is read again.
				edit.AppendText("x");
				Field<ToolStripButton>(form, "cancelToolStripButton").PerformClick();
				Assert.DoesNotContain("x", edit.Text);

				// The path is 1 + 70 + 10 = 81 characters long. It is cut to 60, keeping the
				// leading "/" and the "/table.txt" tail around "...".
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
				RichTextBox edit = Field<RichTextBox>(form, "richTextBoxTerminalEdit");
				ToolStripStatusLabel status = Field<ToolStripStatusLabel>(form, "statusMessage");
				Func<bool> idle = () => !Field<System.ComponentModel.BackgroundWorker>(form, "backgroundWorkerSendOrCheck").IsBusy;
				// The comment line is not counted and spaces around "=" are allowed, so three
				// assignments are sent and verified. The board then holds motor[1].ramp at 15.
				edit.Text = "// motors\nmotor[0].speed = 1200\nmotor[1].speed=900\nmotor[1].ramp=15\n";

				// Send with Check ticked: sent, then read back and found equal.
				Field<CheckBox>(form, "checkBoxTEcheck").Checked = true;
				Field<Button>(form, "buttonTEsend").PerformClick();
				Assert.True(Until(idle));
				Assert.Equal("3 " + W("VerifyMessage_Assignements"), status.Text);
				Assert.Equal(Color.DarkGreen, status.ForeColor);
				Field<CheckBox>(form, "checkBoxTEcheck").Checked = false;

				// Only the editor's text becomes 20. The check finds the board's 15 and fills the
				// message with motor, 1, ramp, 15 and 20.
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
				// The read-back lists what the board holds, including motor[2].speed from the last
				// send. Replacing the editor's text marks it Modified.
				Assert.Equal(new[] { "motor[0].speed=1200", "motor[1].speed=900", "motor[1].ramp=15", "motor[2].speed=1", "" }, edit.Lines);
				Assert.Equal(tStatusTerminalEdit.Modified, Form1.myTextEditor.GetStatusTE());
			}
		}

		[Fact]
		public void FontEnlargedAndReducedWithinTheThreeSizes()
		{
			Form1 form = new Form1();
			try
			{
				RichTextBox display = Field<RichTextBox>(form, "richTextBoxTerminalDisplay");
				ToolStripMenuItem enlarge = Field<ToolStripMenuItem>(form, "toolStripMenuFontEnlarge");
				ToolStripMenuItem reduce = Field<ToolStripMenuItem>(form, "toolStripMenuFontReduce");
				// The sizes are 8, 12 and 18 points. Three enlarges stop at 18, index 2, and a
				// reduce gives 12. Further reduces stop at 8, index 0.
				for (int i = 0; i < 3; i++)
					enlarge.PerformClick();
				Assert.Equal(18f, display.Font.Size);
				Assert.Equal(2, Field<SettingsObject>(form, "mySettings").RtfDisplayFontIndex);
				reduce.PerformClick();
				Assert.Equal(12f, display.Font.Size);
				for (int i = 0; i < 3; i++)
					reduce.PerformClick();
				Assert.Equal(8f, display.Font.Size);
				Assert.Equal(0, Field<SettingsObject>(form, "mySettings").RtfDisplayFontIndex);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
