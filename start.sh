#!/bin/bash
# Starts the stand-ins (stubs/) on 127.0.0.1 and then the program, as App.config points it.
cd "$(dirname "$0")"
set -e
dotnet build PosClient.sln -v q -nologo
mkdir -p var
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
pids=()
if ! up 14330; then
  dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 var/POS.db 002_MelrorelPosData/sql/POS.sql > var/sqlserver.log 2>&1 &
  pids+=($!)
fi
if ! up 8085; then
  mono stubs/Hq/bin/Debug/net48/Hq.exe 8085 var/hq stubs/Hq/seed.xml > var/hq.log 2>&1 &
  pids+=($!)
fi
trap '[ ${#pids[@]} -gt 0 ] && kill "${pids[@]}" 2>/dev/null' EXIT
for i in $(seq 50); do up 14330 && up 8085 && break; sleep 0.2; done
export MONO_IOMAP=all
mono 001_PosClient/bin/Debug/net48/PosClient.exe
