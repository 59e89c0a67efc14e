#!/usr/bin/env bash
# Builds the installer and its tests and runs them on a fresh stand-in PC, with the download
# settings pointed at the vendor's servers stand-in.
set -e
cd "$(dirname "$0")"
. stubs/pc.sh
dotnet build "$repo/tests" -v q -nologo
point_settings "$repo/tests/bin/Debug/net48/Install.Tests.dll.config"
dotnet test "$repo/tests" --no-build
