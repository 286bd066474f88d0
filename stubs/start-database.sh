#!/usr/bin/env bash
# Starts the database for this machine, where SQL Server LocalDB can't run: PostgreSQL 15 in a
# throwaway cluster (/tmp/aawqt-db) loaded with src/AAWQT_db_spr2.sql, and in front of it the SQL
# Server stand-in (stubs/SqlServerStandIn) on 127.0.0.1:1433, where src/App.config points. If the
# stand-in already answers, it starts nothing.
#   bash stubs/start-database.sh              starts them and leaves them running
#   bash stubs/start-database.sh COMMAND...   runs COMMAND, then stops what it started
#   bash stubs/start-database.sh stop         stops them
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dir=/tmp/aawqt-db
pgport=55432
pgbin=/usr/lib/postgresql/15/bin
as=()
[ "$(id -u)" = 0 ] && as=(runuser -u postgres --)
export PGHOST=127.0.0.1 PGPORT=$pgport PGUSER=postgres

stop() {
    [ -f "$dir/standin.pid" ] && kill "$(cat "$dir/standin.pid")" 2>/dev/null || true
    [ -d "$dir/data" ] && "${as[@]}" "$pgbin/pg_ctl" -D "$dir/data" -m fast -w stop >/dev/null || true
    rm -rf "$dir"
}

if [ "${1:-}" = stop ]; then
    stop
    exit 0
fi

started=
if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
    started=1
    stop
    mkdir -p "$dir"
    [ "$(id -u)" = 0 ] && chown postgres "$dir"
    "${as[@]}" "$pgbin/initdb" -D "$dir/data" --locale=C -A trust -U postgres >/dev/null
    "${as[@]}" "$pgbin/pg_ctl" -D "$dir/data" -l "$dir/postgres.log" -o "-p $pgport -k $dir -h 127.0.0.1" -w start >/dev/null
    psql -q -c "create database aawqt_db_spr2"
    psql -q -v ON_ERROR_STOP=1 -d aawqt_db_spr2 -f "$here/../src/AAWQT_db_spr2.sql"
    dotnet build "$here/SqlServerStandIn" -c Release -nologo -v q >/dev/null
    dotnet "$here/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll" 1433 \
        "Host=127.0.0.1;Port=$pgport;Username=postgres;Database=aawqt_db_spr2" > "$dir/standin.log" 2>&1 &
    echo $! > "$dir/standin.pid"
    until (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; do kill -0 "$(cat "$dir/standin.pid")"; sleep 0.2; done
fi

if [ $# -gt 0 ]; then
    status=0
    "$@" || status=$?
    [ -n "$started" ] && stop
    exit $status
fi
