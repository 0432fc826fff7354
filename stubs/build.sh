#!/bin/sh
# Builds what the stand-ins in stubs/ need built: the LD_PRELOAD library that lets Mono's
# SerialPort open the simulated board's pty.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o ptyfix.so ptyfix.c -ldl
