/*
 * Drives the licence side of Form1 through its own fields: the unregistered start and its demo
 * grants, the Registration form's refusals and request letter, refused service-user and elevation
 * passwords, and a device file encrypted and read back. Each test builds and disposes its own form
 * or containers; only the encryption test writes files, in a temporary folder removed in finally.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;
using GrantedProperties;
using Xunit;
using static belberia.Tests.Kit;

namespace belberia.Tests
{
	public class LicenceTests
	{
		[Fact]
		public void TheStartRunsUnregisteredWithTheDemoGrantsOnly()
		{
			using (Form1 form = new Form1())
			{
				VersionContainer vc = Field<VersionContainer>(form, "myVC");
				// With no licence the state counted is expired, not the expiring warning, so both
				// flags are checked together.
				Assert.True(vc.IsExpired());
				Assert.False(vc.IsExpiring());
				Assert.Equal(tDvjLevel.DEMO, vc.GetGrantedLevel());
				// Demo grants: Terminal whole, Datalogger for reading only, Bootloader refused,
				// and ShowGrants must list it with 0.
				Assert.True(vc.Grant(tGrantedKeys.Terminal));
				Assert.True(vc.GrantRead(tGrantedKeys.Datalogger));
				Assert.False(vc.GrantWrite(tGrantedKeys.Datalogger));
				Assert.False(vc.Grant(tGrantedKeys.Bootloader));
				Assert.Equal(tAllowedSetDue.None, vc.GetAllowedSet());
				Assert.Contains("Bootloader = 0", vc.ShowGrants());

				using (about splash = new about(vc, Field<CryptoService>(form, "myCrypto"), tAboutCall.StartingWindow))
				{
					Assert.Contains(vc.NameVer(), Field<Label>(splash, "labelVersion").Text);
					Assert.StartsWith("Unregistered", Field<Label>(splash, "labelRegistration").Text);
				}
			}
		}

		[Fact]
		public void RegistrationRefusesHereByTheHostNameRuleAndWithoutTheAgreement()
		{
			using (Form1 form = new Form1())
			using (Registration reg = new Registration(Field<VersionContainer>(form, "myVC"), Field<NamesContainer>(form, "myNC"), 2))
			{
				string host = Dns.GetHostName();
				TextBox dnsBox = Field<TextBox>(reg, "textBox1");
				Assert.Equal(host, dnsBox.Text);

				// The agreement ticked: the host name decides (length 10, then the "km-" prefix).
				Field<CheckBox>(reg, "checkBox1").Checked = true;
				Call(reg, "CheckFields");
				// The expected code is worked out from this computer's name, so the test holds on
				// any machine: a 12-character name gives 4, a 10-character name gives 2 with the
				// km- prefix and 3 without.
				Assert.Equal(host.Length != 10 ? 4 : (host.StartsWith("km-") ? 2 : 3), Field<int>(reg, "error"));

				// A company host name, but no agreement file beside the program.
				dnsBox.Text = "km-0000001";
				Field<CheckBox>(reg, "checkBox1").Checked = false;
				Call(reg, "CheckFields");
				// This name is 10 long and carries the prefix, so the host rule adds no other code
				// and 2 is expected with the box unticked.
				Assert.Equal(2, Field<int>(reg, "error"));

				// The request letter names this computer.
				Field<TextBox>(reg, "textBox0").Text = "A. Tester";
				ComputerInfo ci = Field<ComputerInfo>(reg, "ci");
				Assert.Contains("name = A. Tester", ci.EmailBody);
				Assert.Contains("DNS-name " + host, ci.EmailBody);
				Assert.Contains("MAC " + ci.MacAddress, ci.EmailBody);
				Assert.Contains(Environment.OSVersion.ToString(), ci.EmailBody);

				// Back, shown by the second box, goes to the application panel.
				reg.Show();
				Field<CheckBox>(reg, "checkBox2").Checked = true;
				Field<Button>(reg, "button2").PerformClick();
				Assert.True(Field<Panel>(reg, "panelApplicationInfo").Visible);
				Assert.False(Field<Panel>(reg, "panelComputerInfo").Visible);
			}
		}

		[Fact]
		public void EveryServiceUserAndElevationPasswordIsRefused()
		{
			VersionContainer vc = new VersionContainer();
			CryptoService cs = new CryptoService();
			// An empty password makes VerifySuperuserPwd throw rather than return false.
			Assert.Throws<CryptographicException>(() => vc.VerifySuperuserPwd("", cs));
			foreach (tAboutCall call in new[] { tAboutCall.SuperuserAuthentication, tAboutCall.ElevationAuthentication })
			{
				foreach (string pwd in new[] { "", "0", "<SUPERUSER_SEED_HEX>" })
				{
					using (about box = new about(vc, cs, call))
					{
						// Button.PerformClick does nothing while the button cannot be selected, so
						// each box is shown first; every password, under both calls, must end in
						// Abort.
						box.Show();
						Field<TextBox>(box, "textBoxPwd").Text = pwd;
						Field<Button>(box, "buttonOK").PerformClick();
						Assert.Equal(DialogResult.Abort, box.DialogResult);
					}
				}
			}
			Assert.False(vc.IsSuperuser());
		}

		[Fact]
		public void ADvjEncryptedToDvjxDecryptsBackEqual()
		{
			string dir = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				string plain = Path.Combine(dir, "board.dvj");
				string text = "{ \"device\": \"MAV\",\r\n  \"baud\": 19200 }\r\n";
				File.WriteAllText(plain, text);
				using (Form1 form = new Form1())
				{
					// EncryptFile returns the path it wrote, the .dvj name with the encrypted
					// extension, and the device name must not appear in that file's text.
					string encrypted = (string)Call(form, "EncryptFile", plain, FileExtensions.dvjEncrypted);
					Assert.Equal(Path.Combine(dir, "board.dvjx"), encrypted);
					Assert.DoesNotContain("MAV", File.ReadAllText(encrypted));
					Assert.True((bool)Call(form, "DecryptFile", encrypted));
					// Decryption writes beside the source as board.decrypted.dvj; the text, CRLF
					// line ends included, must match what was written.
					Assert.Equal(text, File.ReadAllText(Path.Combine(dir, "board.decrypted.dvj")));

					// A file encrypted elsewhere does not open.
					File.WriteAllBytes(Path.Combine(dir, "other.dvjx"), new byte[32]);
					// Bytes this form never encrypted must fail with CryptographicException or a
					// subclass of it.
					Assert.ThrowsAny<CryptographicException>(() => Field<CryptoService>(form, "myCrypto").ReadEncrypted(Path.Combine(dir, "other.dvjx")));
				}
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
