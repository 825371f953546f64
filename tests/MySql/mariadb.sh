#!/bin/sh
# Local MariaDB for the MySQL configuration tests (ServerSentinelCore) on 127.0.0.1:13306: Debian's mariadbd on a private
# data directory with its own socket, run as root, utf8mb4 as Debian configures it; database "sentinel", user
# "sentinel" / "secret". start stops a server an earlier start left in DIR and begins on an empty data directory.
# usage: mariadb.sh start|stop [DIR]   (DIR defaults to /tmp/sentinel-mariadb; needs mariadb-server, mariadb-client)
set -e
CMD=${1:-start}
DIR=${2:-/tmp/sentinel-mariadb}

if [ -f "$DIR/mariadbd.pid" ]; then
  PID=$(cat "$DIR/mariadbd.pid")
  kill "$PID" 2>/dev/null || true
  for i in $(seq 100); do kill -0 "$PID" 2>/dev/null || break; sleep 0.2; done
fi
rm -rf "$DIR"
if [ "$CMD" = stop ]; then exit 0; fi

mkdir -p "$DIR"
mariadb-install-db --no-defaults --user=root --datadir="$DIR/data" --auth-root-authentication-method=socket > "$DIR/install.log" 2>&1
nohup mariadbd --no-defaults --user=root --datadir="$DIR/data" --bind-address=127.0.0.1 --port=13306 \
  --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
  --socket="$DIR/mariadbd.sock" --pid-file="$DIR/mariadbd.pid" --log-error="$DIR/mariadbd.log" > /dev/null 2>&1 &
for i in $(seq 100); do
  if mariadb --no-defaults -S "$DIR/mariadbd.sock" -u root -e "CREATE DATABASE IF NOT EXISTS sentinel;
      CREATE USER IF NOT EXISTS 'sentinel'@'127.0.0.1' IDENTIFIED BY 'secret';
      GRANT ALL ON sentinel.* TO 'sentinel'@'127.0.0.1';" 2>/dev/null; then exit 0; fi
  sleep 0.2
done
echo "mariadbd did not start (see $DIR/mariadbd.log)" >&2
exit 1
