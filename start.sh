#!/bin/bash
# Starts the stand-ins (stubs/) on 127.0.0.1 and then the program, as App.config points it.
cd "$(dirname "$0")"
set -e
dotnet build PosClient.sln -v q -nologo
mkdir -p var
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
pids=()
if ! up 14330; then
  dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 var/POS.db Melrorel.Pos.Data/sql/POS.sql > var/sqlserver.log 2>&1 &
  pids+=($!)
fi
if ! up 8085; then
  mono stubs/Hq/bin/Debug/net48/Hq.exe 8085 var/hq stubs/Hq/seed.xml > var/hq.log 2>&1 &
  pids+=($!)
fi
trap '[ ${#pids[@]} -gt 0 ] && kill "${pids[@]}" 2>/dev/null' EXIT
for i in $(seq 50); do up 14330 && up 8085 && break; sleep 0.2; done
# Printing: Debian's CUPS with cups-pdf as the default queue "PDF"; each printed job lands as a PDF in ~/PDF.
need=""
for p in cups printer-driver-cups-pdf fonts-wqy-microhei; do dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"; done
[ -z "$need" ] || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null; }
# Receipts print in PMingLiU, which Debian lacks: PMingLiU.conf makes fontconfig give WenQuanYi Micro Hei.
install -m 644 PMingLiU.conf /etc/fonts/conf.d/30-PMingLiU.conf
lpstat -r 2>/dev/null | grep -q "scheduler is running" || cupsd
for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "scheduler is running" && break; sleep 0.2; done
lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
# explorer.exe (the daily-sales page) is stubs/explorer/explorer.exe: it records the address in var/explorer.log.
export PATH="$PWD/stubs/explorer:$PATH" EXPLORER_LOG="$PWD/var/explorer.log"
export MONO_IOMAP=all
mono PosClient/bin/Debug/net48/PosClient.exe
