using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program keeps its serial port, settings file and WinForms state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belberia.Tests
{
	// Closing the window releases CommonSerial's port, which is static: this class shares the
	// collection of the classes that open it.
	[Collection("CommonSerial")]
	public class StartTests
	{
		[Fact]
		public void MainOpensTheWindowAndTheSizeItClosedWithComesBackAtTheNextStart()
		{
			MethodInfo main = typeof(TerminalMain).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			Thread ui = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Form1 window = null;
			for (int i = 0; i < 200 && window == null; i++)
			{
				Thread.Sleep(50);
				window = Application.OpenForms.OfType<Form1>().FirstOrDefault();
			}
			Assert.NotNull(window);
			bool shown = false;
			window.Invoke((MethodInvoker)delegate
			{
				shown = window.Visible && window.MainMenuStrip.Items.Count == 5;
				window.WindowState = FormWindowState.Normal;
				window.Size = new Size(820, 610);
				window.Close();
			});
			Assert.True(ui.Join(10000));
			Assert.True(shown);

			using (Form1 next = new Form1())
			{
				Assert.Equal(new Size(820, 610), next.Size);
			}
		}
	}
}
