/*
 * Checks the key handling of NumericUpDownPriterio, the up-down control. PageUp and PageDown move
 * by ten increments and stop at the limits. ValueChanged is held while a key is down and raised
 * once when the key is released.
 */
using System;
using System.Windows.Forms;
using VelleMex;
using Xunit;

namespace belberia.Tests
{
	public class VelleMexTests
	{
		/// <summary>
		/// Exposes the protected key handlers and counts ValueChanged and KeyDown events.
		/// </summary>
		class KeyedUpDown : NumericUpDownPriterio
		{
			public int changes, keyDowns;
			public void Down(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
			public void Up(Keys k) { OnKeyUp(new KeyEventArgs(k)); }
			public KeyedUpDown() { ValueChanged += delegate { changes++; }; KeyDown += delegate { keyDowns++; }; }
		}

		[Fact]
		public void PageKeysStepByTenIncrementsAndStopAtTheLimits()
		{
			KeyedUpDown nud = new KeyedUpDown();
			nud.Minimum = 0; nud.Maximum = 100; nud.Increment = 2; nud.Value = 50;
			nud.InitAcceleration();
			nud.Down(Keys.PageDown);
			nud.Up(Keys.PageDown);
			// With Increment 2 a page step is 20, so 50 goes to 30.
			Assert.Equal(30M, nud.Value);
			nud.Down(Keys.PageDown);
			nud.Up(Keys.PageDown);
			nud.Down(Keys.PageDown);
			nud.Up(Keys.PageDown);
			// 30 goes to 10, and then to the Minimum of 0 rather than -10.
			Assert.Equal(0M, nud.Value);
			nud.Down(Keys.PageUp);
			nud.Up(Keys.PageUp);
			Assert.Equal(20M, nud.Value);
		}

		[Fact]
		public void ValueChangedIsHeldWhileAKeyIsDownAndRaisedOnceOnRelease()
		{
			KeyedUpDown nud = new KeyedUpDown();
			nud.Minimum = 0; nud.Maximum = 100; nud.Value = 50;
			nud.InitAcceleration();
			nud.Down(Keys.PageUp);
			int whilePressed = nud.changes;
			nud.Down(Keys.Down);
			nud.Down(Keys.Down);
			Assert.Equal(whilePressed, nud.changes);
			// a held Down steps down, and each press reaches the KeyDown subscribers
			Assert.Equal(58M, nud.Value);
			Assert.Equal(3, nud.keyDowns);
			nud.Up(Keys.Down);
			Assert.Equal(whilePressed + 1, nud.changes);
		}
	}
}
