"""Stands in for the board's configuration tables, what the terminal's .txt send and check talk to.

What it speaks (the program writes the same, once, in Terminal):
- "table[row].field=value" -> the cell takes the value, "OK".
- "table[row].field=" (nothing after the read termination) -> "table[row].field=value", the
  value the cell holds, or "SYNTAXERROR" for a cell never set.
- "tables" -> every cell set, one "table[row].field=value" line each in the order first set,
  then "wend".
"""
import re

CELL = re.compile(r"^(\w+\[\d+\]\.\w+)\s*=\s*(.*?)\s*$")


class TxtTables:
    def __init__(self, board):
        self.board = board
        self.cells = {}

    def handle(self, line):
        if line.strip() == "tables":
            return [name + "=" + value for name, value in self.cells.items()] + ["wend"]
        m = CELL.match(line)
        if not m:
            return None
        name, value = m.groups()
        if value == "":
            return [name + "=" + self.cells[name]] if name in self.cells else ["SYNTAXERROR"]
        self.cells[name] = value
        return ["OK"]


HANDLERS = [TxtTables]
