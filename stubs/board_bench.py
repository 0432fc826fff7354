"""Stands in for the bench's board (production and bench panels of belberia/Devices/bench.dvj).

What it speaks:
- "rdbln PlausiInit <name>" -> the value of <name> in the plausibility table (PLAUSI below, or
  as BOARD_BENCH_PLAUSI="name=value,name=value" names it); an unknown name gives an empty line.
- "$sn;" -> the board's serial number (BOARD_BENCH_SN, default SN000123).
- the sensor's linearisation: "$lin <n> <angle>;" keeps point n, "$linreset;" drops the points
  (both -> "$"); "$db points;" -> how many it keeps.
- the sensor's angle where the bench put it (the command names that angle, 0.01 degrees; the
  sensor reads it off by BOARD_BENCH_DEVIATION, default 3): "$ang <a>;" -> "<angle>",
  "$angxy <x> <y>;" (its two axes) -> "<x angle>,<y angle>".
- the command BOARD_BENCH_FAIL names (a production step) -> "ERR" instead of its answer.
- LAB3 tilt controller: "$db lab3;" -> its state "step,internal,full,LEDs,angle,tara mode,tara,
  message,current"; "$tiltzero;" zeroes the tilt (the angle reads 0.00, tara 1, step 2) -> "$".
- PI motor controller of the tilt table (a board on the PI's port): "MN", "DH" (here is 0),
  "SV<speed>", "MA<position>" are done without an answer; "TP" -> "P:<position>" ("P:+0000001000");
  "TI" -> "I:<input>": its input line, wired to the switch of the sensor on the table, is 1 from
  |position| BOARD_BENCH_INTERVENTION on (default 15000).
"""
import os
import re

PLAUSI = {"errors": "0", "status": "OK running"}


class BenchBoard:
    def __init__(self, board):
        self.board = board
        spec = os.environ.get("BOARD_BENCH_PLAUSI")
        self.plausi = dict(PLAUSI) if spec is None else dict(p.split("=", 1) for p in spec.split(",") if "=" in p)
        self.sn = os.environ.get("BOARD_BENCH_SN", "SN000123")
        self.fail = os.environ.get("BOARD_BENCH_FAIL")
        self.angle, self.tara, self.step, self.message = 2.35, 0, 1, ""
        self.position = 0
        self.points = {}
        self.deviation = int(os.environ.get("BOARD_BENCH_DEVIATION", "3"))
        self.intervention = int(os.environ.get("BOARD_BENCH_INTERVENTION", "15000"))

    def handle(self, line):
        if line == self.fail:
            return ["ERR"]
        if line == "$sn;":
            return [self.sn]
        if line in ("MN", "DH") or re.match(r"^SV\d+$", line):
            if line == "DH":
                self.position = 0
            return []
        m = re.match(r"^MA(-?\d+)$", line)
        if m:
            self.position = int(m.group(1))
            return []
        if line == "TP":
            return ["P:%+011d" % self.position]
        if line == "TI":
            return ["I:%d" % (abs(self.position) >= self.intervention)]
        m = re.match(r"^\$lin (\d+) (-?\d+);$", line)
        if m:
            self.points[m.group(1)] = int(m.group(2))
            return ["$"]
        if line == "$linreset;":
            self.points = {}
            return ["$"]
        if line.lower() == "$db points;":
            return [str(len(self.points))]
        m = re.match(r"^\$ang (-?\d+);$|^\$angxy (-?\d+) (-?\d+);$", line)
        if m:
            return [",".join(str(int(a) + self.deviation) for a in m.groups() if a is not None)]
        if line.lower() == "$db lab3;":
            return ["%d,0,0,1000000,%.2f,0,%d,%s,0.40" % (self.step, self.angle, self.tara, self.message)]
        if line == "$tiltzero;":
            self.angle, self.tara, self.step, self.message = 0.0, 1, 2, "TARA OK"
            return ["$"]
        m = re.match(r"^rdbln PlausiInit (\S+)$", line)
        if m:
            return [self.plausi.get(m.group(1), "")]
        return None


HANDLERS = [BenchBoard]
