#!/usr/bin/env bash
# Installs what is needed, builds both programs and the tests, and runs the tests under the
# 32-bit Mono and Xvfb. Prints xunit's report and a closing "N passed, N failed" line.
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/scripts/install.sh" || exit 1
dotnet build "$root/AudioPod.slnx" -c Release -nologo -v q || exit 1
out="$root/tests/AudioPod.Tests/bin/Release/net48"
mkdir -p "$root/build"
cd "$out" || exit 1
xvfb-run -a -s "-screen 0 1024x768x24" "$root/scripts/mono32" "$(cat xunit-console.path)" AudioPod.Tests.dll -noshadow -nologo -parallel none \
  | tee "$root/build/test.log"
rc=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$root/build/test.log" | tail -n 1)
if [ -z "$summary" ]; then
  echo "0 passed, 1 failed (the test runner gave no summary)"
  exit 1
fi
read -r total errors failed skipped <<<"$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
[ "$rc" = 0 ] && [ $((errors + failed)) = 0 ] && [ "$total" -gt 0 ]
