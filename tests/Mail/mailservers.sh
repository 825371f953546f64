#!/bin/sh
# Local mail servers for the mail sensors (Cysaren.ServerSentinel.MailLibrary) on 127.0.0.1: Debian's dovecot (IMAP 11143, IMAPS 11993,
# POP3 11110, POP3S 11995, quota on) and smtp_server.py (SMTP 11025, SMTPS 11465), which delivers into
# the Maildir dovecot serves. One mailbox: user "sentinel", password "secret", address sentinel@localhost.
# usage: mailservers.sh start|stop [DIR]   (DIR defaults to /tmp/sentinel-mail; needs dovecot-imapd,
# dovecot-pop3d, openssl, python3)
set -e
CMD=${1:-start}
DIR=${2:-/tmp/sentinel-mail}
HERE=$(cd "$(dirname "$0")" && pwd)
NOBODY=65534

if [ "$CMD" = stop ]; then
  [ -f "$DIR/smtp.pid" ] && kill "$(cat "$DIR/smtp.pid")" 2>/dev/null || true
  [ -f "$DIR/dovecot.conf" ] && doveadm -c "$DIR/dovecot.conf" stop 2>/dev/null || true
  exit 0
fi

mkdir -p "$DIR/state" "$DIR/mail/sentinel/Maildir/new" "$DIR/mail/sentinel/Maildir/cur" "$DIR/mail/sentinel/Maildir/tmp"
chown -R $NOBODY:$NOBODY "$DIR/mail"
[ -f "$DIR/cert.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
  -keyout "$DIR/key.pem" -out "$DIR/cert.pem" 2>/dev/null
echo "sentinel:{PLAIN}secret:$NOBODY:$NOBODY::$DIR/mail/sentinel" > "$DIR/passwd"
cat > "$DIR/dovecot.conf" <<CONF
protocols = imap pop3
listen = 127.0.0.1
base_dir = $DIR/state
state_dir = $DIR/state
log_path = $DIR/dovecot.log
ssl = yes
ssl_cert = <$DIR/cert.pem
ssl_key = <$DIR/key.pem
disable_plaintext_auth = no
auth_mechanisms = plain login
mail_location = maildir:~/Maildir
first_valid_uid = 1000
mail_plugins = quota
passdb {
  driver = passwd-file
  args = $DIR/passwd
}
userdb {
  driver = passwd-file
  args = $DIR/passwd
}
plugin {
  quota = maildir:User quota
  quota_rule = *:storage=10M:messages=1000
}
protocol imap {
  mail_plugins = \$mail_plugins imap_quota
}
namespace inbox {
  inbox = yes
  separator = /
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = 11143
  }
  inet_listener imaps {
    address = 127.0.0.1
    port = 11993
    ssl = yes
  }
}
service pop3-login {
  inet_listener pop3 {
    address = 127.0.0.1
    port = 11110
  }
  inet_listener pop3s {
    address = 127.0.0.1
    port = 11995
    ssl = yes
  }
}
service anvil {
  unix_listener anvil-auth-penalty {
    mode = 0
  }
}
CONF
dovecot -c "$DIR/dovecot.conf"
python3 "$HERE/smtp_server.py" --port 11025 --ssl-port 11465 --cert "$DIR/cert.pem" --key "$DIR/key.pem" \
  --maildir "$DIR/mail/sentinel/Maildir" --uid $NOBODY >"$DIR/smtp.log" 2>&1 &
echo $! > "$DIR/smtp.pid"
sleep 1
