#!/usr/bin/env bash
# Builds the five programs and the tests, then runs the tests under Mono with the host
# stand-ins of stubs/ (the README's test command).
set -e
top=$(cd "$(dirname "$0")" && pwd)
. "$top/stubs/host.sh"
dotnet build "$top/Programs.sln" -nologo -v q
trap 'pkill -f "socat.*/t_ElriTra_" || true' EXIT
cd "$top/tests/bin/Debug/net48"
LD_PRELOAD=$WINPATH mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll "$@"
