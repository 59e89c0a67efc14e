#!/usr/bin/env bash
# Builds the installer and starts it on a fresh stand-in PC, on $DISPLAY (Xvfb when there is none).
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -v q -nologo
. stubs/pc.sh
mono "$repo/src/bin/Release/net48/Install.exe"
