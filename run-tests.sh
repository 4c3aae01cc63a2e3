#!/usr/bin/env bash
# Builds everything and runs the tests under Mono with a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build PrjDoc.slnx -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
log=$(mktemp)
cd tests/bin/Debug/net48
# The runner beside the tests, so that Application.StartupPath (the report layouts in report/) is this folder.
cp "$(dirname "$runner")"/xunit.* .
# The settings file name takes the first argument (ClsIni.GetConfigPath): keep it a plain file name.
# Japanese culture, as the program's users run it (dates 2026/06/01 0:00:00).
status=0
LANG=ja_JP.UTF-8 MONO_IOMAP=all xvfb-run -a mono xunit.console.exe PrjDoc.Tests.dll -noshadow -parallel none "$@" 2>&1 | tee "$log" || status=$?
# One plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
  awk '{ print "tests: " ($1-$2-$3-$4) " passed, " ($2+$3) " failed, " $4 " skipped" }'
rm -f "$log"
exit $status
