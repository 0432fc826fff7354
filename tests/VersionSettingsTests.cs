/*
 * Round-trips a SettingsObject through SettingsManager: a string, an integer, a size and an enum
 * come back as set. It also checks that the settings file exists under the local application data
 * folder.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace belberia.Tests
{
	public class VersionSettingsTests
	{
		[Fact]
		public void SettingsSavedAreLoadedBack()
		{
			// The test command points XDG_DATA_HOME (where the settings file lives) at a fresh folder.
			SettingsObject so = SettingsManager.Load();
			so.portName = "/dev/ttyUSB7";
			so.split1 = 123;
			so.mainWindowSize = new Size(640, 480);
			so.terminalLogStyle = tDisplayLineTag.Decorated;
			SettingsManager.Save(so);
			SettingsObject back = SettingsManager.Load();
			Assert.Equal("/dev/ttyUSB7", back.portName);
			Assert.Equal(123, back.split1);
			Assert.Equal(new Size(640, 480), back.mainWindowSize);
			Assert.Equal(tDisplayLineTag.Decorated, back.terminalLogStyle);
			// A field the test never sets must survive the round trip unchanged too.
			Assert.Equal(so.lastFwUpdateDialogFolder, back.lastFwUpdateDialogFolder);
			Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WELRAVIA", "LansaTecSettings.bin")));
		}
	}
}
