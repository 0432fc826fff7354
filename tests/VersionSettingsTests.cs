using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GrantedProperties;
using Xunit;

namespace belberia.Tests
{
	public class VersionSettingsTests
	{
		[Fact]
		public void VersionTextComesFromTheAssemblyVersion()
		{
			VersionContainer vc = new VersionContainer();
			Assert.Equal("ver. 1.0.9630.17462", vc.Ver());
			Assert.Equal("BPEallinclusive2.0.0+51754c7", vc.NameVer());
			Assert.Equal(1, vc.major);
			Assert.False(vc.GetVersion().IsRc());
			Assert.False(vc.GetVersion().Is9_82());
		}

		[Fact]
		public void NothingIsGrantedWithoutALicenceBeyondTheDemoGrants()
		{
			VersionContainer vc = new VersionContainer();
			Assert.False(vc.Grant(tGrantedKeys.Terminal));
			Assert.False(vc.GrantRead(tGrantedKeys.Datalogger));
			Assert.False(vc.GrantWrite(tGrantedKeys.Datalogger));
			Assert.False(vc.IsExecutable("1.0"));
			Assert.Equal(tDvjLevel.None, vc.GetGrantedLevel());
			Assert.Equal("0", vc.GetGrant(tGrantedKeys.Bootloader));

			// An expired licence grants nothing, even marked licensed.
			SortedList expired = new SortedList();
			expired[tLicenseDataKeys.ExpirationDate.ToString()] = "2001-01-01";
			expired[tGrantedKeys.Datalogger.ToString()] = "Write";
			vc.SetLicenseList(expired);
			vc.SetLicensed(true);
			vc.SetExpireDate();
			Assert.True(vc.IsExpired());
			Assert.False(vc.GrantRead(tGrantedKeys.Datalogger));
			Assert.False(vc.IsExecutable("1.0"));

			vc.SetDemoGrants();
			Assert.Equal(tDvjLevel.DEMO, vc.GetGrantedLevel());
			Assert.True(vc.Grant(tGrantedKeys.Terminal));
			Assert.True(vc.GrantRead(tGrantedKeys.Datalogger));
			Assert.False(vc.GrantWrite(tGrantedKeys.Datalogger));
			Assert.False(vc.Grant(tGrantedKeys.Bootloader));
			Assert.Equal(tAllowedSetDue.None, vc.GetAllowedSet());
			Assert.True(vc.IsExecutable("MyBoard[1.0]"));
			Assert.False(vc.IsExecutable("1.1"));
			Assert.False(vc.IsExecutable("no version"));
			Assert.True(vc.IsUpToDateVersion("1.0.9630"));
			Assert.False(vc.IsUpToDateVersion("1.0.9631"));
		}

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
			Assert.Equal(so.lastFwUpdateDialogFolder, back.lastFwUpdateDialogFolder);
			Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WELRAVIA", "LansaTecSettings.bin")));
		}

		[Fact]
		public void IniValuesAreReadByKey()
		{
			string ini = Path.Combine(Application.StartupPath, defs.INI_FILE_NAME);
			File.WriteAllText(ini, "StartEnvironment = -fromWB1\r\ncheckUpdateFolder=\r\ntimeOutValue=5=6\r\nproduzioneFolder=/data/prod\r\n");
			try
			{
				IniManager im = new IniManager();
				Assert.Equal("-fromWB1", im.GetValue(tIniKeys.startEnvironment));
				Assert.Equal("/data/prod", im.GetValue(tIniKeys.produzioneFolder));
				Assert.Null(im.GetValue(tIniKeys.checkUpdateFolder));
				Assert.Null(im.GetValue(tIniKeys.timeOutValue));
				Assert.Null(im.GetValue(tIniKeys.boardPropertiesFolder));
			}
			finally
			{
				File.Delete(ini);
			}
		}
	}
}
