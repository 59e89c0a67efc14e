#!/usr/bin/env bash
# Stand-in for the vendor's download servers (not rebuilt): builds stubs/bin/www from the sources in
# stubs/ and serves it with Python's http.server on 127.0.0.1:$GAMEBOX_PORT.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
www="$stubs/bin/www" package="$stubs/bin/package"
rm -rf "$www" "$package"
mkdir -p "$www/resouce/gamebox/channel_configs/agent/demoagent" "$package/data"
cp "$stubs/drabeza.xml" "$www/resouce/gamebox/channel_configs/agent/demoagent/"
mcs -nologo -out:"$package/GameBox.exe" "$stubs/GameBox.cs"
echo "游戏盒子的数据文件" > "$package/data/readme.txt"
(cd "$package" && python3 -m zipfile -c "$www/gamebox.zip" GameBox.exe data)
mcs -nologo -out:"$www/dotNetFx40_Full_x86_x64.exe" "$stubs/RuntimeSetup.cs"
cp "$www/dotNetFx40_Full_x86_x64.exe" "$www/vcredist_x86.exe"
exec python3 -m http.server "$GAMEBOX_PORT" --bind 127.0.0.1 --directory "$www"
