#!/usr/bin/env bash
# Starts the program under Mono (building it first if needed); inside Xvfb when there is no display.
set -e
cd "$(dirname "$0")"
exe=002_AppStarter/bin/Debug/net48/AppStarter.exe
if [ ! -f "$exe" ] || [ -n "$(find 00* stubs Directory.Build.props -newer "$exe" \( -name '*.cs' -o -name '*.resx' -o -name '*.csproj' -o -name '*.props' \) -print -quit)" ]; then
    dotnet build 002_AppStarter/AppStarter.csproj -nologo -v q && touch "$exe"
fi
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
    exec mono "$exe" "$@"
fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
