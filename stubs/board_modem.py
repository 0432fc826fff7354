"""Stands in for the GSM modem between the program and a remote board (27.007 AT commands).

On only when the environment names the SIM's PIN: BOARD_SIM_PIN=1234 (a SIM asking that PIN)
or BOARD_SIM_PIN= (a SIM asking none). BOARD_BUSY_NUMBERS=n1,n2 are numbers that answer BUSY;
any other number answers the call. In command mode the modem answers each AT line; after
CONNECT it is online and passes each line on to the board's other handlers, until +++ (sent
alone, without a line end) brings it back to command mode; ATO goes online again, ATH hangs up.
Echo is on until ATE0.

    BOARD_SIM_PIN=1234 python3 stubs/board.py --port /dev/ttyUSB40
"""
import os
import re


class Modem:
    def __init__(self, board):
        self.pin = os.environ.get("BOARD_SIM_PIN")
        self.busy = [n for n in os.environ.get("BOARD_BUSY_NUMBERS", "").split(",") if n]
        self.lock = bool(self.pin)       # the SIM asks its PIN at start (AT+CLCK="SC")
        self.ready = not self.lock       # PIN given (or none asked)
        self.tries = 3
        self.echo = True
        self.online = False              # data passes to the board
        self.call = False                # a call is up (online or escaped)

    def raw(self, data):
        if self.pin is not None and self.online and data == b"+++":
            self.online = False
            return b"\r\nOK\r\n"
        return None

    def handle(self, line):
        if self.pin is None or self.online:
            return None
        cmd = line.strip()
        if not cmd:
            return []
        if not cmd.upper().startswith("AT"):
            return ["ERROR"]
        echo = self.echo
        return ([cmd] if echo else []) + self.command(cmd[2:])

    def check_pin(self, pin):
        """A wrong PIN uses up a try; with none left the SIM wants its PUK."""
        if self.tries > 0 and pin == self.pin:
            self.tries = 3
            return True
        self.tries = max(0, self.tries - 1)
        return False

    def command(self, rest):
        up = rest.upper()
        if up in ("", "E0", "E1", "E0Q0", "E1Q0", "Q0") or up.startswith("+IPR="):
            if up.startswith("E"):
                self.echo = up.startswith("E1")
            return ["OK"]
        if up == "O" and self.call:
            self.online = True
            return ["CONNECT 9600"]
        if up == "+CPIN?":
            if self.ready:
                return ["+CPIN: READY", "OK"]
            return ["+CPIN: SIM PUK" if self.tries == 0 else "+CPIN: SIM PIN", "OK"]
        m = re.fullmatch(r'\+CPIN="?(\w+)"?', rest, re.I)
        if m:
            if self.ready or not self.check_pin(m.group(1)):
                return ["+CME ERROR: 16"]
            self.ready = True
            return ["OK"]
        if up == "^SPIC":
            return ["^SPIC: %d" % self.tries, "OK"]
        if up == '+CLCK="SC",2':
            return ["+CLCK: %d" % self.lock, "OK"]
        m = re.fullmatch(r'\+CLCK="SC",([01]),"(\w+)"', rest, re.I)
        if m:
            if not self.ready or not self.check_pin(m.group(2)):
                return ["+CME ERROR: 16"]
            self.lock = m.group(1) == "1"
            return ["OK"]
        if up == "+CREG?":
            return ["+CREG: 0,%d" % (1 if self.ready else 0), "OK"]
        if up.startswith("D"):
            number = rest[1:].strip().rstrip(";")
            if not self.ready:
                return ["NO CARRIER"]
            if number in self.busy:
                return ["BUSY"]
            self.online = self.call = True
            return ["CONNECT 9600"]
        if up in ("H", "H0"):
            self.online = self.call = False
            return ["OK"]
        return ["ERROR"]


HANDLERS = [Modem]
