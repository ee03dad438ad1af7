#!/bin/bash
# Creates the billing database on the local PostgreSQL 15 cluster (role billing, password billing)
# and loads src/Billing/Database/schema.sql into it. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

as_postgres() {
	if [ "$(id -un)" = postgres ]; then "$@"; else runuser -u postgres -- "$@"; fi
}

if ! pg_lsclusters -h | awk '$1 == "15" && $2 == "main" { print $4 }' | grep -q online; then
	as_postgres pg_ctlcluster 15 main start
fi

if [ -z "$(as_postgres psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'billing'")" ]; then
	as_postgres psql -qc "CREATE ROLE billing LOGIN PASSWORD 'billing'"
fi
if [ -z "$(as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'billing'")" ]; then
	as_postgres psql -qc "CREATE DATABASE billing OWNER billing"
fi

PGPASSWORD=billing psql -h 127.0.0.1 -U billing -d billing -v ON_ERROR_STOP=1 -q -f src/Billing/Database/schema.sql
