"""Stands in for the board's datalogger memories and links: black-box dump, remote display,
remote monitor, EEPROM clone and bootloader (`stat` for autodetect is board.py's Terminal).
The same frames are written once in the program (BlackBoxDumpMachineDue.Packets.cs, RemoteDisplay.cs,
RemoteMonitor.cs, StrEncode.cs, CloneEE.cs, mem_cMemRow.cs, BootLoader.HexUpload.cs).

The board's memories live in the folder named by the environment variable BOARD_DIR (none:
nothing is read or written there):
  dump_<name>.bin   the data of the dump <name> (Stato, All, ...); EEprom without a file is
                    8192 bytes of a pattern; any other dump without a file is refused
  eeprom.bin        the EEPROM clone image (parameters then tables); none: a pattern.
                    Written back after each packet the program writes
  flash.txt         written by the bootloader on RESET: "AAAAAA WWWWWW" per programmed
                    instruction (hex address, 24-bit word)

Dump (cable): "dump <name>" -> "REC_PARAMS: <length>" or "DENY: <reason>". Then single bytes:
'R' ready (nothing), '1' begin and 'C' next: the next packet (lowercase hex pairs with blanks,
ended by a zero byte: the EEprom dump in packets of 256 bytes, any other in one), after the last
one the closing line "REC_PARAMS: END"; 'D' repeats the last packet. Outside a session these
bytes are ignored.
Remote display: "display" -> "PVST" and the two display lines; the keys "SEL", "+", "-",
"ENTER", "DIAG" -> the two lines after the key.
Remote monitor: SIGUSR1 (the board calls) starts a session: packets of 50 bytes "DL+", two
digits, SOH or S0 in turn, 's', STX "@<line>;<text>" ETX, blanks; each is sent once the
program acknowledged the previous one (ACK "R1" or "R0", CR LF); the session ends with a packet
whose control byte is EOT.
EEPROM clone: "EEinfo" -> 8 bytes (parameter bytes, parameter packet size, table bytes, table
packet size; 16 bits each, low byte first) and their CRC-16 (0xA001, low byte first);
"Par <n>" / "Tab <n>" -> packet n and its CRC; frame "Par=" / "Tab=", n (2 bytes, high first),
the packet, the CRC of all these -> "OK" or "CRC ERROR".
Bootloader: "boot" -> "READY", then binary commands: 0x09 -> 4 bytes (device id low, high,
process id, revision); 0x03 / 0x05 / 0x07 + 3 address bytes (low first) + a program row (64
instructions of 3 bytes), an EEPROM row (16 words of 2 bytes) or a configuration word (2 bytes)
-> 0x01 (ACK); 0x08 RESET ends the bootloader.
"""
import os
import signal

BOARD_DIR = os.environ.get("BOARD_DIR")


def board_file(name):
    return os.path.join(BOARD_DIR, name) if BOARD_DIR else None


def read_file(name):
    path = board_file(name)
    if path and os.path.exists(path):
        with open(path, "rb") as f:
            return f.read()
    return None


def crc16(data):
    crc = 0
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return bytes([crc & 0xFF, crc >> 8])


class Dump:
    PACKET = 256

    def __init__(self, board):
        self.board = board
        self.packets = None
        self.next = 0

    def handle(self, line):
        if not line.startswith("dump "):
            return None
        name = line[5:].strip()
        data = read_file("dump_" + name + ".bin")
        if data is None and name == "EEprom":
            data = bytes((i * 7 + 3) & 0xFF for i in range(8192))
        if data is None:
            self.packets = None
            return ["DENY: no " + name + " data"]
        # The EEPROM comes in packets of 256 bytes, any other dump in one packet.
        size = self.PACKET if name == "EEprom" else len(data)
        self.packets = [data[i:i + size] for i in range(0, len(data), size)]
        self.next = 0
        return ["REC_PARAMS: %d" % len(data)]

    def raw(self, data):
        if not data or any(b not in b"R1CD" for b in data):
            return None
        if self.packets is None:
            return None
        out = b""
        for b in data:
            if b == ord("D") and self.next > 0:
                self.next -= 1
            if b == ord("R"):
                continue
            if self.next < len(self.packets):
                out += " ".join("%02x" % x for x in self.packets[self.next]).encode() + b"\0"
                self.next += 1
            elif b == ord("C"):
                out += b"REC_PARAMS: END\r\n"
                self.packets = None
                break
        return out


class RemoteDisplay:
    MENUS = ["TEMP", "PRESS", "LEVEL"]

    def __init__(self, board):
        self.on = False
        self.menu = 0
        self.value = 0
        self.note = None

    def lines(self):
        return [self.MENUS[self.menu], self.note or ("VALUE %d" % self.value)]

    def handle(self, line):
        key = line.strip()
        if key == "display":
            self.on = True
            return ["PVST"] + self.lines()
        if not self.on or key not in ("SEL", "+", "-", "ENTER", "DIAG"):
            return None
        self.note = None
        if key == "SEL":
            self.menu = (self.menu + 1) % len(self.MENUS)
        elif key == "+":
            self.value += 1
        elif key == "-":
            self.value -= 1
        elif key == "ENTER":
            self.note = "SAVED %d" % self.value
        else:
            self.note = "DIAG OK"
        return self.lines()


class RemoteMonitor:
    SIZE = 50
    TEXTS = ["@1;TEMP 21.5", "@2;PRESS 1013", "@1;LEVEL 42"]

    def __init__(self, board):
        self.board = board
        self.sent = None
        signal.signal(signal.SIGUSR1, lambda *a: self.start())

    def packet(self, n, control, kind, text=b""):
        p = b"DL+" + (b"%02d" % (n % 100)) + bytes([control]) + kind + text
        return p + b" " * (self.SIZE - len(p))

    def send_next(self):
        n = self.sent
        if n < len(self.TEXTS):
            os.write(self.board.master, self.packet(n, 0x01 if n % 2 == 0 else 0x0E, b"s",
                                                    b"\x02" + self.TEXTS[n].encode() + b"\x03"))
        else:
            os.write(self.board.master, self.packet(n, 0x04, b"e"))
        self.sent = n + 1

    def start(self):
        self.sent = 0
        self.send_next()

    def handle(self, line):
        return None

    def raw(self, data):
        if not data.startswith(b"\x06R"):
            return None
        if self.sent is not None and self.sent <= len(self.TEXTS):
            self.send_next()
        return b""


class Clone:
    SIZES = (256, 64, 1000, 128)

    def __init__(self, board):
        data = read_file("eeprom.bin")
        total = self.SIZES[0] + self.SIZES[2]
        self.eeprom = bytearray(data if data and len(data) == total else bytes((i * 13 + 5) & 0xFF for i in range(total)))
        self.pending = b""

    def handle(self, line):
        return None

    def section(self, name):
        if name == b"Par":
            return 0, self.SIZES[0], self.SIZES[1]
        return self.SIZES[0], self.SIZES[2], self.SIZES[3]

    def raw(self, data):
        data = self.pending + data
        self.pending = b""
        if data.startswith(b"EEinfo"):
            info = b"".join(bytes([v & 0xFF, v >> 8]) for v in self.SIZES)
            return info + crc16(info)
        if data[:4] in (b"Par ", b"Tab "):
            offset, total, dim = self.section(data[:3])
            n = int(data[4:].split(b"\r")[0])
            packet = bytes(self.eeprom[offset + n * dim:offset + min(total, (n + 1) * dim)])
            return packet + crc16(packet)
        if data[:4] in (b"Par=", b"Tab="):
            if len(data) < 6:
                self.pending = data
                return b""
            offset, total, dim = self.section(data[:3])
            n = (data[4] << 8) | data[5]
            size = min(dim, total - n * dim)
            if len(data) < 6 + size + 2:
                self.pending = data
                return b""
            if crc16(data[:6 + size]) != data[6 + size:8 + size]:
                return b"CRC ERROR\r\n"
            self.eeprom[offset + n * dim:offset + n * dim + size] = data[6:6 + size]
            path = board_file("eeprom.bin")
            if path:
                with open(path, "wb") as f:
                    f.write(self.eeprom)
            return b"OK\r\n"
        return None


class Bootloader:
    DEVICE = (205, 3)   # a dsPIC33F: program rows of 64 instructions
    ROWS = {0x03: 64 * 3, 0x05: 16 * 2, 0x07: 2}

    def __init__(self, board):
        self.active = False
        self.pending = b""
        self.flash = {}

    def handle(self, line):
        if line.strip() != "boot":
            return None
        self.active = True
        return ["READY"]

    def raw(self, data):
        if not self.active:
            return None
        data = self.pending + data
        out = b""
        while data:
            cmd = data[0]
            if cmd == 0x09:
                out += bytes([self.DEVICE[0] & 0xFF, self.DEVICE[0] >> 8, self.DEVICE[1], 0])
                data = data[1:]
            elif cmd in self.ROWS:
                size = 4 + self.ROWS[cmd]
                if len(data) < size:
                    break
                address = data[1] | (data[2] << 8) | (data[3] << 16)
                row = data[4:size]
                if cmd == 0x03:
                    for i in range(0, len(row), 3):
                        self.flash[address + 2 * (i // 3)] = row[i] | (row[i + 1] << 8) | (row[i + 2] << 16)
                else:
                    for i in range(0, len(row), 2):
                        self.flash[address + i] = row[i] | (row[i + 1] << 8)
                out += b"\x01"
                data = data[size:]
            elif cmd == 0x08:
                self.active = False
                path = board_file("flash.txt")
                if path:
                    with open(path + ".tmp", "w") as f:
                        for a in sorted(self.flash):
                            f.write("%06X %06X\n" % (a, self.flash[a]))
                    os.replace(path + ".tmp", path)
                data = b""
            else:
                out += b"\x00"
                data = data[1:]
        self.pending = data
        return out


HANDLERS = [Bootloader, Clone, Dump, RemoteMonitor, RemoteDisplay]
