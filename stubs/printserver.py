#!/usr/bin/env python3
"""Stands in for the EVNENOR print server, the host that spools labels to the label printers.

Listens on 127.0.0.1:<port> (EVNENOR_IP/EVNENOR_PORT of the program's Melsatra/common.ini). The
program (Melsatra.ZetaSocket) sends each label as the line
"LABEL printer|;|idHw|;|user|;|userId|;|<byte count>" (CR LF) and then that many bytes of
label. A label received whole is kept in the folder as label-<n>.zpl, its line beside it as
label-<n>.txt, and answered "OK".

    python3 stubs/printserver.py --port 47100 --folder /tmp/spool
"""
import argparse
import os
import signal
import socketserver
import sys


class Label(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            head = self.rfile.readline()
            if not head:
                return
            size = int(head.rstrip(b"\r\n").split(b"|;|")[-1])
            body = self.rfile.read(size)
            if len(body) < size:
                return
            folder = self.server.folder
            n = len([f for f in os.listdir(folder) if f.endswith(".zpl")]) + 1
            with open(os.path.join(folder, "label-%d.txt" % n), "wb") as f:
                f.write(head)
            with open(os.path.join(folder, "label-%d.zpl" % n), "wb") as f:
                f.write(body)
            self.wfile.write(b"OK\r\n")


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", type=int, default=47100)
    ap.add_argument("--folder", default=".", help="where the labels received are kept")
    args = ap.parse_args()
    os.makedirs(args.folder, exist_ok=True)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    socketserver.TCPServer.allow_reuse_address = True
    with socketserver.TCPServer(("127.0.0.1", args.port), Label) as server:
        server.folder = args.folder
        print("print server on %d" % args.port, flush=True)
        server.serve_forever()


if __name__ == "__main__":
    main()
