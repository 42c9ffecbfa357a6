#!/usr/bin/env bash
# Start: prepares Mono and the databases, builds, then runs the channel proxy's host in the foreground.
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/prepare.sh
dotnet build -v q -nologo host/host.csproj
cd host/bin/Debug/net48
exec mono ChannelProxyHost.exe
