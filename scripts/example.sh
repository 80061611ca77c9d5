#!/usr/bin/env bash
# Builds the example (net48, x86) and runs it in the 32-bit Mono that check.sh uses.
set -euo pipefail
cd "$(dirname "$(readlink -f "$0")")/.."
ROOT=${MONO32_ROOT:-$PWD/.mono32}
CONF=${CONFIGURATION:-Release}
EXAMPLE=examples/Enterprise.AmPDK.Interop.Example

bash scripts/setup-mono32.sh "$ROOT" >/dev/null
dotnet build "$EXAMPLE/Enterprise.AmPDK.Interop.Example.csproj" -c "$CONF" -nologo -v q -clp:ErrorsOnly
timeout -k 10 300 "$ROOT/mono32" "$EXAMPLE/bin/$CONF/net48/Enterprise.AmPDK.Interop.Example.exe"
