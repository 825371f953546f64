#!/bin/sh
# Local DNS and FTP servers for the core sensor tests (ServerSentinelCore), on 127.0.0.1 only:
#   DNS  dnsmasq   127.0.0.1:53     www.test.lan A 127.0.0.1 (the DNS sensor asks port 53 of the addresses it is given),
#                                    alias.test.lan CNAME www.test.lan,
#                                    example.test MX localhost (the e-mail action's direct delivery)
#   FTP  pyftpdlib 127.0.0.1:12021  user sentinel / secret; file.txt ("42"), sub/a.txt, sub/b.txt
#                                    user tree / secret; d/x/a.txt, d/y/b.txt (sibling folders)
#                                    user long / "secret" 40 times (a password too long to fit encrypted in 255 characters)
# usage: servers.sh start|stop [DIR]   (DIR defaults to /tmp/sentinel-core-sensors; needs dnsmasq-base, python3-pyftpdlib)
set -e
CMD=${1:-start}
DIR=${2:-/tmp/sentinel-core-sensors}

if [ "$CMD" = stop ]; then
  for p in dnsmasq ftp; do [ -f "$DIR/$p.pid" ] && kill "$(cat "$DIR/$p.pid")" 2>/dev/null || true; rm -f "$DIR/$p.pid"; done
  exit 0
fi

mkdir -p "$DIR/ftproot/sub"
printf 42 > "$DIR/ftproot/file.txt"; printf abc > "$DIR/ftproot/sub/a.txt"; printf defgh > "$DIR/ftproot/sub/b.txt"
mkdir -p "$DIR/ftptree/d/x" "$DIR/ftptree/d/y"; printf abc > "$DIR/ftptree/d/x/a.txt"; printf defgh > "$DIR/ftptree/d/y/b.txt"
dnsmasq --port=53 --listen-address=127.0.0.1 --bind-interfaces --no-resolv --no-hosts --pid-file="$DIR/dnsmasq.pid" \
  --local=/test.lan/ --host-record=www.test.lan,127.0.0.1 --cname=alias.test.lan,www.test.lan --mx-host=example.test,localhost,10 --log-facility="$DIR/dnsmasq.log" ||
  echo "dnsmasq did not start: port 53 taken?" >&2
nohup /usr/bin/python3 - "$DIR" > "$DIR/ftp.log" 2>&1 <<'PY' &
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
a = DummyAuthorizer()
a.add_user("sentinel", "secret", sys.argv[1] + "/ftproot", perm="elr")
a.add_user("tree", "secret", sys.argv[1] + "/ftptree", perm="elr")
a.add_user("long", "secret" * 40, sys.argv[1] + "/ftproot", perm="elr")
FTPHandler.authorizer = a
FTPServer(("127.0.0.1", 12021), FTPHandler).serve_forever()
PY
echo $! > "$DIR/ftp.pid"
for i in $(seq 50); do /usr/bin/python3 -c "import socket; socket.create_connection(('127.0.0.1', 12021)).close()" 2>/dev/null && exit 0; sleep 0.1; done
echo "ftp server did not start" >&2
exit 1
