#!/usr/bin/env bash
# Starts the app as a user runs it: the web API stand-in on a loopback port (PORT, 5080 by default),
# the app's base address pointed at it, and MainActivity on the device stand-in, which reads keys from the terminal or a pipe.
set -e
cd "$(dirname "$0")"
dotnet build CalsaNix.slnx -nologo -v q >&2
port=${PORT:-5080}
dotnet stubs/WebApi/bin/Debug/net10.0/WebApi.dll --urls "http://127.0.0.1:$port" &
trap 'kill $!' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
CALSANIX_WEBAPI_URL="http://127.0.0.1:$port/" dotnet stubs/Android/Launcher/bin/Debug/net10.0/Launcher.dll
