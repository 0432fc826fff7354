/*
 * Expands the shipped simboard.dvj description with Kit.Expand and checks its tabs, sections,
 * parameter panels, defaults and cross rules. It also checks how those rules hide and disable
 * parameters after an edit or a device read, which malformed descriptions raise FormatException,
 * and which operators LogicalExpressionParser accepts. No port is opened, so the class runs
 * outside the CommonSerial collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace belberia.Tests
{
	public class DevicePagesTests
	{
		/// <summary>
		/// Read once; every test expands its own DeviceObject from this text, so changes made by
		/// one test do not reach another.
		/// </summary>
		static readonly string shipped = File.ReadAllText(Path.Combine(Kit.root, "belberia", "Devices", "simboard.dvj"));

		private static ParameterPanel Par(DeviceObject dev, string name)
		{
			// Searches the panels of all sections; Single throws if the name is missing or used
			// twice.
			return dev.tabControlCfg.arrCfgSectionObject.SelectMany(s => s.arrParPanel).Single(p => p.Name == name);
		}

		[Fact]
		public void ShippedDescriptionExpandsIntoItsSectionsAndParameters()
		{
			DeviceObject dev = Kit.Expand(shipped);

			CfgObject cfg = dev.tabControlCfg;
			Assert.Equal(new[] { tDeviceTab.Config, tDeviceTab.Monitor, tDeviceTab.Command }, dev.arrTabOrder);
			Assert.Equal("Board", cfg.TabPages[0].Text);
			Assert.Equal(new[] { "Setup", "Outputs", "Network" }, cfg.arrCfgSectionObject.Select(s => s.GetName()));
			CfgSectionObject setup = cfg.arrCfgSectionObject[0];
			Assert.Equal(new[] { "GAIN", "LABEL", "MODE", "OFFSET" }, Enumerable.Range(0, setup.GetParNumber()).Select(j => setup.GetParName(j)));
			// Seven parameters across the three sections, four of them in Setup.
			Assert.Equal(7, cfg.totalNumParameter);
			Assert.Equal("\r\n", dev.propertiesObj.readParTermination);
			Assert.Equal(5, dev.propertiesObj.charDelay);

			// each parameter edited by the control of its type, holding its default
			Assert.IsType<ComboBox>(Par(dev, "MODE").parValue);
			Assert.IsType<VelleMex.NumericUpDownPriterio>(Par(dev, "GAIN").parValue);
			Assert.IsType<BinaryBox>(Par(dev, "ALARM").parValue);
			// Default text values in the order of the names on the next line; LABEL's default is
			// empty.
			Assert.Equal(new[] { "1", "10", "0", "", "0", "3" },
				new[] { "MODE", "GAIN", "OFFSET", "LABEL", "ALARM", "LEDS" }.Select(n => Par(dev, n).strValue));
			Assert.Single(dev.arrCrossVisible);
			Assert.Single(dev.arrCrossEnable);
		}

		[Fact]
		public void RuleHidesAndDisablesParametersWhenTheirCauseChanges()
		{
			DeviceObject dev = Kit.Expand(shipped);
			// The controls are put on a shown form because WinForms reports Visible as true only
			// when the parents are shown too.
			using (Form f = new Form())
			{
				f.Controls.Add(dev.tabControlCfg);
				f.Show();
				ComboBox mode = (ComboBox)Par(dev, "MODE").parValue;
				ParameterPanel gain = Par(dev, "GAIN");
				ParameterPanel offset = Par(dev, "OFFSET");
				Assert.True(gain.Visible);
				Assert.False(offset.Enabled);

				mode.SelectedItem = "Off";
				// Choosing "Off" stores the value 0.
				Assert.Equal("0", Par(dev, "MODE").strValue);
				Assert.False(gain.Visible);

				mode.SelectedItem = "Automatic";
				Assert.True(gain.Visible);
				Assert.True(offset.Enabled);

				// a value read from the device runs the rules as an edit does
				CfgSectionObject setup = dev.tabControlCfg.arrCfgSectionObject[0];
				// The index of MODE within Setup is looked up by name, then set as a device read
				// would set it.
				setup.SetParValue(Enumerable.Range(0, setup.GetParNumber()).Single(j => setup.GetParName(j) == "MODE"), "0");
				Assert.Equal("Off", mode.SelectedItem);
				Assert.False(gain.Visible);
				Assert.False(offset.Enabled);

				// each section's tab can be chosen
				TabControl sections = ((CfgSectionGroupObject)dev.tabControlCfg.TabPages[0]).tabControl;
				sections.SelectedIndex = 1;
				Assert.Equal(1, sections.SelectedIndex);
			}
		}

		[Fact]
		public void MalformedDescriptionIsRefusedWithItsMessage()
		{
			string good = shipped;

			// Each case edits one spot in the good text; here a dropped comma after Delay is
			// reported with the line it is on.
			FormatException e = Assert.Throws<FormatException>(() => Kit.Expand(good.Replace("\"Delay\": 100,", "\"Delay\": 100")));
			Assert.Contains("line 10", e.Message);

			e = Assert.Throws<FormatException>(() => Kit.Expand(good.Replace("\"GridColCount\": 2, \"Width\": 260, \"Height\": 34", "\"GridColumns\": 2")));
			Assert.Contains("unknown key \"GridColumns\"", e.Message);

			// A section id without _tc is refused.
			e = Assert.Throws<FormatException>(() => Kit.Expand(good.Replace("\"Setup_tc1\"", "\"Setup1\"")));
			Assert.Contains("must hold _tc", e.Message);

			// An EffectArgs entry naming a parameter that does not exist.
			e = Assert.Throws<FormatException>(() => Kit.Expand(good.Replace("\"EffectArgs\": [ \"GAIN\" ]", "\"EffectArgs\": [ \"GAINS\" ]")));
			Assert.Contains("GAINS", e.Message);

			// An unknown parameter type is named in the message.
			e = Assert.Throws<FormatException>(() => Kit.Expand(good.Replace("\"ParameterType\": \"Combo\"", "\"ParameterType\": \"Slider\"")));
			Assert.Contains("Slider", e.Message);
		}

		[Fact]
		public void LogicalEvaluatorOperators()
		{
			LogicalExpressionParser lep = new LogicalExpressionParser();
			long[] v = new long[16];
			v[0] = 3; v[1] = 4; v[11] = 12;
			// com1 to com16 take v[0] to v[15], so com1 = 3, com2 = 4 and com12 = 12.
			Func<string, long> eval = x => lep.EvalLogicalExpressionArgs(x, v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15]);

			// * binds before +: 3 + 4*2 = 11.
			Assert.Equal(11, eval("com1 + com2 * 2"));
			Assert.Equal(28, eval("(com1 + com2) * 4"));
			Assert.Equal(1, eval("com12 == 12 && comp1 == 3"));
			Assert.Equal(1, eval("com1 < com2 && com2 <= 4 && !(com1 >= com2) && com1 != com2"));
			Assert.Equal(1, eval("com1 > 5 || com2 == 4"));
			Assert.Equal(0, eval("com1 > 5 || com2 != 4"));
			// 3 is 011 and 4 is 100: OR and XOR give 7, AND gives 0.
			Assert.Equal(7, eval("com1 | com2"));
			Assert.Equal(0, eval("com1 & com2"));
			Assert.Equal(7, eval("com1 ^ com2"));
			// - binds before <<: (3-1) << 4 = 32.
			Assert.Equal(32, eval("com1 - 1 << 4"));
			// 0x1F % 3 = 31 % 3 = 1, and -3 + 4 = 1; 16 >> 2 = 4; 7 / 2 uses integer division.
			Assert.Equal(1, eval("0x1F % 3 == -com1 + 4 && 16 >> 2 == com2 && ~0 == -1 && 7 / 2 == 3"));
			// The overload taking the array returns a bool.
			Assert.True(lep.EvalLogicalExpressionArgs("com2 == 0x04", v));
			// An expression missing an operand or a closing parenthesis throws FormatException.
			Assert.Throws<FormatException>(() => eval("com1 +"));
			Assert.Throws<FormatException>(() => eval("(com1"));
		}
	}
}
