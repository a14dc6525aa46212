#!/bin/bash
# Installs what is missing, builds the site, recreates its database and starts MariaDB,
# the mail server, fastcgi-mono-server4 and nginx in the background; files under run/.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/run"
mkdir -p "$RUN"

# Stop only what an earlier run of this script started.
for NAME in nginx fastcgi mail mysqld; do
    if [ -f "$RUN/$NAME.pid" ]; then
        PID="$(cat "$RUN/$NAME.pid")"
        kill "$PID" 2>/dev/null || true
        for i in $(seq 1 30); do kill -0 "$PID" 2>/dev/null || break; sleep 1; done
        rm -f "$RUN/$NAME.pid"
    fi
done

PACKAGES="mono-devel mono-fastcgi-server4 libmono-system-web-mvc3.0-cil libgdiplus nginx-light mariadb-server python3-aiosmtpd"
if ! dpkg -s $PACKAGES >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $PACKAGES
fi

# Machine settings the code expects: Mono finds this time zone only as a file, and the
# mail host of Login.sendMail is this machine.
[ -e "/usr/share/zoneinfo/India Standard Time" ] || ln -s Asia/Kolkata "/usr/share/zoneinfo/India Standard Time"
grep -q "mail.workplan.example" /etc/hosts || echo "127.0.0.1 mail.workplan.example" >> /etc/hosts

dotnet build "$ROOT/src/ulbempworkplan.csproj" -c Release

mkdir -p /run/mysqld
chown mysql:mysql /run/mysqld
/usr/sbin/mariadbd --user=mysql > "$RUN/mysqld.log" 2>&1 &
echo $! > "$RUN/mysqld.pid"
for i in $(seq 1 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done

mysql <<SQL
DROP DATABASE IF EXISTS ulbempworkplan;
CREATE DATABASE ulbempworkplan;
CREATE USER IF NOT EXISTS 'ulbempworkplan'@'localhost' IDENTIFIED BY 'ulbempworkplan';
CREATE USER IF NOT EXISTS 'ulbempworkplan'@'127.0.0.1' IDENTIFIED BY 'ulbempworkplan';
GRANT ALL ON ulbempworkplan.* TO 'ulbempworkplan'@'localhost';
GRANT ALL ON ulbempworkplan.* TO 'ulbempworkplan'@'127.0.0.1';
SQL
mysql ulbempworkplan < "$ROOT/db/schema.sql"
mysql ulbempworkplan < "$ROOT/db/seed.sql"

/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:25 > "$RUN/mail.log" 2>&1 &
echo $! > "$RUN/mail.pid"

fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"

mkdir -p "$RUN/nginx-body" "$RUN/nginx-fastcgi" "$RUN/nginx-proxy" "$RUN/nginx-uwsgi" "$RUN/nginx-scgi"
nginx -p "$ROOT/" -c conf/nginx.conf > "$RUN/nginx.log" 2>&1 &

for i in $(seq 1 120); do
    curl -s -f -o /dev/null "http://127.0.0.1:8080/Account/Login.aspx" && break
    sleep 1
done
curl -s -f -o /dev/null "http://127.0.0.1:8080/Account/Login.aspx"
echo "The site is up: open http://127.0.0.1:8080/"
