# Stand-in for a Windows 7 PC with IE 11 and .NET 3.5 (Windows is the host and is not rebuilt).
# Sourced by start.sh and test.sh: makes a fresh PC in .pc/ with its own HOME, registry and TEMP,
# maps user32, wininet and kernel32 to stubs/win32.c, and makes .pc/ (drive C:) the working folder;
# starts Xvfb when there is no $DISPLAY and the vendor's servers stand-in (stubs/server.sh).
repo=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}" DOTNET_CLI_HOME="${DOTNET_CLI_HOME:-$HOME}"
pc="$repo/.pc"
rm -rf "$pc"
mkdir -p "$pc/Users/user/.mono" "$pc/Temp"
export HOME="$pc/Users/user" MONO_REGISTRY_PATH="$pc/Windows/registry" TEMP="$pc/Temp" TMPDIR="$pc/Temp" systemdrive=C:
export PATH="$repo/stubs:$PATH"
# Mono looks a program up at its path with each '\' turned to '/', but writes files under the literal
# name: link the runtime installers' download paths in TEMP to where a start looks for them
mkdir -p "$TEMP/gameboxSetup"
for exe in dotNetFx40_Full_x86_x64.exe vcredist_x86.exe; do ln -s "$TEMP\\gameboxSetup\\$exe" "$TEMP/gameboxSetup/$exe"; done
lib="$repo/stubs/bin/win32.so"
mkdir -p "$repo/stubs/bin"
gcc -shared -fPIC -o "$lib" "$repo/stubs/win32.c"
cat > "$HOME/.mono/config" <<EOF
<configuration>
  <dllmap dll="i:user32.dll" target="$lib"/>
  <dllmap dll="i:wininet.dll" target="$lib"/>
  <dllmap dll="i:kernel32.dll"><dllentry dll="$lib" name="GetDiskFreeSpaceEx" target="GetDiskFreeSpaceEx"/></dllmap>
</configuration>
EOF

# reg ROOT KEY [VALUE...]: a key of Mono's registry, a folder whose values.xml holds its values
reg() {
  local dir="$1/$(printf %s "$2" | tr 'A-Z\\' 'a-z/')"
  shift 2
  mkdir -p "$dir"
  [ $# = 0 ] || printf '<values>\n%s\n</values>\n' "$@" > "$dir/values.xml"
}
hklm="$MONO_REGISTRY_PATH/LocalMachine" hkcu="$HOME/.mono/registry/CurrentUser"
reg "$hklm" 'SOFTWARE\Microsoft\Internet Explorer' '<value name="svcVersion" type="string">11.0.9600.19036</value>'
reg "$hklm" 'SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5' '<value name="Version" type="string">3.5.30729.5420</value>'
reg "$hklm" 'SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall'
reg "$hklm" 'SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall'
reg "$hkcu" 'SOFTWARE\Microsoft\Windows\CurrentVersion\Run'
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 &
  export DISPLAY=:99
  sleep 1
fi
trap 'kill $(jobs -p) 2>/dev/null || true' EXIT

# The vendor's servers stand-in, and the installer's download settings pointed at it
export GAMEBOX_PORT=8765
"$repo/stubs/server.sh" &
until (exec 3<>"/dev/tcp/127.0.0.1/$GAMEBOX_PORT") 2>/dev/null; do kill -0 $! || exit 1; sleep 0.2; done
point_settings() {
  sed -i "s#https\?://[a-z.]*gamebox-vendor\.example/#http://127.0.0.1:$GAMEBOX_PORT/#" "$1"
}
cd "$pc"
