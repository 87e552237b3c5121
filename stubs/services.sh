#!/bin/bash
# Starts what LumberAid needs on this machine, each only if it is not running yet (idempotent):
# MariaDB (datadir and socket of its own under $LUMBERAID_RUN, TCP 127.0.0.1:3307) with user
# lumberaid/lumberaid and the LumberAid database (schema from src/Database/LumberAid.sql when the
# database is new), the printer stand-in (stubs/printer/setup.sh) and the SQL Server stand-in
# (stubs/SqlServer, TDS on 127.0.0.1:$SQLSTUB_PORT). Logs: $LUMBERAID_RUN/*.log
set -e
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
run="${LUMBERAID_RUN:-/tmp/lumberaid}"
port="${SQLSTUB_PORT:-1433}"
sock="$run/mysqld.sock"
mkdir -p "$run"
sql() { mariadb --socket="$sock" -u root "$@"; }
answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_for() { for i in $(seq 120); do if "$@" > /dev/null 2>&1; then return 0; fi; sleep 0.5; done; echo "services.sh: timed out waiting for: $*" >&2; return 1; }

if [ ! -d "$run/mysql/mysql" ]; then
	mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$run/mysql" > "$run/mariadb-install.log" 2>&1
fi
if ! mariadb-admin --socket="$sock" -u root ping > /dev/null 2>&1; then
	nohup mariadbd --no-defaults --user="$(id -un)" --datadir="$run/mysql" --socket="$sock" --pid-file="$run/mysqld.pid" \
		--port=3307 --bind-address=127.0.0.1 --log-error="$run/mariadb.log" > /dev/null 2>&1 &
	wait_for mariadb-admin --socket="$sock" -u root ping
fi
sql -e "CREATE USER IF NOT EXISTS 'lumberaid'@'localhost' IDENTIFIED BY 'lumberaid';
	CREATE USER IF NOT EXISTS 'lumberaid'@'%' IDENTIFIED BY 'lumberaid';
	GRANT ALL PRIVILEGES ON *.* TO 'lumberaid'@'localhost' WITH GRANT OPTION;
	GRANT ALL PRIVILEGES ON *.* TO 'lumberaid'@'%' WITH GRANT OPTION;"
if [ -z "$(sql -N -e "SHOW DATABASES LIKE 'LumberAid'")" ]; then
	sql -e "CREATE DATABASE LumberAid"
	sql LumberAid < "$here/../src/Database/LumberAid.sql" || { sql -e "DROP DATABASE LumberAid"; exit 1; }
fi

bash "$here/printer/setup.sh"

if ! answers "$port"; then
	dotnet build -c Release -nologo -v q "$here/SqlServer/SqlServer.csproj" > "$run/sqlstub-build.log" 2>&1 \
		|| { cat "$run/sqlstub-build.log" >&2; exit 1; }
	SQLSTUB_PORT="$port" nohup dotnet "$here/SqlServer/bin/Release/net10.0/SqlServer.dll" > "$run/sqlstub.log" 2>&1 &
	echo $! > "$run/sqlstub.pid"
	wait_for answers "$port"
fi
