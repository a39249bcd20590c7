#!/usr/bin/env bash
# Sets up the Firebird 3 server for the update programs: installs it from Debian's packages where
# it is missing, starts it, sets the SYSDBA password that the programs' settings use and creates
# the database from schema.sql. It runs again without harm: an existing database is left as it is.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
password=masterkey
database=/var/lib/firebird/3.0/data/update.fdb
pwfile=/etc/firebird/3.0/SYSDBA.password

if [ ! -x /usr/sbin/fbguard ] || ! command -v isql-fb >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y firebird3.0-server firebird3.0-utils
fi

if ! pgrep -x firebird >/dev/null; then
  mkdir -p /run/firebird3.0
  chown firebird:firebird /run/firebird3.0
  runuser -u firebird -- /usr/sbin/fbguard -daemon -forever
  for _ in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null && break
    sleep 0.2
  done
fi

ISC_PASSWORD=$(. "$pwfile"; echo "$ISC_PASSWORD")
isql() { isql-fb -q -user SYSDBA -password "$ISC_PASSWORD" "$@"; }

if [ ! -f "$database" ]; then
  isql <<SQL
CREATE DATABASE 'localhost:$database' PAGE_SIZE 8192 DEFAULT CHARACTER SET UTF8;
INPUT '$here/schema.sql';
COMMIT;
SQL
fi

if [ "$ISC_PASSWORD" != "$password" ]; then
  echo "ALTER USER SYSDBA PASSWORD '$password';" | isql "localhost:$database"
  sed -i "s/^ISC_PASSWORD=.*/ISC_PASSWORD=\"$password\"/" "$pwfile"
fi
echo "Firebird is running on 127.0.0.1:3050 with database $database"
