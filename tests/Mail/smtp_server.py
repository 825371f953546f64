#!/usr/bin/env python3
"""Small local SMTP server for the mail sensors' tests: EHLO/HELO, STARTTLS, AUTH PLAIN/LOGIN, SIZE,
MAIL/RCPT/DATA; every accepted mail is delivered into the Maildir given (new/), where dovecot serves it.
usage: smtp_server.py --port 11025 [--ssl-port 11465] --cert cert.pem --key key.pem --maildir DIR
                      --user NAME --password SECRET [--uid N]"""
import argparse, base64, os, socket, socketserver, ssl, threading, time

A = None


def deliver(data):
    name = '%d.%d_%d.localhost' % (time.time(), os.getpid(), threading.get_ident())
    tmp = os.path.join(A.maildir, 'tmp', name)
    with open(tmp, 'wb') as f:
        f.write(data)
    if A.uid is not None:
        os.chown(tmp, A.uid, A.uid)
    os.rename(tmp, os.path.join(A.maildir, 'new', name))


class Handler(socketserver.StreamRequestHandler):
    implicit_tls = False

    def reply(self, text):
        self.wfile.write((text + '\r\n').encode())
        self.wfile.flush()

    def readline(self):
        line = self.rfile.readline(65536)
        if not line:
            raise EOFError
        return line.decode('utf-8', 'replace').rstrip('\r\n')

    def wrap(self):
        ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        ctx.load_cert_chain(A.cert, A.key)
        self.connection = ctx.wrap_socket(self.request, server_side=True)
        self.rfile = self.connection.makefile('rb')
        self.wfile = self.connection.makefile('wb')
        self.tls = True

    def check(self, user, password):
        return user == A.user and password == A.password

    def handle(self):
        self.tls = False
        try:
            if self.implicit_tls:
                self.wrap()
            self.serve()
        except (EOFError, ConnectionError, ssl.SSLError, OSError):
            pass

    def serve(self):
        authed, sender, rcpts = False, None, []
        self.reply('220 localhost ESMTP test server ready')
        while True:
            line = self.readline()
            cmd, _, arg = line.partition(' ')
            cmd = cmd.upper()
            if cmd == 'EHLO':
                caps = ['localhost', 'SIZE 10485760', '8BITMIME', 'AUTH PLAIN LOGIN']
                if not self.tls:
                    caps.append('STARTTLS')
                for c in caps[:-1]:
                    self.reply('250-' + c)
                self.reply('250 ' + caps[-1])
            elif cmd == 'HELO':
                self.reply('250 localhost')
            elif cmd == 'STARTTLS' and not self.tls:
                self.reply('220 ready to start TLS')
                self.wrap()
                authed, sender, rcpts = False, None, []
            elif cmd == 'AUTH':
                mech, _, initial = arg.partition(' ')
                if mech.upper() == 'PLAIN':
                    if not initial:
                        self.reply('334 ')
                        initial = self.readline()
                    try:
                        parts = base64.b64decode(initial).split(b'\0')
                        ok = len(parts) == 3 and self.check(parts[1].decode(), parts[2].decode())
                    except Exception:
                        ok = False
                elif mech.upper() == 'LOGIN':
                    try:
                        user = base64.b64decode(initial).decode() if initial else None
                        if user is None:
                            self.reply('334 VXNlcm5hbWU6')
                            user = base64.b64decode(self.readline()).decode()
                        self.reply('334 UGFzc3dvcmQ6')
                        ok = self.check(user, base64.b64decode(self.readline()).decode())
                    except Exception:
                        ok = False
                else:
                    self.reply('504 unrecognized authentication type')
                    continue
                authed = ok
                self.reply('235 authentication successful' if ok else '535 authentication failed')
            elif cmd == 'MAIL':
                sender, rcpts = arg, []
                self.reply('250 ok')
            elif cmd == 'RCPT':
                if sender is None:
                    self.reply('503 need MAIL first')
                else:
                    rcpts.append(arg)
                    self.reply('250 ok')
            elif cmd == 'DATA':
                if not rcpts:
                    self.reply('503 need RCPT first')
                    continue
                self.reply('354 end data with <CR><LF>.<CR><LF>')
                lines = []
                while True:
                    raw = self.rfile.readline()
                    if not raw:
                        raise EOFError
                    if raw.rstrip(b'\r\n') == b'.':
                        break
                    lines.append(raw[1:] if raw.startswith(b'..') else raw)
                deliver(b''.join(lines))
                sender, rcpts = None, []
                self.reply('250 ok queued')
            elif cmd == 'RSET':
                sender, rcpts = None, []
                self.reply('250 ok')
            elif cmd == 'NOOP':
                self.reply('250 ok')
            elif cmd == 'QUIT':
                self.reply('221 bye')
                return
            else:
                self.reply('502 command not implemented')


class TlsHandler(Handler):
    implicit_tls = True


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    global A
    p = argparse.ArgumentParser()
    p.add_argument('--port', type=int, default=11025)
    p.add_argument('--ssl-port', type=int)
    p.add_argument('--cert')
    p.add_argument('--key')
    p.add_argument('--maildir', required=True)
    p.add_argument('--user', default='sentinel')
    p.add_argument('--password', default='secret')
    p.add_argument('--uid', type=int)
    A = p.parse_args()
    for sub in ('tmp', 'new', 'cur'):
        os.makedirs(os.path.join(A.maildir, sub), exist_ok=True)
    servers = [Server(('127.0.0.1', A.port), Handler)]
    if A.ssl_port:
        servers.append(Server(('127.0.0.1', A.ssl_port), TlsHandler))
    for s in servers[1:]:
        threading.Thread(target=s.serve_forever, daemon=True).start()
    servers[0].serve_forever()


if __name__ == '__main__':
    main()
