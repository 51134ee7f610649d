#!/usr/bin/env python3
"""Stand-in for a router (a device, not rebuilt): its factory web page and upgrade pages over
HTTP, and the telnet login of the firmware it runs. Binds only the address it is given.

After a firmware file is posted (with the current user and password), the router runs the
firmware the file name says - DD-WRT unless it names OpenWRT or Coova - and takes that firmware's
default account. Uploads are kept in --uploads; uploads and every telnet line go to --log.
Usage: router.py [--ip 127.0.0.2] [--user admin] [--password admin] [--firmware factory]
                 [--log router.log] [--uploads DIR] [--http-port 80] [--telnet-port 23]
"""
import argparse, base64, email.parser, os, socketserver, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
import standin

DEFAULTS = {"DD-WRT": ("root", "admin"), "OpenWRT": ("root", ""), "CoovaAP": ("root", "password")}
PAGES = {"factory": "<html><head><title>Router setup</title></head><body>Router setup page, firmware 3.1</body></html>",
         "DD-WRT": "<html><head><title>DD-WRT (build 33555)</title></head><body>DD-WRT control panel</body></html>",
         "OpenWRT": "<html><head><title>OpenWrt - LuCI</title></head><body>LuCI</body></html>",
         "CoovaAP": "<html><head><title>CoovaAP</title></head><body>CoovaAP</body></html>"}
BANNERS = {"factory": "Router shell", "DD-WRT": "DD-WRT v24-sp2 std (c) 2024 NewMedia-NET GmbH",
           "OpenWRT": "OpenWrt 19.07", "CoovaAP": "CoovaAP 1.0"}


class State:
    lock = threading.Lock()

    def __init__(self, args):
        self.firmware, self.user, self.password = args.firmware, args.user, args.password
        self.log_path, self.uploads = args.log, args.uploads

    def log(self, line):
        with self.lock, open(self.log_path, "a") as f:
            f.write(line + "\n")


class Http(BaseHTTPRequestHandler):
    def reply(self, code, text, extra=()):
        data = text.encode()
        self.send_response(code)
        for k, v in extra:
            self.send_header(k, v)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.reply(200, PAGES[STATE.firmware])

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        path = self.path.split("?")[0]
        if path not in ("/incoming/Firmware.htm", "/upgrade.cgi"):
            return self.reply(404, "Not found")
        wanted = "Basic " + base64.b64encode(("%s:%s" % (STATE.user, STATE.password)).encode()).decode()
        if self.headers.get("Authorization") != wanted:
            STATE.log("POST %s refused: wrong account" % path)
            return self.reply(401, "Unauthorized", [("WWW-Authenticate", 'Basic realm="router"')])
        message = email.parser.BytesParser().parsebytes(
            b"Content-Type: " + self.headers["Content-Type"].encode() + b"\r\n\r\n" + body)
        fields, saved = [], None
        for part in message.get_payload():
            name = part.get_param("name", header="content-disposition")
            filename = part.get_filename()
            if filename:
                saved = os.path.join(STATE.uploads, os.path.basename(filename))
                with open(saved, "wb") as f:
                    f.write(part.get_payload(decode=True))
            else:
                fields.append("%s=%s" % (name, part.get_payload(decode=True).decode()))
        if saved is None:
            return self.reply(400, "No file")
        lower = os.path.basename(saved).lower()
        STATE.firmware = "OpenWRT" if "openwrt" in lower else "CoovaAP" if "coova" in lower else "DD-WRT"
        STATE.user, STATE.password = DEFAULTS[STATE.firmware]
        STATE.log("UPLOAD %s %s %s %s" % (path, saved, os.path.getsize(saved), " ".join(fields)))
        self.reply(200, "Upgrade successful. The router is restarting.")

    def log_message(self, *args):
        pass


class Telnet(socketserver.StreamRequestHandler):
    def ask(self, prompt):
        self.wfile.write(prompt.encode())
        line = self.rfile.readline()
        if not line:
            raise EOFError
        return line.decode(errors="replace").rstrip("\r\n")

    def handle(self):
        self.wfile.write(bytes([255, 251, 1, 255, 253, 31]))  # WILL ECHO, DO window size
        self.rfile.read(6)  # the client's refusals
        try:
            while True:
                user, password = self.ask("\r\nlogin: "), self.ask("Password: ")
                if (user, password) == (STATE.user, STATE.password):
                    break
                self.wfile.write(b"\r\nLogin incorrect\r\n")
            self.wfile.write(("\r\n%s\r\n\r\n" % BANNERS[STATE.firmware]).encode())
            while True:
                STATE.log("TELNET " + self.ask("root@router:~# "))
        except (EOFError, ConnectionError):
            pass


def main():
    global STATE
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--ip", default="127.0.0.2")
    ap.add_argument("--user", default="admin")
    ap.add_argument("--password", default="admin")
    ap.add_argument("--firmware", default="factory", choices=sorted(PAGES))
    ap.add_argument("--log", default="router.log")
    ap.add_argument("--uploads", default=".")
    ap.add_argument("--http-port", type=int, default=80)
    ap.add_argument("--telnet-port", type=int, default=23)
    args = ap.parse_args()
    STATE = State(args)
    ThreadingHTTPServer.allow_reuse_address = socketserver.ThreadingTCPServer.allow_reuse_address = True
    http = ThreadingHTTPServer((args.ip, args.http_port), Http)
    telnet = socketserver.ThreadingTCPServer((args.ip, args.telnet_port), Telnet)
    http.daemon_threads = telnet.daemon_threads = True
    threading.Thread(target=telnet.serve_forever, daemon=True).start()
    standin.end_with_parent()
    print("router %s running %s on %s" % (args.ip, args.firmware, args.http_port), flush=True)
    try:
        http.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
