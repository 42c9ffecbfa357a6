#!/usr/bin/env bash
# Start: prepares Mono and the databases, builds, starts the stand-ins (stubs/) in the background, then runs the
# channel proxy's host in the foreground until stopped.
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/prepare.sh
dotnet build -v q -nologo host/host.csproj
dotnet build -v q -nologo stubs/stubs.csproj
(cd stubs/bin/Debug/net48 && exec mono ChannelProxyStandIns.exe) &
trap 'kill $! 2>/dev/null' EXIT
cd host/bin/Debug/net48
mono ChannelProxyHost.exe
