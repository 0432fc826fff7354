#!/bin/bash
# Stands in for the production database server: a local PostgreSQL on a free loopback port,
# reached through ODBC (unixODBC, PostgreSQL driver), with the databases "collaudi" (the test
# register) and "melsatra" (the products the labels read), each made from its .sql in
# belberia/db/. Installs what is missing, initialises the data folder (default
# /tmp/belberia-db, or $1) once, starts the server unless it runs, registers it in odbc.ini as
# the data source "collaudi" (the system odbc.ini as root, else the user's ~/.odbc.ini) and
# prints that name, which belberia.ini's key collaudiDsn names.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=${1:-/tmp/belberia-db}
pgbin=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -1)
if [ -z "$pgbin" ] || ! odbcinst -q -d -n "PostgreSQL Unicode" >/dev/null 2>&1; then
	apt-get update -qq >&2
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql unixodbc odbc-postgresql >&2
	pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
fi
id postgres >/dev/null 2>&1 || useradd -r -M postgres
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ ! -f "$dir/data/PG_VERSION" ]; then
	mkdir -p "$dir"
	[ "$(id -u)" = 0 ] && chown postgres "$dir"
	as_pg "$pgbin/initdb" -D "$dir/data" -U belberia -A trust >/dev/null
fi
if ! as_pg "$pgbin/pg_ctl" -D "$dir/data" status >/dev/null 2>&1; then
	port=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
	as_pg "$pgbin/pg_ctl" -D "$dir/data" -l "$dir/server.log" -w \
		-o "-k $dir -p $port -c listen_addresses=127.0.0.1" start >/dev/null
	echo "$port" >"$dir/port"
fi
port=$(cat "$dir/port")
for db in collaudi melsatra; do
	if ! as_pg "$pgbin/psql" -h 127.0.0.1 -p "$port" -U belberia -d postgres -tAc "select 1 from pg_database where datname='$db'" | grep -q 1; then
		as_pg "$pgbin/createdb" -h 127.0.0.1 -p "$port" -U belberia "$db"
		as_pg "$pgbin/psql" -q -h 127.0.0.1 -p "$port" -U belberia -d "$db" -v ON_ERROR_STOP=1 -f - <"$here/../belberia/db/$db.sql" >/dev/null
	fi
done
[ "$(id -u)" = 0 ] && scope=-l || scope=-h
printf '[collaudi]\nDriver=PostgreSQL Unicode\nServername=127.0.0.1\nPort=%s\nDatabase=collaudi\nUsername=belberia\n' "$port" |
	odbcinst -i -s $scope -r >/dev/null
echo collaudi
