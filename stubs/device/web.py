#!/usr/bin/env python3
# Device stand-in (a host these machines lack): the device's web API, the CGI behind its web UI, for TypeCPE
# (AbstractCPEHttp -> CPEHttpHelper), Type1826's IMEI write and Global.GetWebUIPassWordFromIMEI. It answers from the
# same device state as the serial line and SSH (state.py), on the device's address (the settings' sshGateway).
#   /login.cgi (GET or POST, arguments in the query and/or a form body), the account is web_user/web_password:
#     Action=GetSalt&username=U   <salt>web_salt</salt><iterations>web_iterations</iterations>, when web_login is "pbkdf2"
#     Action=Digest&username=U&realm=Highwmg&nonce=N&response=R&qop=Q&nc=C&cnonce=K
#       web_login "digest": R = md5(md5(U:Highwmg:P):N:C:K:Q:md5(GET:/cgi/xml_action.cgi)), lower-case hex
#       web_login "pbkdf2": R = PBKDF2-HMAC-SHA256(P, web_salt, web_iterations), 32 bytes in lower-case hex
#     success: 200 with the session cookie (Set-Cookie: CGSID=...); wrong user, realm or response: 401, no cookie.
#   POST /xml_action.cgi?method=set, Cookie: CGSID=<session>: the body's <obj_path>/<obj_method> name a ubus object and
#     method (the CGI fronts ubus: cmdset_cpe.py, cmdset_linux.py) and the child elements of the payload element after
#     </param> are its arguments; the reply is the result as XML in <RGW>. Read leniently: the program's XML declarations
#     are malformed (version:"1.0", encoding="US - ASCII"). Unknown object/method: an error reply; no valid session: 401.
# Sessions (web_sessions in the state) end when the device reboots. router_create_account sets web_password from the IMEI.
# Usage: web.py [--host 127.0.0.2] [--port 80]   (started by stubs/start-stand-ins.sh on $DEVICE_MAIN_IP)
import argparse
import hashlib
import hmac
import html
import json
import os
import re
import secrets
import sys
import traceback
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit

sys.dont_write_bytecode = True
sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
import device          # noqa: E402  (loads every cmdset_*.py)
from device import core, state, log   # noqa: E402

REALM = "Highwmg"
MAX_SESSIONS = 16
XML_HEAD = '<?xml version="1.0" encoding="US-ASCII"?>'


def md5(text):
    return hashlib.md5(text.encode("utf-8")).hexdigest()


def expected_response(s, p):
    if s["web_login"] == "pbkdf2":
        return hashlib.pbkdf2_hmac("sha256", str(s["web_password"]).encode("utf-8"),
                                   bytes.fromhex(str(s["web_salt"])), int(s["web_iterations"]), 32).hex()
    ha1 = md5("%s:%s:%s" % (s["web_user"], REALM, s["web_password"]))
    return md5(":".join([ha1, p.get("nonce", ""), p.get("nc", ""), p.get("cnonce", ""), p.get("qop", ""),
                         md5("GET:/cgi/xml_action.cgi")]))


def error(cause):
    return XML_HEAD + "<RGW><param><error_cause>%s</error_cause></param></RGW>" % html.escape(cause)


def to_xml(value):
    if isinstance(value, dict):
        return "".join("<%s>%s</%s>" % (k, to_xml(v), k) for k, v in value.items())
    return html.escape(str(value), quote=False)


def tag(text, name):
    m = re.search(r"<%s>(.*?)</%s>" % (name, name), text, re.S)
    return m.group(1).strip() if m else ""


def login(s, p):
    """(HTTP status, body, new session or None)"""
    action = p.get("Action", "")
    if action == "GetSalt" and s["web_login"] == "pbkdf2":
        return 200, XML_HEAD + "<RGW><salt>%s</salt><iterations>%s</iterations></RGW>" % (
            s["web_salt"], s["web_iterations"]), None
    if action != "Digest":
        return 400, error("unknown action"), None
    if (p.get("username") != str(s["web_user"]) or p.get("realm") != REALM
            or not hmac.compare_digest(p.get("response", "").lower(), expected_response(s, p))):
        return 401, error("login failed"), None
    session = secrets.token_hex(16)
    s["web_sessions"] = (s["web_sessions"] + [session])[-MAX_SESSIONS:]
    return 200, XML_HEAD + "<RGW><login>success</login></RGW>", session


def xml_action(s, cookie, body):
    """(HTTP status, body)"""
    sessions = [c.split("=", 1)[1].strip() for c in cookie.split(";") if c.strip().startswith("CGSID=")]
    if not any(c in s["web_sessions"] for c in sessions):
        return 401, error("no valid session")
    obj, method = tag(body, "obj_path"), tag(body, "obj_method")
    payload = re.match(r"\s*<(\w+)>(.*)</\1>", body.split("</param>", 1)[1] if "</param>" in body else "", re.S)
    args = {k: html.unescape(v.strip())
            for k, v in re.findall(r"<(\w+)>(.*?)</\1>", payload.group(2) if payload else "", re.S)}
    try:
        text = core.run_ubus(core.Device(s, "web"), obj, method, json.dumps(args) if args else "")
    except core.Fail as e:
        return 200, error(str(e))
    return 200, XML_HEAD + "<RGW>" + to_xml(json.loads(text) if text.strip() else {}) + "</RGW>"


class Handler(BaseHTTPRequestHandler):
    server_version = "mini_httpd"

    def answer(self, status, body, session=None):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(data)))
        if session:
            self.send_header("Set-Cookie", "CGSID=%s; Path=/" % session)
        self.end_headers()
        self.wfile.write(data)
        log("%s %s -> %d %s" % (self.command, self.path, status, body))

    def handle_request(self):
        url = urlsplit(self.path)
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length).decode("utf-8", "replace") if length else ""
        try:
            with state.locked() as s:
                if url.path == "/login.cgi":
                    params = dict(parse_qsl(url.query))
                    if self.command == "POST":
                        params.update(parse_qsl(body))
                    result = login(s, params)
                elif url.path == "/xml_action.cgi" and self.command == "POST":
                    log("<< " + body)
                    result = xml_action(s, self.headers.get("Cookie", ""), body) + (None,)
                else:
                    result = (404, error("not found"), None)
        except Exception:
            log(traceback.format_exc())
            result = (500, error("internal error"), None)
        self.answer(*result)

    do_GET = do_POST = handle_request

    def log_message(self, fmt, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description="device web API stand-in")
    parser.add_argument("--host", default=os.environ.get("DEVICE_MAIN_IP", "127.0.0.2"))
    parser.add_argument("--port", type=int, default=int(os.environ.get("DEVICE_WEB_PORT", "80")))
    a = parser.parse_args()
    log("web API on %s:%d (state %s)" % (a.host, a.port, state.state_path()))
    ThreadingHTTPServer((a.host, a.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
