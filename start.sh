#!/bin/bash
# Starts LumberAid with the stand-ins it needs (MariaDB, the SQL Server stand-in, the printer).
# Without a DISPLAY the program runs under Xvfb.
set -e
cd "$(dirname "$0")"
stubs/services.sh
dotnet build -c Release -v q -nologo src/LumberAid.csproj
cd src/bin/Release/net48
export MONO_IOMAP=all LANG=en_US.UTF-8
if [ -z "$DISPLAY" ]; then
	exec xvfb-run -a mono LumberAid.exe
fi
exec mono LumberAid.exe
