#!/usr/bin/env bash
# Builds the server stand-in and the device, starts the server on 127.0.0.1 (a free port),
# then runs the device pointed at it (type commands; "quit" ends). The server stops with the device.
#   ./start.sh [--data <folder>]     (extra arguments go to the device)
set -euo pipefail
cd "$(dirname "$0")"

for p in stubs/Backend/Backend.csproj stubs/AndroidDevice/AndroidDevice.csproj; do
  dotnet build "$p" -nologo -v q "-clp:ErrorsOnly;NoSummary" || { echo "start: build of $p failed" >&2; exit 1; }
done
backend=$(dotnet msbuild stubs/Backend/Backend.csproj -nologo -getProperty:TargetPath)
device=$(dotnet msbuild stubs/AndroidDevice/AndroidDevice.csproj -nologo -getProperty:TargetPath)

# a free port: one that nothing answers on
port=
for _ in $(seq 50); do
  p=$((20000 + RANDOM % 40000))
  if ! (exec 3<>"/dev/tcp/127.0.0.1/$p") 2>/dev/null; then port=$p; break; fi
done
[ -n "$port" ] || { echo "start: no free port found" >&2; exit 1; }

log=$(mktemp -t dormevel-backend.XXXXXX.log)
dotnet "$backend" "$port" >"$log" 2>&1 &
server=$!
trap 'kill "$server" 2>/dev/null || true; wait "$server" 2>/dev/null || true' EXIT

url="http://127.0.0.1:$port"
answers() (
  if command -v curl >/dev/null; then curl -fs -o /dev/null --max-time 2 "$url/api/Svc/ServerTime"
  else exec 3<>"/dev/tcp/127.0.0.1/$port" && printf 'GET /api/Svc/ServerTime HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n' >&3 && head -1 <&3 | grep -q ' 200 '
  fi
)
for _ in $(seq 150); do
  answers 2>/dev/null && break
  kill -0 "$server" 2>/dev/null || { echo "start: the server stopped; its log:" >&2; cat "$log" >&2; exit 1; }
  sleep 0.2
done
answers 2>/dev/null || { echo "start: the server does not answer on $url (log: $log)" >&2; exit 1; }
echo "server: $url (log: $log)"

dotnet "$device" "$url" "$@"
