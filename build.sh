#!/usr/bin/env bash
# Builds every part into bin/<program>/; with "test", then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
# The spooler, read-back DLL and printer stand-in (stubs/), for the parts that call DllWrapper.
gcc -shared -fPIC -O2 -o bin/libprinterstub.so stubs/printer_stub.c -lpthread
dotnet build PrinterUtility.slnx -nologo -v q
[ "${1:-}" = test ] || exit 0
out=$(mktemp)
set +e
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" mono --debug "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" bin/Tests/Tests.dll -noshadow -parallel none | tee "$out"
rc=${PIPESTATUS[0]}
set -e
# One plain closing line: "N passed, N failed".
awk '/Tests  Total:/ { gsub(",", ""); print "Tests: " ($3 - $5 - $7 - $9) " passed, " ($5 + $7) " failed" }' "$out"
exit $rc
