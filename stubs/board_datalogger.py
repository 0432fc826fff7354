"""Stands in for the datalogger behind the serial cable (login, general info, header, clock).

What it speaks (the program writes the same, once, in Connect, GeneralInfoDue, HeaderDLDue,
BlackBoxInitDue/SerialParser):
- "GSGI8" -> the 8 general info lines (1 serial number, 2 firmware version, 7-8 dates in seconds).
- "SSGI<pos>=<text>" -> line pos becomes text, "OK".
- AUREQ frame: "AUREQ" 00 00 00 00 0A, the 16-byte challenge, its 16-byte digest -> "AUOK" when
  the digest is the MD5 of the challenge and the password in it is its level's, else "AUKO". The
  challenge holds the name's length (byte 0), the password's length (byte 1), the name from byte 2,
  the password from byte 4 + name length, the level in bytes 14-15 (low byte first).
  The users' passwords by level: BOARD_DL_USERS="Root=<pwd>,Supervisor=<pwd>,..." replaces
  those of USERS.
- "GBBLOG" -> "BBLOGOR".
- "GAA" (no line end) -> header packet: "GAA", n = 48, the first n + 2 header bytes, their
  byte sum mod 256.
- "hByte" k d0..d7 -> header bytes 8k..8k+7 become d0..d7, "OK".
- "gByte" k (line) -> header bytes 8k..8k+7.
- "timeg" -> the clock, 4 bytes little endian, seconds since 2000-01-01.
- "times" -> "OK", then the next 4 bytes set the clock.
- "calg" -> the calibration; "cals <n>" -> "OK"; "reset", "again" -> "OK".
- ESC -> nothing; SOH 't' STX '2' STX '1' STX '0' ETX (ready query) -> the serial number line.
- STX NUL, then the 5 password bytes (GeneralInfoDue.UpLoadPwd) -> no answer; the board keeps the
  password and prints "password <it>" on its output.
"""
import hashlib
import os
import time

EPOCH = 946684800  # 2000-01-01 00:00:00 UTC in Unix seconds
PACKET = 8
PWDLEN = 5
LEVELS = {"Guest": 1, "User": 2, "Supervisor": 3, "Root": 4}
USERS = {"Root": "root1", "Supervisor": "super", "User": "user1", "Guest": "guest"}
BINARY = (b"AUREQ", b"GAA", b"hByte", b"gByte", b"\x1b", b"\x01", b"\x02\x00")


class Datalogger:
    def __init__(self, board):
        self.board = board
        self.info = ["004711", board.version, "Crane AX-200", "Service Nord", "Site 12", "-",
                     "757382400", "757382400"]
        self.header = bytearray((i * 7) % 256 for i in range(256))
        self.clock_set = int(time.time()) - EPOCH
        self.clock_at = time.monotonic()
        self.calibration = 0
        self.expect_time = False
        self.password = None
        self.buf = b""
        users = dict(USERS)
        users.update(u.split("=", 1) for u in os.environ.get("BOARD_DL_USERS", "").split(",") if "=" in u)
        self.users = {LEVELS[name]: pwd for name, pwd in users.items() if name in LEVELS}

    def clock(self):
        return (self.clock_set + int(time.monotonic() - self.clock_at)) & 0xFFFFFFFF

    def handle(self, line):
        if line == "":
            return []
        if line == "GSGI8":
            return list(self.info)
        if line.startswith("SSGI") and "=" in line:
            pos, text = line[4:].split("=", 1)
            if pos.isdigit() and 1 <= int(pos) <= len(self.info):
                self.info[int(pos) - 1] = text
                return ["OK"]
            return ["ERROR"]
        if line == "GBBLOG":
            return ["BBLOGOR"]
        if line == "timeg":
            os.write(self.board.master, self.clock().to_bytes(4, "little"))
            return []
        if line == "times":
            self.expect_time = True
            return ["OK"]
        if line == "calg":
            return [str(self.calibration)]
        if line.startswith("cals "):
            self.calibration = int(line[5:])
            return ["OK"]
        if line in ("reset", "again"):
            return ["OK"]
        return None

    def frame(self):
        """Length and answer of the binary frame at the start of buf: (0, None) while it is
        incomplete, (-1, None) when buf does not start with one."""
        b = self.buf
        if self.expect_time:
            if len(b) < 4:
                return 0, None
            self.clock_set = int.from_bytes(b[:4], "little")
            self.clock_at = time.monotonic()
            self.expect_time = False
            return 4, b""
        if b.startswith(b"AUREQ"):
            if len(b) < 42:
                return 0, None
            c = b[10:26]
            pwd = c[4 + c[0]:4 + c[0] + c[1]].decode("latin-1")
            ok = hashlib.md5(c).digest() == b[26:42] and self.users.get(c[14] + 256 * c[15]) == pwd
            return 42, b"AUOK\r\n" if ok else b"AUKO\r\n"
        if b.startswith(b"GAA"):
            size = 48
            data = bytes(self.header[:size + 2])
            return 3, b"GAA" + bytes([size]) + data + bytes([sum(data) % 256])
        if b.startswith(b"hByte"):
            if len(b) < 6 + PACKET:
                return 0, None
            k = b[5]
            self.header[k * PACKET:(k + 1) * PACKET] = b[6:6 + PACKET]
            return 6 + PACKET, b"OK\r\n"
        if b.startswith(b"gByte"):
            if len(b) < 6:
                return 0, None
            k = b[5]
            n = 6
            while n < len(b) and b[n] in (13, 10):
                n += 1
            return n, bytes(self.header[k * PACKET:(k + 1) * PACKET])
        if b.startswith(b"\x1b"):
            return 1, b""
        if b.startswith(b"\x02\x00"):
            if len(b) < 2 + PWDLEN:
                return 0, None
            self.password = b[2:2 + PWDLEN].decode("latin-1")
            print("password " + self.password, flush=True)
            return 2 + PWDLEN, b""
        if b.startswith(b"\x01"):
            end = b.find(b"\x03")
            if end < 0:
                return 0, None
            return end + 1, (self.info[0] + "\r\n").encode("latin-1")
        return -1, None

    def raw(self, data):
        if not self.buf and not self.expect_time and not data.startswith(BINARY):
            return None
        self.buf += data
        out = b""
        while self.buf:
            n, answer = self.frame()
            if n == 0:
                break
            if n < 0:
                rest, self.buf = self.buf, b""
                self.lines(rest)
                break
            self.buf = self.buf[n:]
            out += answer
        return out

    def lines(self, data):
        """Text after a binary frame: handed to the board's line protocols."""
        board = self.board
        board.pending += data.replace(b"\n", b"")
        while b"\r" in board.pending:
            line, board.pending = board.pending.split(b"\r", 1)
            for out in board.answer(line.decode("latin-1")):
                board.send(out + "\r\n")


HANDLERS = [Datalogger]
