#!/usr/bin/env bash
# Starts FSQ Reports: builds it, starts the SQL Server stand-in (database bin/FSQReports.db), shows
# the given folder (default: your home folder) as drive C: and runs the program from bin/.
# Usage: ./run.sh [folder]
set -e
cd "$(dirname "$0")"
VOLUME=$(cd "${1:-$HOME}" && pwd)
make -s -C stubs/win32
xbuild /nologo /verbosity:quiet FSQReporting.sln
cd bin
PORT=$(sed -n 's/.*127\.0\.0\.1,\([0-9]*\).*/\1/p' FSQReporting.exe.config)
mono SqlServer.exe "$PORT" FSQReports.db > SqlServer.log 2>&1 &
SQL=$!
trap 'kill $SQL' EXIT
for i in $(seq 50); do grep -q listening SqlServer.log && break; sleep 0.2; done
FSQ_VOLUMES="C=$VOLUME" LD_LIBRARY_PATH="$PWD" mono FSQReporting.exe
