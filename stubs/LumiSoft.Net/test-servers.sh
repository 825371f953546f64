#!/bin/bash
# Local mail, FTP and DNS servers on 127.0.0.1 to check the LumiSoft.Net replacement and the sensors/actions that use it
# (nothing else is ever contacted). Usage: test-servers.sh start|stop [DIR]   (DIR default /tmp/lumisoft-servers)
#   DNS  dnsmasq   127.0.0.1:53     zone test.lan: A/AAAA www, CNAME alias, MX mail (10), TXT, SRV _imap._tcp, PTR 127.0.0.1, NAPTR, SOA
#   IMAP dovecot   127.0.0.1:10143 (STARTTLS), 10993 (SSL)   POP3 10110 (STLS), 10995 (SSL)   user test / secret, quota 10M/1000
#   SMTP aiosmtpd  127.0.0.1:10025 (STARTTLS, AUTH PLAIN/LOGIN), 10465 (SSL); delivers into test's maildir (read it by IMAP/POP3)
#   FTP  pyftpdlib 127.0.0.1:10021  user test / secret and anonymous; files file.txt, sub/n.txt, sub/deeper/x.txt
# The certificate is self-signed (CN=localhost). Needs the Debian packages:
#   dovecot-imapd dovecot-pop3d python3-pyftpdlib python3-aiosmtpd dnsmasq-base openssl
set -e
D=${2:-/tmp/lumisoft-servers}
PY=/usr/bin/python3

if [ "$1" = stop ]; then
  for p in dnsmasq ftp smtp state/master; do [ -f $D/$p.pid ] && kill $(cat $D/$p.pid) 2>/dev/null || true; done
  exit 0
fi

mkdir -p $D/mail/test/Maildir/{cur,new,tmp} $D/ftproot/sub/deeper $D/state
[ -f $D/cert.pem ] || openssl req -x509 -newkey rsa:2048 -nodes -keyout $D/key.pem -out $D/cert.pem -days 30 -subj /CN=localhost 2>/dev/null
echo "test:{PLAIN}secret:65534:65534::$D/mail/test" > $D/passwd
chown -R 65534:65534 $D/mail
cat > $D/dovecot.conf <<CONF
protocols = imap pop3
listen = 127.0.0.1
base_dir = $D/state
state_dir = $D/state
log_path = $D/dovecot.log
ssl = yes
ssl_cert = <$D/cert.pem
ssl_key = <$D/key.pem
disable_plaintext_auth = no
auth_mechanisms = plain login
mail_location = maildir:~/Maildir
first_valid_uid = 1000
mail_plugins = quota
passdb {
  driver = passwd-file
  args = $D/passwd
}
userdb {
  driver = passwd-file
  args = $D/passwd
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
  mailbox Sent {
    auto = subscribe
  }
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = 10143
  }
  inet_listener imaps {
    address = 127.0.0.1
    port = 10993
    ssl = yes
  }
}
service pop3-login {
  inet_listener pop3 {
    address = 127.0.0.1
    port = 10110
  }
  inet_listener pop3s {
    address = 127.0.0.1
    port = 10995
    ssl = yes
  }
}
CONF
dovecot -c $D/dovecot.conf

echo "hello from ftp" > $D/ftproot/file.txt; echo 42 > $D/ftproot/sub/n.txt; echo deeper > $D/ftproot/sub/deeper/x.txt
nohup $PY - $D > $D/ftp.log 2>&1 <<'PY' &
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
a = DummyAuthorizer()
a.add_user("test", "secret", sys.argv[1] + "/ftproot", perm="elr")
a.add_anonymous(sys.argv[1] + "/ftproot")
h = FTPHandler
h.authorizer = a
FTPServer(("127.0.0.1", 10021), h).serve_forever()
PY
echo $! > $D/ftp.pid

nohup $PY - $D > $D/smtp.log 2>&1 <<'PY' &
import sys, ssl, time, os, uuid
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword
D = sys.argv[1]
def auth(server, session, envelope, mechanism, data):
    ok = isinstance(data, LoginPassword) and data.login == b"test" and data.password == b"secret"
    return AuthResult(success=ok, handled=False)
class Deliver:
    async def handle_DATA(self, server, session, envelope):
        name = "%d.%s.localhost" % (time.time(), uuid.uuid4().hex)
        with open(D + "/mail/test/Maildir/tmp/" + name, "wb") as f:
            f.write(envelope.original_content)
        os.chown(D + "/mail/test/Maildir/tmp/" + name, 65534, 65534)
        os.rename(D + "/mail/test/Maildir/tmp/" + name, D + "/mail/test/Maildir/new/" + name)
        print("delivered", envelope.mail_from, envelope.rcpt_tos, flush=True)
        return "250 OK delivered"
ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
ctx.load_cert_chain(D + "/cert.pem", D + "/key.pem")
Controller(Deliver(), hostname="127.0.0.1", port=10025, tls_context=ctx, authenticator=auth, auth_require_tls=False, data_size_limit=10240000).start()
Controller(Deliver(), hostname="127.0.0.1", port=10465, ssl_context=ctx, authenticator=auth, auth_require_tls=False).start()
while True:
    time.sleep(3600)
PY
echo $! > $D/smtp.pid

dnsmasq --port=53 --listen-address=127.0.0.1 --bind-interfaces --no-resolv --no-hosts --pid-file=$D/dnsmasq.pid \
  --host-record=www.test.lan,127.0.0.1,::1 --cname=alias.test.lan,www.test.lan --mx-host=test.lan,mail.test.lan,10 \
  --host-record=mail.test.lan,127.0.0.1 --txt-record=test.lan,"v=spf1 -all" --srv-host=_imap._tcp.test.lan,mail.test.lan,143,0,5 \
  --ptr-record=1.0.0.127.in-addr.arpa,www.test.lan --naptr-record=test.lan,10,20,S,SIP+D2U,,_sip._udp.test.lan \
  --auth-server=ns.test.lan --auth-zone=test.lan --auth-soa=2024010101,hostmaster.test.lan

for port in 10021 10025 10110 10143; do
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
done
