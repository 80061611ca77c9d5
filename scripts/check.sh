#!/usr/bin/env bash
# Builds the library and its tests (net48, x86) and runs the tests in a 32-bit Mono under
# qemu-i386, fetched by setup-mono32.sh into .mono32. Prints "N passed, N failed, N skipped".
# Extra arguments go to the xunit runner (e.g. -class Name). The exit code is the runner's: 0 all
# passed, 1 a test failed, 134/139 a crash, 124 a timeout.
set -euo pipefail
cd "$(dirname "$(readlink -f "$0")")/.."
ROOT=${MONO32_ROOT:-$PWD/.mono32}
CONF=${CONFIGURATION:-Release}
TESTS=tests/Enterprise.AmPDK.Interop.Tests

bash scripts/setup-mono32.sh "$ROOT"
dotnet build "$TESTS/Enterprise.AmPDK.Interop.Tests.csproj" -c "$CONF" -nologo -v q

PKGS=${NUGET_PACKAGES:-$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')}
RUNNER=${PKGS%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.x86.exe
mkdir -p out
rm -f out/results.xml
rc=0
# timeout -k: a crashed Mono under qemu can hang and ignore SIGTERM
timeout -k 10 "${TEST_TIMEOUT:-900}" "$ROOT/mono32" "$RUNNER" "$TESTS/bin/$CONF/net48/Enterprise.AmPDK.Interop.Tests.dll" \
    -noappdomain -xml out/results.xml "$@" || rc=$?
if [[ -f out/results.xml ]]; then
  sed -n 's/.*<assembly [^>]* passed="\([0-9]*\)" failed="\([0-9]*\)" skipped="\([0-9]*\)".*/\1 passed, \2 failed, \3 skipped/p' out/results.xml
else
  echo "no test results (exit code $rc)"
  [[ $rc -ne 0 ]] || rc=1
fi
exit $rc
