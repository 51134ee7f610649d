#!/usr/bin/env python3
"""Stand-in for a Mikrotik router (a device, not rebuilt): an SSH server with password login that
appends each command it receives to a log file, prints nothing and exits 0, as RouterOS does on
success; with --drop the link drops instead while the command runs. Needs Debian's python3-paramiko.
Binds only the address it is given.
Usage: /usr/bin/python3 mikrotik.py [--ip 127.0.0.3] [--port 22] [--user admin] [--password ""] [--log mikrotik.log] [--drop]
"""
import argparse, os, socket, threading, time
import logging
import paramiko
import standin

logging.getLogger("paramiko").setLevel(logging.CRITICAL)


class Server(paramiko.ServerInterface):
    def __init__(self, args):
        self.args = args
        self.command_done = threading.Event()

    def get_allowed_auths(self, username):
        return "password"

    def check_auth_password(self, username, password):
        if (username, password) == (self.args.user, self.args.password):
            return paramiko.AUTH_SUCCESSFUL
        return paramiko.AUTH_FAILED

    def check_channel_request(self, kind, chanid):
        return paramiko.OPEN_SUCCEEDED if kind == "session" else paramiko.OPEN_FAILED_ADMINISTRATIVELY_PROHIBITED

    def check_channel_exec_request(self, channel, command):
        with open(self.args.log, "a") as f:
            f.write(command.decode(errors="replace") + "\n")
        self.command_done.set()
        return True


def serve(sock, key, args):
    transport = paramiko.Transport(sock)
    transport.add_server_key(key)
    server = Server(args)
    try:
        transport.start_server(server=server)
        channel = transport.accept(30)
        if channel is not None and server.command_done.wait(30):
            if args.drop:
                transport.close()
                return
            channel.send_exit_status(0)
            channel.close()
        while transport.is_active():
            time.sleep(0.2)
    except (paramiko.SSHException, EOFError, OSError):
        pass


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--ip", default="127.0.0.3")
    ap.add_argument("--port", type=int, default=22)
    ap.add_argument("--user", default="admin")
    ap.add_argument("--password", default="")
    ap.add_argument("--log", default="mikrotik.log")
    ap.add_argument("--drop", action="store_true")
    args = ap.parse_args()
    key = paramiko.RSAKey.generate(2048)
    listener = socket.socket()
    listener.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    listener.bind((args.ip, args.port))
    listener.listen(5)
    standin.end_with_parent()
    print("mikrotik on %s:%d" % (args.ip, args.port), flush=True)
    try:
        while True:
            sock, _ = listener.accept()
            threading.Thread(target=serve, args=(sock, key, args), daemon=True).start()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
