#!/usr/bin/env bash
# Builds every project and runs all tests under Mono inside Xvfb; ends with "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
dotnet build ChamberLogger.sln -nologo -v q
# The serial tests open pseudo-terminals, whose modem-line ioctls need the pty shim preloaded.
mkdir -p stubs/PtyShim/bin
gcc -shared -fPIC -o stubs/PtyShim/bin/libptyshim.so stubs/PtyShim/ptyshim.c -ldl
export MONO_IOMAP=all
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mkdir -p tests/bin/results
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/stubs/PtyShim/bin/libptyshim.so" mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow -xml tests/bin/results/results.xml "$@"
code=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/bin/results/results.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $code
