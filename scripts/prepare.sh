#!/usr/bin/env bash
# Makes sure Mono and PostgreSQL 15 are there and running, and creates and loads the databases (a second run also works).
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v mono >/dev/null; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete
fi
if ! command -v pg_ctlcluster >/dev/null; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql-15
fi
pg_lsclusters -h | grep -q '^15 *main .*online' || pg_ctlcluster 15 main start

psql_admin() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q "$@"; }
psql_admin -tc "SELECT 1 FROM pg_roles WHERE rolname = 'channelproxy'" | grep -q 1 \
    || psql_admin -c "CREATE ROLE channelproxy LOGIN PASSWORD 'channelproxy'"
for db in ncrods aubois; do
    psql_admin -tc "SELECT 1 FROM pg_database WHERE datname = '$db'" | grep -q 1 \
        || psql_admin -c "CREATE DATABASE $db OWNER channelproxy"
done
load() { PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=channelproxy psql -h 127.0.0.1 -U channelproxy -d "$1" -v ON_ERROR_STOP=1 -q -f "$2"; }
for f in db/*.sql; do load ncrods "$f"; done
# The stand-ins' database: aubois.sql first, then the files that add to it.
for f in stubs/db/aubois.sql $(ls stubs/db/*.sql | grep -v '/aubois.sql$'); do load aubois "$f"; done
exit 0
