"""Stands in for the acquisition commands of the weighing board (belberia/Devices/scale.dvj).

- "$wacq;" -> one weight acquisition line, tab-separated, in thousandths: two coils of four
  readings r0 r1 r2 r3, where r2 = X0*r0 + X1*r1 (the reading the two unknowns make up) and r3
  is a temperature; the coils' readings are fixed, each line adds a little noise.
- "$dacq;" -> one deflection acquisition line, tab-separated integers: command, repeat, then the
  three points' five fields column-major (the applied values, the push counts, then each of the
  three variables), where a point's applied value is X0*g0 + X1*g1 + X2*g2 of its variables g;
  each line adds a little noise.
The coefficients X (thousandths) are BOARD_ACQ_WEIGHT="x0,x1" and BOARD_ACQ_DEFLECTION="x0,x1,x2",
or the defaults below.
"""
import os
import random

WEIGHT = "1250,-400"
DEFLECTION = "1500,-250,700"
COILS = [(1000, 200, 21), (300, 900, 22)]
POINTS = [(400, 120, 60), (90, 380, 150), (70, 110, 420)]
PUSHES = 5


def coefficients(name, default):
    return [float(x) for x in os.environ.get(name, default).split(",")]


class Acquisition:
    def __init__(self, board):
        self.board = board
        self.weight = coefficients("BOARD_ACQ_WEIGHT", WEIGHT)
        self.deflection = coefficients("BOARD_ACQ_DEFLECTION", DEFLECTION)

    def handle(self, line):
        if line == "$wacq;":
            return [self.weight_line()]
        if line == "$dacq;":
            return [self.deflection_line()]
        return None

    def weight_line(self):
        fields = []
        for r0, r1, temp in COILS:
            r0 += random.uniform(-1, 1)
            r1 += random.uniform(-1, 1)
            r2 = self.weight[0] * r0 + self.weight[1] * r1 + random.uniform(-50, 50)
            fields += ["%.1f" % r0, "%.1f" % r1, "%.1f" % r2, "%d" % (temp * 1000)]
        return "\t".join(fields)

    def deflection_line(self):
        points = [[g + random.randint(-1, 1) for g in p] for p in POINTS]
        applied = [round(sum(x * g for x, g in zip(self.deflection, p))) + random.randint(-20, 20) for p in points]
        columns = [applied, [PUSHES] * len(points)] + [[p[j] for p in points] for j in range(len(POINTS[0]))]
        return "\t".join(["1", "1"] + [str(v) for col in columns for v in col])


HANDLERS = [Acquisition]
