#!/usr/bin/env bash
# Starts PLC1x with the controller stand-in (stubs/controller.py) on a pseudo-terminal, and ends the
# stand-in when the program closes. Options go to the stand-in: --model PLD880i --version 1.2.1,
# --no-firmware, --link /dev/ttyACM1. Build the program first (README).
set -eu
cd "$(dirname "$0")/.."
[ stubs/ptyioctl.so -nt stubs/ptyioctl.c ] || gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl
python3 stubs/controller.py "$@" &
standin=$!
trap 'kill $standin 2>/dev/null; wait $standin 2>/dev/null' EXIT
sleep 1
LD_PRELOAD="$PWD/stubs/ptyioctl.so" mono src/bin/Debug/net48/PLC1x.exe
