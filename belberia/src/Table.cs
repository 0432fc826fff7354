/*
 * Holds one named table of numeric rows and fills them either by writing parsed values into the
 * final slot or by parsing retrieved fields into a given position. The row array is not created
 * here: SetValues must supply it before any Add or Fill call, and its size fixes how many rows
 * exist. A terminator word or the AddWend methods mark end rows with Double.MaxValue coordinates,
 * and LineIsEqual detects two such rows in a row.
 */
using System;
using System.CodeDom;

namespace belberia
{
  public class Table
  {
    string name;
    int startLine;
    TableEntry[] entries;
    /// <summary>
    /// Word that, found in a y field, turns the parsed row into a Double.MaxValue end marker.
    /// </summary>
    static string terminator = "wend";
    private bool isDoubleTable;

    public Table (string str,string tt)
    {
      // The name is whatever precedes the first '(', so "speed(3)" gives "speed"; with no '(' the
      // whole string is kept.
      String[] sArray = str.Split (new char[]{'('});
      if (tt == "table") {
        isDoubleTable = false;
      } else if (tt == "tabledouble") {
        isDoubleTable = true;
      }
      this.name = sArray [0];			
    }

    /// <summary>
    /// Returns 0 while no row array has been set, so callers can ask before SetValues.
    /// </summary>
    public int GetLenght() {
      if (entries != null) {
        return entries.Length;
      } else {
        return 0;
      }
    }

    public TableEntry GetEntry(int index) {
      return entries [index];
    }

    public void AddEntry (string xStr, string yStr)
    {
      // The end marker is written to the last slot and then replaced in that same slot, so the
      // array never grows; it needs at least one slot.
      AddWend ();
      int arrayLen = entries.Length;
      double x = double.Parse (xStr);
      double y = double.Parse (yStr);
      entries [arrayLen - 1] = new TableEntry (x, y, 0, 0);
    }

    public void AddEntryTre (string xStr, string yStr, string zStr)
    {
      AddWendTre ();
      int arrayLen = entries.Length;
      double x = double.Parse (xStr);
      double y = double.Parse (yStr);
      double z = double.Parse (zStr);
      entries [arrayLen - 1] = new TableEntry (x, y, 0, 0, z);
    }

    public void AddEntryQuattro (string xStr, string yStr, string x2Str, string y2Str)
    {
      AddWendQuattro ();
      int arrayLen = entries.Length;
      double x = double.Parse (xStr);
      double y = double.Parse (yStr);
      double x2 = double.Parse (x2Str);
      double y2 = double.Parse (y2Str);
      entries [arrayLen - 1] = new TableEntry (x, y, x2, y2, 0);
    }

		
    public void AddWend ()
    {
      int arrayLen = entries.Length;
      entries [arrayLen - 1] = new TableEntry (Double.MaxValue, Double.MaxValue, 0, 0);
    }

    public void AddWendTre ()
    {
      int arrayLen = entries.Length;
      entries [arrayLen - 1] = new TableEntry (Double.MaxValue, Double.MaxValue, 0, 0, Double.MaxValue);
    }

    public void AddWendQuattro ()
    {
      int arrayLen = entries.Length;
      entries [arrayLen - 1] = new TableEntry (Double.MaxValue, Double.MaxValue, Double.MaxValue, Double.MaxValue, 0);
    }


    public void FillRetrieved (int position, string xStr, string yStr, string x2Str, string y2Str)
    {
      // Rows whose first field is not this table's name are ignored, leaving the slot unchanged.
      if (xStr == name) {
        double x = 0, y = 0, x2 = 0, y2 = 0;
        if (yStr ==  terminator) {
          x = Double.MaxValue;
          y = Double.MaxValue;
        } else {
          double.TryParse (xStr, out x);
          y = double.Parse (yStr);
        }
        // The second pair is checked on its own, so one pair can be an end marker while the other
        // still holds parsed values.
        if (y2Str ==  terminator) {
          x2 = Double.MaxValue;
          y2 = Double.MaxValue;
        } else {
          x2 = double.Parse (x2Str);
          y2 = double.Parse (y2Str);
        }
        entries [position] = new TableEntry (x, y, x2, y2, 0);
        Console.WriteLine (entries [position].toString ());
      }
    }

    public void FillRetrieved (int position, string xStr, string yStr, string zStr)
    {
      if (xStr == name) {
        double x = 0, y = 0, z = 0;
        if (yStr ==  terminator) {
          x = Double.MaxValue;
          y = Double.MaxValue;
          z = Double.MaxValue;
        } else {
          double.TryParse (xStr, out x);
          y = double.Parse (yStr);
          z = double.Parse (zStr);
        }
        entries [position] = new TableEntry (x, y, 0, 0, z);
        Console.WriteLine (entries [position].toString ());
      }
    }

    public bool LineIsEqual (int index)
    {
      // True when this row and the next both start with the end marker; index must be below the
      // last position, or the read of index + 1 fails.
      if (this.entries [index].GetX () == Double.MaxValue && this.entries [index + 1].GetX () == Double.MaxValue) {
        return true;
      } else {
        return false;
      }
    }

    public void SetName (string val)
    {
      this.name = val;
    }

    public string GetName ()
    {
      return this.name;
    }

    public void SetValues (TableEntry[] values)
    {
      this.entries = values;
    }

    public TableEntry[] GetValues ()
    {
      return this.entries;
    }

    public void SetStartLine (int val)
    {
      this.startLine = val;
    }

    public int GetStartLine ()
    {
      return this.startLine;
    }
  }
}
