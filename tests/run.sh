#!/usr/bin/env bash
# Builds SytaTix and runs its tests under Mono and Xvfb; installs Mono and Xvfb when they are missing.
set -uo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -f /usr/lib/mono/4.5/Mono.Data.Sqlite.dll ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete libmono-sqlite4.0-cil xvfb xauth >/dev/null || exit 1
fi
dotnet build tests/SytaTix.Tests/SytaTix.Tests.csproj -nologo -v q -o out/tests || exit 1
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
# Each run gets its own HOME: Mono keeps the registry (the program's settings) in $HOME/.mono/registry.
HOME=$(mktemp -d) MONO_IOMAP=all xvfb-run -a mono "$runner" out/tests/SytaTix.Tests.dll -noappdomain -parallel none 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E 'Total: [0-9]+' "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
echo "$(( ${total:-0} - ${failed:-0} - ${errors:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
[ -n "$line" ] && [ "$rc" -eq 0 ]
