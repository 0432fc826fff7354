using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace belberia.Tests
{
	public class TablesDataTests
	{
		[Fact]
		public void TableRowParsedFromTextIsReadBack()
		{
			Table t = new Table("curve(2)", "table");
			t.SetValues(new TableEntry[3]);
			t.AddEntry("-3", "20");
			Assert.Equal("curve", t.GetName());
			Assert.Equal(-3, t.GetEntry(2).GetX());
			Assert.Equal("-3,20,0,0,0", t.GetEntry(2).toString());
		}

		[Fact]
		public void TableColumnsEndMarkerGroupsAndErrors()
		{
			Table t = new Table("t(1)", "tabledouble");
			Assert.Equal(0, t.GetLenght());
			t.SetValues(new TableEntry[2]);
			t.AddEntryQuattro("1", "2", "3", "4");
			Assert.Equal("1,2,3,4,0", t.GetEntry(1).toString());
			t.AddEntryTre("1", "2", "5");
			Assert.Equal("1,2,0,0,5", t.GetEntry(1).toString());
			t.SetValues(new TableEntry[] { new TableEntry(double.MaxValue, double.MaxValue, 0, 0), null });
			t.AddWend();
			Assert.True(t.LineIsEqual(0));
			Assert.Throws<FormatException>(() => t.AddEntry("x", "1"));

			TablesGroup g = new TablesGroup("load");
			Assert.Throws<NullReferenceException>(() => g.GetLastTable());
			g.AddTable(new Table("a", "table"));
			g.AddTable(t);
			Assert.Equal(2, g.arrTables.Length);
			Assert.Same(t, g.GetLastTable());
		}

		static byte[] Text(string s, int len)
		{
			byte[] b = new byte[len];
			Encoding.ASCII.GetBytes(s).CopyTo(b, 0);
			return b;
		}

		static byte[] Le(uint v)
		{
			return new byte[] { (byte)v, (byte)(v >> 8), (byte)(v >> 16), (byte)(v >> 24) };
		}

		[Fact]
		public void TableDescriptorIsDecodedFrom41Bytes()
		{
			List<byte> b = new List<byte>(Text("Motors", 24));
			b.AddRange(Le(0x0102));
			b.AddRange(Le(3));
			b.Add((byte)tTableMask.HideGuest);
			b.AddRange(Le(0x10000));
			b.AddRange(Le(0x80000001));
			FlexTableDescriptor d = new FlexTableDescriptor(b.ToArray());
			Assert.Equal(41, b.Count);
			Assert.Equal("Motors", Encoding.ASCII.GetString(d.name.Nm));
			Assert.Equal(0x0102, d.numByte);
			Assert.Equal(3, d.numItems);
			Assert.Equal(tTableMask.HideGuest, d.mask);
			Assert.Equal(0x10000, d.numLines);
			Assert.Equal(0x80000001u, d.ppBegin);
		}

		[Fact]
		public void TableDescriptorLogicalPointerFollowsMaskBit6()
		{
			FlexTableDescriptor.tTableName nm = new FlexTableDescriptor.tTableName();
			Assert.Equal(0x100u, new FlexTableDescriptor(nm, 1, 1, tTableMask.Standard, 1, -1).ppLogicalPointerAdd);
			FlexTableDescriptor d = new FlexTableDescriptor(nm, 1, 1, (tTableMask)0x41, 1, -1);
			Assert.Equal(0u, d.ppLogicalPointerAdd);
			Assert.Equal(0xFFFFFFFFu, d.ppBegin);
		}

		static byte[] Item(tItemType type, tItemResolType rt, uint rv, byte[] mask)
		{
			List<byte> b = new List<byte> { (byte)type };
			b.AddRange(Text("Speed", 16));
			b.AddRange(Text("km/h", 16));
			b.Add((byte)rt);
			b.AddRange(Le(rv));
			b.AddRange(mask);
			b.Add((byte)tItemPrintFormat.Virgola1);
			b.Add(4);
			b.AddRange(Text("^0.0", 44));
			b.Add((byte)tItemColJust.Dx);
			b.Add(12);
			b.Add(7);
			b.Add(2);
			b.AddRange(Le(0x201));
			b.Add(1);
			b.AddRange(Le(5));
			return b.ToArray();
		}

		[Fact]
		public void ItemDescriptorIsDecodedFromARealItemRecord()
		{
			byte[] rec = Item(tItemType.real, tItemResolType.cardinal, 3, new byte[] { 2 });
			FlexItemDescriptor d = new FlexItemDescriptor(rec, 4);
			Assert.Equal(98, rec.Length);
			Assert.Equal(tItemType.real, d.type);
			Assert.Equal("Speed", Encoding.ASCII.GetString(d.name.Nm).TrimEnd('\0'));
			Assert.Equal(5, d.unit.Un.Length);
			Assert.Equal(3, d.resol.digits);
			Assert.Equal(2, d.printMask.digits);
			Assert.Equal(tItemPrintFormat.Virgola1, d.printFormat.type);
			Assert.Equal(4, d.printFormat.numDigits);
			Assert.Equal(tItemColJust.Dx, d.colJust);
			Assert.Equal(12, d.colWidth);
			Assert.Equal(7, d.linePos);
			Assert.Equal(2, d.qualifier_1.len);
			Assert.Equal(0x201u, d.qualifier_1.qualCode);
			Assert.Equal(5u, d.qualifier_2.qualCode);
			Assert.Equal(4, d.numWorkingZones);
		}

		[Fact]
		public void ItemMaskWidthFollowsTypeAndResolutionFollowsItsType()
		{
			FlexItemDescriptor u = new FlexItemDescriptor(Item(tItemType.utime, tItemResolType.scientific, 37, new byte[] { 1, 0, 1, 0, 0, 1 }), 1);
			Assert.Equal(new[] { 1, 0, 1, 0, 0, 1 }, u.printMask.arr);
			Assert.Equal(3, u.resol.digits);
			Assert.Equal(12, u.colWidth);
			FlexItemDescriptor bits = new FlexItemDescriptor(Item(tItemType.bits, tItemResolType.exponent, 2, new byte[] { 0xF0, 0x0F }), 1);
			Assert.Equal(new[] { 0xF0, 0x0F }, bits.printMask.arr);
			Assert.Equal(2u, bits.resol.res);
			Assert.Equal(0, bits.resol.digits);
			Assert.Equal(5u, bits.qualifier_2.qualCode);
			FlexItemDescriptor text = new FlexItemDescriptor(Item(tItemType.text, tItemResolType.Unknown, 9, new byte[] { 3, 4 }), 1);
			Assert.Equal(new[] { 3, 4 }, text.printMask.arr);
			Assert.Equal(0, text.resol.digits);
			Assert.Equal(7, text.linePos);
		}
	}
}
