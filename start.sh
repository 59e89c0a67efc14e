#!/usr/bin/env bash
# Builds the installer and starts it on a fresh stand-in PC, on $DISPLAY (Xvfb when there is none),
# as downloaded to the PC, with its download settings pointed at the vendor's servers stand-in.
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -v q -nologo
. stubs/pc.sh
cp -r "$repo/src/bin/Release/net48" "$pc/Downloads"
point_settings "$pc/Downloads/Install.exe.config"
mono "$pc/Downloads/Install.exe"
