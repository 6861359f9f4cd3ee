#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono on a virtual
# display, and closes with a "N passed, N failed" line.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/QuabeNex.Tests/QuabeNex.Tests.csproj -nologo -v quiet
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
set +e
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/QuabeNex.Tests/bin/Debug/net48/QuabeNex.Tests.dll -noshadow | tee "$out"
status=${PIPESTATUS[0]}
set -e
read -r total errors failed skipped < <(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" | tail -n 1) || true
echo "tests: $(( ${total:-0} - ${errors:-0} - ${failed:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
rm -f "$out"
[ -n "${total:-}" ] && [ "$total" -gt 0 ] || exit 1
exit "$status"
