#!/usr/bin/env python3
"""Stand-in for the hotspot sign-in and provisioning service (a plain stand-in, not the real one).

Answers the five API calls the configurator makes, computed from the request and the data file,
and serves the firmware images the data names (their bytes are made from their names at start).
Usage: service.py [--port 8080] [--data service-data.json]   -> http://127.0.0.1:PORT/v1
"""
import argparse, json, os, secrets
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
import standin

HERE = os.path.dirname(os.path.abspath(__file__))
TOKENS = {}  # token -> user record


def image_bytes(name):
    return bytes(range(256)) + (name + "\n").encode() * 64


def load(path, base):
    data = json.loads(open(path).read().replace("{base}", base))
    images = {}
    for router in data["routers"]:
        for fw in router["firmware"]:
            fw["SupportedRouterID"] = router["SupportedRouterID"]
            for key in ("FirmwareImageUrl", "FirmwareMiniImageUrl"):
                if fw.get(key):
                    name = fw[key].split("?")[0].rsplit("/", 1)[1]
                    if name not in data["withdrawnImages"]:
                        images[name] = image_bytes(name)
    return data, images


def script(location, device_type, interface):
    return "\r\n".join([
        "# hotspot configuration for location %s, device type %s" % (location, device_type),
        "/interface bridge add name=hotspot-bridge",
        "/interface bridge port add bridge=hotspot-bridge interface=%s" % interface,
        "/ip address add address=10.5.50.1/24 interface=hotspot-bridge",
        "/ip pool add name=hotspot-pool ranges=10.5.50.2-10.5.50.254",
        "/ip dhcp-server add name=hotspot-dhcp interface=hotspot-bridge address-pool=hotspot-pool disabled=no",
        "/ip hotspot profile add name=location-%s login-by=http-chap" % location,
        "/ip hotspot add name=hotspot-%s interface=hotspot-bridge profile=location-%s address-pool=hotspot-pool" % (location, location),
        "/system identity set name=location-%s" % location, ""])


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body, ctype="application/json"):
        data = body if isinstance(body, bytes) else json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def signed_in(self):
        user = TOKENS.get(self.headers.get("Token", ""))
        if user is None:
            self.reply(401, {"ErrorMsg": "Not signed in"})
        return user

    def do_GET(self):
        path = self.path.split("?")[0]
        if path.startswith("/v1/firmware/"):
            name = path.rsplit("/", 1)[1]
            if name in self.server.images:
                return self.reply(200, self.server.images[name], "application/octet-stream")
            return self.reply(404, {"ErrorMsg": "No such image"})
        if path not in ("/v1/SupportedRouters/", "/v1/Locations/"):
            return self.reply(404, {"ErrorMsg": "Not found"})
        user = self.signed_in()
        if user is None:
            return
        if path == "/v1/Locations/":
            return self.reply(200, user["Locations"])
        routers = [{k: v for k, v in r.items() if k != "firmware"} for r in self.server.data["routers"]]
        self.reply(200, routers)

    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        if self.path == "/v1/account/authenticate":
            for user in self.server.data["users"]:
                if user["Username"] == body.get("Username") and user["Password"] == body.get("Password"):
                    token = secrets.token_hex(16)
                    TOKENS[token] = user
                    return self.reply(200, {"Token": token, "ErrorMsg": ""})
            return self.reply(200, {"Token": "", "ErrorMsg": "Wrong user name or password."})
        if self.path not in ("/v1/SupportedFirmware/operations/GetRouterFirmware", "/v1/Script/operations/GetScript"):
            return self.reply(404, {"ErrorMsg": "Not found"})
        if self.signed_in() is None:
            return
        if self.path.endswith("GetRouterFirmware"):
            for router in self.server.data["routers"]:
                if router["SupportedRouterID"] == body.get("RouterID"):
                    return self.reply(200, router["firmware"])
            return self.reply(200, [])
        self.reply(200, {"Script": script(body.get("LocationID"), body.get("DeviceType"), body.get("HotspotInterface"))})

    def log_message(self, *args):
        pass


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", type=int, default=8080)
    ap.add_argument("--data", default=os.path.join(HERE, "service-data.json"))
    args = ap.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.data, server.images = load(args.data, "http://127.0.0.1:%d/v1" % args.port)
    standin.end_with_parent()
    print("service on http://127.0.0.1:%d/v1" % args.port, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
