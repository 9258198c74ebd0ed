#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono (WinForms tests under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Brivelin.sln -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all
rm -f tests/bin/results.xml
rc=0
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
  tests/bin/Tests.dll -parallel none -noshadow -xml tests/bin/results.xml || rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse("tests/bin/results.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $rc
