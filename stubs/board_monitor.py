"""Stands in for the monitor readings and the commands of the JSON-described device board
(belberia/Devices/simboard.dvj). Its console is board_bpeh.py, which asks console() here
first; readings and commands it does not know stay board_bpeh's.

What it speaks (the program writes the same in BPEhLink.ReadMonitorWithAns, SendAndWaitAns):
- "$db vin;" (or "$DB vin;") -> the input voltage in mV: 2500 +/- 1000 along a sine, one step
  a read.
- "$db leds;" -> the front LEDs' bits (0..127): a light running along them, one step a read.
- "$db wave;" -> "Valori <saw>,<triangle>": two curves of 0..100 for the plot, one step a read.
- "$ver;" -> "<firmware version>$" (the version board.py was started with).
- "$reset;" -> "RESET OK$": the readings start over.
"""
import math
import re


class MonitorReadings:
    def __init__(self, board):
        self.board = board
        self.step = 0

    def handle(self, line):
        return None

    def console(self, line):
        m = re.match(r"^\$db\s+(\w+);$", line, re.I)
        if m:
            name = m.group(1).lower()
            n = self.step
            if name == "vin":
                self.step += 1
                return [str(2500 + int(round(1000 * math.sin(n * 0.3))))]
            if name == "leds":
                self.step += 1
                return [str(1 << (n % 7))]
            if name == "wave":
                self.step += 1
                return ["Valori %d,%d" % (n * 10 % 100, abs(n * 10 % 200 - 100))]
            return None
        if line == "$ver;":
            return [self.board.version + "$"]
        if line == "$reset;":
            self.step = 0
            return ["RESET OK$"]
        return None


HANDLERS = [MonitorReadings]
