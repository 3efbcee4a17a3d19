#!/usr/bin/env bash
# Starts the Micro service stand-in and the phone together; the phone reads one touch (or answer) a line from stdin.
set -e
cd "$(dirname "$0")/../.."
dotnet build Talnodex.Sigma.slnx -nologo -v q >&2
port=${MICRO_PORT:-5080}
dotnet stubs/MicroServer/bin/Debug/net10.0/MicroServer.dll "$port" >&2 &
server=$!
trap 'kill $server' EXIT
until (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
export http_proxy=http://127.0.0.1:$port EXTERNAL_STORAGE=${EXTERNAL_STORAGE:-${TMPDIR:-/tmp}/sdcard}
dotnet stubs/Device/bin/Debug/net10.0/Device.dll
