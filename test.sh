#!/usr/bin/env bash
# Builds the installer and its tests and runs them on a fresh stand-in PC.
set -e
cd "$(dirname "$0")"
. stubs/pc.sh
dotnet test "$repo/tests"
