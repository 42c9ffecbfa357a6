#!/usr/bin/env bash
# Build and test: prepares Mono and the databases, then builds everything and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/prepare.sh
dotnet test ChannelProxy.slnx
