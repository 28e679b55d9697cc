#!/usr/bin/env bash
# Starts the program here with the stand-ins of this folder: a pseudo-terminal pair stands in for
# the serial cable (the program opens COM3, whoever plays the device reads and writes `device`,
# both in the program's run folder), ptyioctl.so lets Mono open it, and Win32_PnPEntity.xml is
# the port list the WMI stand-in serves. Build the program first (dotnet build src/Program.csproj).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
run=${RUN_DIR:-$here/../src/bin/Debug/net48}
gcc -shared -fPIC -o "$here/ptyioctl.so" "$here/ptyioctl.c" -ldl
cd "$run"
[ -f Win32_PnPEntity.xml ] || cp "$here/Win32_PnPEntity.xml" .
socat pty,raw,echo=0,link=COM3 pty,raw,echo=0,link=device &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT
while [ ! -e COM3 ] || [ ! -e device ]; do sleep 0.1; done
echo "The device end of the serial line: $(pwd)/device"
xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
LD_PRELOAD="$here/ptyioctl.so" $xvfb mono Program.exe
