#!/usr/bin/env bash
# Starts StripViewer against the stand-in DailyDilbert service (stubs/DailyDilbertService), which
# serves the strips of stubs/strips on a loopback port; the service stops when the program ends.
# The archive (Strip\Dilbert\<date>) is made in the folder this is started from.
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
port="${PORT:-8731}"
dotnet build "$root/src" -v q -nologo
dotnet build "$root/stubs/DailyDilbertService" -v q -nologo
mono "$root/stubs/DailyDilbertService/bin/Debug/net48/DailyDilbertService.exe" "$port" "$root/stubs/strips" &
service=$!
trap 'kill $service' EXIT
http_proxy="http://127.0.0.1:$port" MONO_IOMAP=all mono "$root/src/bin/Debug/net48/StripViewer.exe"
