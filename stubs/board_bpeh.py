"""Stands in for the BPEh console of a JSON-described device board (parameter table, monitor).

What it speaks (the program writes the same in BPEhLink, CfgObject):
- "$board;" -> "$CONSOLE;" (the console is there).
- "$db <name>;" (or "$DB <name>;") -> the value of parameter <name>; any other <name> gives the
  seconds since the board started (a reading that moves).
- any other "$<command>;" -> "$", the prompt: the command is done.
- "~C" -> "$".
- "<NAME>=<value>" for a parameter of the table -> the parameter takes the value, answer
  "<NAME>=<value>".
- "<NAME>", or "<NAME>" and one of "=", "?", ":" (the read terminator), for a parameter of the
  table -> "<NAME>=<value>".
Console lines another board module answers with its console(line) (board_monitor.py: monitor
readings, commands) are that module's. Parameter names match in any case. Lines of other names are not this board's: the other
handlers get them (at last Terminal's "Unknown command: <line>", the syntax error).

The table starts as PARAMETERS below (the parameters of belberia/Devices/simboard.dvj, with
their defaults), or as BOARD_BPEH_PARAMS="NAME=value,NAME=value" names it.
"""
import os
import re
import time

PARAMETERS = {"MODE": "1", "GAIN": "10", "OFFSET": "0", "LABEL": "SIM", "ALARM": "0", "LEDS": "3",
              "ADDRESS": "192.168.1.10"}
READ_TERMINATORS = ("=", "?", ":")


class BPEhConsole:
    def __init__(self, board):
        self.board = board
        self.started = time.monotonic()
        spec = os.environ.get("BOARD_BPEH_PARAMS")
        if spec is None:
            self.table = dict(PARAMETERS)
        else:
            self.table = dict(p.split("=", 1) for p in spec.split(",") if "=" in p)

    def name(self, text):
        """The table's name for text (any case), or None."""
        for n in self.table:
            if n.upper() == text.strip().upper():
                return n
        return None

    def handle(self, line):
        # a console line another module of the board answers (console(line), e.g. the monitor
        # readings of board_monitor.py) is its
        for h in self.board.handlers:
            if h is not self and hasattr(h, "console"):
                out = h.console(line)
                if out is not None:
                    return out
        if line == "$board;":
            return ["$CONSOLE;"]
        m = re.match(r"^\$db\s+(.+);$", line, re.I)
        if m:
            n = self.name(m.group(1))
            return [self.table[n] if n else str(int(time.monotonic() - self.started))]
        if line.startswith("$") and line.endswith(";"):
            return ["$"]
        if line == "~C":
            return ["$"]
        if "=" in line:
            key, value = line.split("=", 1)
            n = self.name(key)
            if n is None:
                return None
            if value != "":
                self.table[n] = value
            return [n + "=" + self.table[n]]
        key = line[:-1] if line.endswith(READ_TERMINATORS) else line
        n = self.name(key) if key else None
        if n is None:
            return None
        return [n + "=" + self.table[n]]


HANDLERS = [BPEhConsole]
