#!/usr/bin/env bash
# Stand-in for the SQL Server of the settings: installs Debian's MariaDB server if it is missing,
# starts it on 127.0.0.1 with a data folder under the temporary directory, and (re)loads the schema
# of Bank_DAL/sql into every database that the settings name. Safe to run twice.
# The program and the tests reach it with BANK_DB_SERVER=127.0.0.1,$BANK_DB_PORT (see README).
set -euo pipefail
PORT="${BANK_DB_PORT:-3307}"
DATA="${TMPDIR:-/tmp}/bank-mariadb-$PORT"
SQL="$(cd "$(dirname "$0")/../../Bank_DAL/sql" && pwd)"
DATABASES="Rek_Test BankVerrichtingen Rek_TryOut Rek_PH RekenBoekhouding"

if ! command -v mariadbd >/dev/null && [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
PATH="$PATH:/usr/sbin"

client() { mariadb --protocol=socket -S "$DATA/mysqld.sock" -uroot "$@"; }

if ! client -e "SELECT 1" >/dev/null 2>&1; then
    if [ ! -d "$DATA/db/mysql" ]; then
        mkdir -p "$DATA/db"
        # SQL Server compares table names without regard to case: so does this server.
        mariadb-install-db --user=root --datadir="$DATA/db" --lower-case-table-names=1 \
            --auth-root-authentication-method=socket >/dev/null
    fi
    mariadbd --user=root --datadir="$DATA/db" --socket="$DATA/mysqld.sock" \
        --pid-file="$DATA/mysqld.pid" --bind-address=127.0.0.1 --port="$PORT" \
        --lower-case-table-names=1 --log-error="$DATA/error.log" --skip-log-bin >/dev/null 2>&1 &
    for _ in $(seq 1 60); do
        client -e "SELECT 1" >/dev/null 2>&1 && break
        sleep 1
    done
    client -e "SELECT 1" >/dev/null
fi

# The settings log in as AppUser through Integrated Security: here that login has no password.
client -e "CREATE USER IF NOT EXISTS 'AppUser'@'127.0.0.1'; CREATE USER IF NOT EXISTS 'AppUser'@'localhost';"
for db in $DATABASES; do
    client -e "DROP DATABASE IF EXISTS \`$db\`; CREATE DATABASE \`$db\` CHARACTER SET utf8mb4;
        GRANT ALL ON \`$db\`.* TO 'AppUser'@'127.0.0.1'; GRANT ALL ON \`$db\`.* TO 'AppUser'@'localhost';"
    for f in "$SQL"/*.sql; do client "$db" < "$f"; done
done
echo "MariaDB on 127.0.0.1:$PORT; use BANK_DB_SERVER=127.0.0.1,$PORT"
