#!/bin/sh
# Starts the drive stand-in (its options are passed on, e.g. --model EVO8000), then the program;
# under xvfb-run when there is no display. Build first: dotnet build VFD.slnx
cd "$(dirname "$0")"
STANDIN=$PWD/stubs/DriveStandIn/bin/Debug/net48
mono "$STANDIN/DriveStandIn.exe" "$@" &
DRIVE=$!
sleep 2
export MONO_IOMAP=all LD_PRELOAD="$STANDIN/libptyshim.so" APPDATA="${APPDATA:-$HOME/.local/share}" PATH="$PWD/stubs/shell:$PATH"
if [ -n "$DISPLAY" ]; then
    mono 002_vfdappviews/bin/Debug/net48/vfd.exe
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono 002_vfdappviews/bin/Debug/net48/vfd.exe
fi
kill $DRIVE
