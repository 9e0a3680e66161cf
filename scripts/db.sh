#!/usr/bin/env bash
# Starts the MariaDB that stands in for SQL Server (127.0.0.1:3307, database dbo) unless it runs, then recreates the
# database from db/schema.sql and the start's data, stubs/data.sql.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.run
sock=$run/mysql.sock
mkdir -p "$run"
if ! mariadb-admin -uroot -S "$sock" ping >/dev/null 2>&1; then
  [ -d "$run/mysql" ] || mariadb-install-db --user=root --datadir="$run/mysql" --auth-root-authentication-method=normal >/dev/null
  setsid mariadbd --no-defaults --user=root --datadir="$run/mysql" --socket="$sock" --port=3307 --bind-address=127.0.0.1 \
    --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
    --pid-file="$run/mysql.pid" --log-error="$run/mysql.err" </dev/null >/dev/null 2>&1 &
  for _ in $(seq 120); do mariadb-admin -uroot -S "$sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
fi
mariadb -uroot -S "$sock" -e "DROP DATABASE IF EXISTS dbo; CREATE DATABASE dbo"
mariadb -uroot -S "$sock" dbo < "$root/db/schema.sql"
if [ -f "$root/stubs/data.sql" ]; then mariadb -uroot -S "$sock" dbo < "$root/stubs/data.sql"; fi
