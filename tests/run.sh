#!/usr/bin/env bash
# Installs what is missing, builds the program and its tests, runs the tests under mono and Xvfb.
# The last line it prints is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
need=""
for p in mono-complete libgdiplus xvfb xauth libgl1-mesa-dri prusa-slicer; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update -q >/dev/null && DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q $need >/dev/null
fi
if ! dotnet build tests/Composer.Tests.csproj -c Release -nologo -v q; then
  echo "0 passed, 1 failed"; exit 1
fi
# The runner is copied beside the tests, so the program starts from its own folder, where
# ../data/recipes is, as it does when started itself.
out=tests/bin/Release/net48
cp "$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: //')"/xunit.runner.console/2.9.3/tools/net48/* "$out/"
log=$(mktemp)
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1600x1000x24" mono "$out/xunit.console.exe" "$out/Composer.Tests.dll" -noappdomain 2>&1 | tee "$log"
summary=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/'); failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
rm -f "$log"
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" = 0 ]
