/*
 * Collects tables in an array that grows by one on each AddTable; loadCommand is static, so every
 * new group overwrites the value seen by all groups.
 */
using System;
using System.Windows.Forms;

namespace belberia
{
  public class TablesGroup
  {
    public static string loadCommand;
    public Table[]		arrTables;
    public TablesGroup (string load)
    {
      loadCommand = load;
    }

    public void AddTable(Table table) {
      if(this.arrTables != null) {
        Array.Resize (ref this.arrTables, this.arrTables.Length + 1);
      } else {
        this.arrTables = new Table[1];
      }
      this.arrTables [this.arrTables.Length - 1] = table;
    }

    public Table GetLastTable() {
      return this.arrTables[this.arrTables.Length - 1];
    }
  }
}
