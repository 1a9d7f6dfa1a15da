#!/usr/bin/env bash
# Starts the servers stand-in on loopback, then the game with the settings that point at it.
set -eu
cd "$(dirname "$0")"
port=${SERVERS_PORT:-8765}
dotnet build stubs/Servers -v q -nologo >/dev/null
dotnet stubs/Servers/bin/Debug/net10.0/Servers.dll "$port" 2>/dev/null >/dev/null &
servers=$!
trap 'kill $servers 2>/dev/null' EXIT
export http_proxy=http://127.0.0.1:$port PHOTON_SERVER=127.0.0.1:$((port + 1))
dotnet run --project host 2>>"${GAME_LOG:-/dev/null}"
