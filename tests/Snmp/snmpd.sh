#!/bin/sh
# Local SNMP agent for the SNMP plug-in tests (Cysaren.ServerSentinel.NetworkLibrary) on 127.0.0.1:16161: Debian's snmpd with its own
# configuration, community "public" read-only and "private" read-write, "system" read-write on the
# system group only (a short walk), "memory" read-only on the agent's memory group only (a short walk of the
# private subtree); sysName is left to the agent so it can be set, sysLocation is
# "sentinel lab".
# usage: snmpd.sh start|stop [DIR]   (DIR defaults to /tmp/sentinel-snmp; needs snmpd, and snmp for
# snmptrap in the trap test)
set -e
CMD=${1:-start}
DIR=${2:-/tmp/sentinel-snmp}

if [ "$CMD" = stop ]; then
  [ -f "$DIR/snmpd.pid" ] && kill "$(cat "$DIR/snmpd.pid")" 2>/dev/null || true
  exit 0
fi

if snmpget -v2c -c public -t 1 -r 0 127.0.0.1:16161 1.3.6.1.2.1.1.6.0 >/dev/null 2>&1; then
  rm -f "$DIR/snmpd.pid"   # an agent already runs: not ours to stop
  exit 0
fi
mkdir -p "$DIR/persist"
cat > "$DIR/snmpd.conf" <<CONF
agentAddress udp:127.0.0.1:16161
rocommunity public 127.0.0.1
rwcommunity private 127.0.0.1
rwcommunity system 127.0.0.1 .1.3.6.1.2.1.1
rocommunity memory 127.0.0.1 .1.3.6.1.4.1.2021.4
sysLocation sentinel lab
sysServices 72
CONF
MIBS= SNMP_PERSISTENT_DIR="$DIR/persist" snmpd -C -c "$DIR/snmpd.conf" -p "$DIR/snmpd.pid" -Lf "$DIR/snmpd.log"
for i in 1 2 3 4 5 6 7 8 9 10; do
  snmpget -v2c -c public -t 1 -r 0 127.0.0.1:16161 1.3.6.1.2.1.1.6.0 >/dev/null 2>&1 && exit 0
  sleep 1
done
echo "snmpd did not start" >&2
exit 1
