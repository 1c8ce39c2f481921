#!/bin/bash
# Builds every part into bin/ and runs the tests under mono, windows under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build InterestNet.slnx -nologo -v q
RUNNER=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
timeout 2400 xvfb-run -a mono "$RUNNER" bin/Tests.dll -parallel none -noshadow "$@"
