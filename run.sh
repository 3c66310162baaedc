#!/usr/bin/env bash
# Usage: bash run.sh test|start|example
# Installs what this machine lacks, starts PostgreSQL, CUPS (with the cups-pdf queue as the
# default printer) and Xvfb where there is no display, creates the role and database that
# src/App.config names, loads db/schema.sql, points unixODBC at db/odbc.ini and builds;
# then runs the tests, the program or the example.
set -euo pipefail
cd "$(dirname "$0")"

need=""
for p in mono-devel libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil unixodbc odbc-postgresql postgresql xvfb cups printer-driver-cups-pdf; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" src/App.config; }
user=$(setting DatabaseUserName); password=$(setting DatabasePassword); database=$(setting DatabaseName)

service postgresql start >/dev/null
until pg_isready -q -h localhost; do sleep 1; done
as_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtAc \"$1\""; }
[ -n "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = '$user'")" ] || as_postgres "CREATE ROLE $user LOGIN PASSWORD '$password'"
[ -n "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = '$database'")" ] || as_postgres "CREATE DATABASE $database OWNER $user"
export PGPASSWORD=$password
if [ -z "$(psql -h localhost -U "$user" -d "$database" -qtAc "SELECT to_regclass('accountsreceivable')")" ]; then
    psql -h localhost -U "$user" -d "$database" -q -v ON_ERROR_STOP=1 -f db/schema.sql
fi
export ODBCINI=$PWD/db/odbc.ini

pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
until lpstat -r >/dev/null 2>&1; do sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF

if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1920x1080x24 >/dev/null 2>&1 & sleep 2; }
fi

dotnet build DriverLicenseImport.slnx -nologo -v q
case "${1:-}" in
    test) dotnet test tests/DriverLicenseImport.Tests.csproj --no-build -nologo ;;
    start) mono src/bin/Debug/net48/DriverLicenseImport.exe ;;
    example) mono example/bin/Debug/net48/SaleExample.exe ;;
    *) echo "usage: bash run.sh test|start|example" >&2; exit 2 ;;
esac
