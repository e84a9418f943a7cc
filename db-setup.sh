#!/usr/bin/env bash
# Installs PostgreSQL from Debian's packages when it is missing, starts it and creates a fresh
# database "velrilor" (user and password "velrilor", the default of BaseRepository.conStr) from
# src/MELRAVEX_DAL/schema.sql.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")"
if ! command -v pg_ctlcluster > /dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
# A killed earlier server leaves its lock files behind; while their process id still names a live
# process, the server refuses to start, so drop them when no server answers.
if ! pg_isready -q; then
    rm -f /var/run/postgresql/.s.PGSQL.* /var/run/postgresql/*.pid /var/lib/postgresql/*/main/postmaster.pid
fi
service postgresql start
PGOPTIONS='-c client_min_messages=warning' runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 <<'SQL'
SELECT 'CREATE ROLE velrilor LOGIN PASSWORD ''velrilor''' WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'velrilor')\gexec
DROP DATABASE IF EXISTS velrilor WITH (FORCE);
CREATE DATABASE velrilor OWNER velrilor;
SQL
PGPASSWORD=velrilor PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U velrilor -d velrilor -f src/MELRAVEX_DAL/schema.sql
