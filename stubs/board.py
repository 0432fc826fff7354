#!/usr/bin/env python3
"""Stands in for the board at the end of the serial cable (datalogger / device board).

Owns a pty pair, links the program's side (the pty slave) to a port name the program lists
(default /dev/ttyUSB7) and answers as the board does. The program must run with
stubs/ptyfix.so in LD_PRELOAD so that Mono's SerialPort opens the pty.

Protocols are handlers tried in order: each gets one received line (CR ends a line, LF is
dropped) and returns the answer lines, or None when the line is not its own. The first
handler that answers wins. A handler may also have `raw(data)`, offered the received bytes
first: it returns the answer bytes when the data is its own (binary protocols), else None.
The other protocols (datalogger, GSM modem, JSON device...) live in modules stubs/board_*.py,
each with its own HANDLERS list; they are loaded at start, in name order, and tried before
Terminal.

    python3 stubs/board.py --port /dev/ttyUSB7 [--version "SIM 1.0"]
"""
import argparse
import os
import signal
import sys
import tty


class Terminal:
    """The board's command line: `stat` gives the firmware version; any other line gets
    the board's "Unknown command" answer."""

    def __init__(self, board):
        self.board = board

    def handle(self, line):
        if line.strip().lower() == "stat":
            return [self.board.version]
        return ["Unknown command: " + line]


HANDLERS = [Terminal]


def load_handlers():
    """Handlers of the board_*.py modules beside this file, then Terminal."""
    import glob
    import importlib.util
    found = []
    here = os.path.dirname(os.path.abspath(__file__))
    for path in sorted(glob.glob(os.path.join(here, "board_*.py"))):
        spec = importlib.util.spec_from_file_location(os.path.basename(path)[:-3], path)
        mod = importlib.util.module_from_spec(spec)
        spec.loader.exec_module(mod)
        found += getattr(mod, "HANDLERS", [])
    return found + HANDLERS


class Board:
    def __init__(self, port, version):
        self.port = port
        self.version = version
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)
        self.handlers = [h(self) for h in load_handlers()]
        self.pending = b""

    def link(self):
        if os.path.islink(self.port):
            os.unlink(self.port)
        os.symlink(os.ttyname(self.slave), self.port)

    def unlink(self):
        if os.path.islink(self.port) and os.readlink(self.port) == os.ttyname(self.slave):
            os.unlink(self.port)

    def answer(self, line):
        for h in self.handlers:
            lines = h.handle(line)
            if lines is not None:
                return lines
        return []

    def send(self, text):
        os.write(self.master, text.encode("latin-1"))

    def received(self, data):
        for h in self.handlers:
            out = h.raw(data) if hasattr(h, "raw") else None
            if out is not None:
                if out:
                    os.write(self.master, out)
                return
        self.pending += data.replace(b"\n", b"")
        while b"\r" in self.pending:
            raw, self.pending = self.pending.split(b"\r", 1)
            for out in self.answer(raw.decode("latin-1")):
                self.send(out + "\r\n")

    def run(self):
        self.link()
        print("board on " + self.port, flush=True)
        try:
            while True:
                try:
                    data = os.read(self.master, 4096)
                except OSError:
                    data = b""
                if data:
                    self.received(data)
        finally:
            self.unlink()


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", default="/dev/ttyUSB7", help="port name linked to the pty")
    ap.add_argument("--version", default="SIM 1.0", help="firmware version answered to stat")
    args = ap.parse_args()
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    try:
        # PR_SET_PDEATHSIG: the board ends with the process that started it (a launcher such as
        # a python3 shim may stand between the test and this process).
        import ctypes
        ctypes.CDLL("libc.so.6").prctl(1, signal.SIGTERM)
    except (OSError, AttributeError):
        pass
    try:
        Board(args.port, args.version).run()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
