#!/usr/bin/env bash
# Builds and starts the program under Mono; inside Xvfb when there is no display.
# The stand-in serial device (stubs/SerialDevice) answers on /dev/ttyS40, a pty from socat, with its
# state from the file in SERIAL_DEVICE (default stubs/SerialDevice/sample-device.txt); the pty shim
# (stubs/PtyShim) is preloaded so that the program can open that pty.
set -e
state=$(realpath "${SERIAL_DEVICE:-$(dirname "$0")/stubs/SerialDevice/sample-device.txt}")
cd "$(dirname "$0")"
exe=AppStarter/bin/Debug/net48/AppStarter.exe
device=stubs/SerialDevice/bin/Debug/net48/SerialDevice.exe
dotnet build AppStarter/AppStarter.csproj -nologo -v q
dotnet build stubs/SerialDevice/SerialDevice.csproj -nologo -v q
mkdir -p stubs/PtyShim/bin
gcc -shared -fPIC -o stubs/PtyShim/bin/libptyshim.so stubs/PtyShim/ptyshim.c -ldl
socat PTY,link=/dev/ttyS40,raw,echo=0 EXEC:"mono $device $state" &
socat=$!
trap 'kill $socat 2>/dev/null' EXIT
export MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/PtyShim/bin/libptyshim.so
if [ -n "$DISPLAY" ]; then
    mono "$exe" "$@"
    exit
fi
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
