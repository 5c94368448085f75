#!/bin/bash
# Builds the whole solution and runs the xunit tests under Mono and Xvfb.
# Extra arguments go to the xunit console runner (for example: -class Checkmates.Tests.LibraryTests).
set -e
cd "$(dirname "$0")/.."
dotnet build Checkmates.sln -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# A home of their own: Mono's file dialogs keep their last folder in ~/.mono/mwf_config, and one that
# is gone (Desktop:// with no ~/Desktop) brings up a message box that no test closes.
home=$(mktemp -d)
trap 'rm -rf "$home"' EXIT
HOME=$home MONO_IOMAP=all xvfb-run -a -s "-screen 0 1600x1200x24" mono "$runner" artifacts/bin/Checkmates.Tests/release/Checkmates.Tests.dll -noshadow -parallel none "$@"
