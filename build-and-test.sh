#!/bin/bash
# Builds every part into bin/ and runs the tests under mono, windows under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build InterestNet.slnx -nologo -v q
RUNNER=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
run() { timeout 1200 xvfb-run -a mono "$RUNNER" bin/Tests.dll -parallel none -noshadow "$@"; }
if [ $# -gt 0 ]; then run "$@"; exit; fi
# The main program's start tests run first, on the machine's data folders as a first start finds them; the KB and
# TranscriptDisplay programs run their own window loops inside the test process (two such loops in one process
# take each other's X events): each gets a process of its own; so does the main program's end with KB.EXE running,
# which needs no window of the other tests left open, and the keys typed into the date boxes and grid cells (xdotool), which need the
# screen's window the only one to take them.
run -class Tests.InterestNetStartTests
run -noclass Tests.InterestNetStartTests -noclass Tests.KBTests -noclass Tests.HelpSystemTests -noclass Tests.TypedDateTests -noclass Tests.TypedGridKeysTests
run -class Tests.HelpSystemTests
run -class Tests.TypedDateTests
run -class Tests.TypedGridKeysTests
run -method Tests.KBTests.KBOpensTheDocumentAtItsPageFindsAWordAndASecondLaunchMovesIt
run -method Tests.KBTests.TranscriptDisplayLogsAnUnexpectedErrorThroughErrorLogger
