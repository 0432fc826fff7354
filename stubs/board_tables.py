"""Stands in for the configuration tables of a JSON-described device board (the Tables tab of
belberia/Devices/tables.dvj), which keeps the tables it is sent.

What it speaks (TablesObject writes the same, with the separators the description gives):
- "rtab <t>,<row>" -> "rtab <t>,<row>=<v0>,<v1>,...": the values of the row.
- "wtab <t>,<row>=<v0>,<v1>,..." -> the row takes the values (integers, as many as its
  columns); the line is repeated.
- "ctab <t>" -> every value of table <t> is 0; the line is repeated.
- "wend <t>" -> the end of table <t>'s rows; the line is repeated.
Tables and rows the board has not, and lines that do not fit, are not this handler's: the
board's syntax error ("Unknown command: <line>") answers them.

The tables start as TABLES below: the tables of the shipped description (2 tables of 5 rows
by 2 columns), as belberia/Devices/tables.tab holds them.
"""
import re

TABLES = {1: [[0, 0], [25, 10], [50, 20], [75, 30], [100, 40]],
          2: [[0, 100], [25, 100], [50, 90], [75, 80], [100, 70]]}

ROW = re.compile(r"^(rtab|wtab) (\d+),(\d+)(?:=(-?\d+(?:,-?\d+)*))?$")
WHOLE = re.compile(r"^(ctab|wend) (\d+)$")


class Tables:
    def __init__(self, board):
        self.board = board
        self.tables = {t: [list(r) for r in rows] for t, rows in TABLES.items()}

    def handle(self, line):
        m = ROW.match(line)
        if m:
            rows = self.tables.get(int(m.group(2)))
            r = int(m.group(3))
            if rows is None or r >= len(rows):
                return None
            if m.group(1) == "rtab":
                if m.group(4) is not None:
                    return None
                return [line + "=" + ",".join(str(v) for v in rows[r])]
            if m.group(4) is None:
                return None
            values = [int(v) for v in m.group(4).split(",")]
            if len(values) != len(rows[r]):
                return None
            rows[r] = values
            return [line]
        m = WHOLE.match(line)
        if m and int(m.group(2)) in self.tables:
            if m.group(1) == "ctab":
                for row in self.tables[int(m.group(2))]:
                    row[:] = [0] * len(row)
            return [line]
        return None


HANDLERS = [Tables]
