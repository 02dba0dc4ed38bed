#!/usr/bin/env python3
# Stand-in of the factory's production server (a host these machines lack), for runs and tests only.
# It answers, under any base path ({InterfaceAddress} may carry a prefix such as /mifiProManager):
#   GET  .../interface/getProConfig?batch=                      (UCJointConfig2, networked mode)
#   GET  .../interface/range/getByImei|getByPCBASN|getBySN|getByMAC|getByEsim1..3?<key>=&proName=&subProName=&batch=
#                                                               (NetDBHelper.ReadNetDB)
#   GET  .../interface/cusProduceCheck?customerCode=&chipId=&pcbasn=   (PlatService.ReportDeviceInfo)
#   POST .../optlog/save  (JSON body, appended as one line to the --optlog file)  (PlatService.ReportOperationRecords)
# from the records in data.json. Replies are JSON {code, msg, data}: code 200 when found, 400/403/404 with a msg otherwise
# (always HTTP 200, as the callers read only the JSON). A query value listed in data.json "emptyReply" gets an empty body.
# Usage: python3 prodserver.py [--host 127.0.0.4] [--port 8080] [--data data.json] [--optlog FILE]
import argparse
import ipaddress
import json
import os
import tempfile
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

# lookup path -> (query key, record field)
RANGE_PATHS = {
    "getByImei": ("imei", "imei"), "getByPCBASN": ("pcbasn", "pcbasn"), "getBySN": ("sn", "sn"),
    "getByMAC": ("mac", "mac"), "getByEsim1": ("esim1", "esim1"), "getByEsim2": ("esim2", "esim2"),
    "getByEsim3": ("esim3", "esim3"),
}
OPTIONAL = ("wifimac", "pcbasn", "nal", "devicemodel", "customercode", "shortcode")


def luhn(digits):
    total = 0
    for i, d in enumerate(reversed(digits)):
        n = int(d) * (2 if i % 2 == 0 else 1)
        total += n // 10 + n % 10
    return str((10 - total % 10) % 10)


def step(field, start, i):
    """Value of the i-th device of a range starting at start."""
    if field == "imei":
        base = str(int(start) + i).zfill(len(start))
        return base + luhn(base)
    if field in ("mac", "mac5g", "wifimac"):
        n = int(start.replace(":", ""), 16) + i
        h = "%012X" % n
        return ":".join(h[k:k + 2] for k in range(0, 12, 2))
    head = start.rstrip("0123456789")
    num = start[len(head):]
    return head + str(int(num) + i).zfill(len(num))


def device(batch, i):
    """The reply's data for device i of a batch: the fields NetDBHelper reads."""
    v = {f: step(f, s, i) for f, s in batch["start"].items()}
    mac_tail = v["mac"].replace(":", "")[-4:]
    data = {
        "imei": v["imei"], "sn": v["sn"], "mac": v["mac"], "mac5g": v["mac5g"],
        "ssid": batch["ssidPrefix"] + mac_tail, "ssid5g": batch["ssidPrefix"] + mac_tail + "_5G",
        "viccid": v["viccid"], "wifiKey": v["imei"][-8:], "wifiKey5g": v["imei"][-8:],
    }
    for f in OPTIONAL:
        if f in v or f in batch:
            data[f] = v.get(f, batch.get(f))
    return data, v


class Handler(BaseHTTPRequestHandler):
    server_version = "prodserver-stand-in/1"

    def reply(self, obj, status=200):
        body = b"" if obj is None else json.dumps(obj, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def query(self):
        parts = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(parts.query, keep_blank_values=True).items()}
        return parts.path.rstrip("/"), q

    def do_GET(self):
        data = self.server.data
        path, q = self.query()
        name = path.rsplit("/", 1)[-1]
        if any(v in data.get("emptyReply", []) for v in q.values()):
            return self.reply(None)
        if path.endswith("/interface/getProConfig"):
            return self.reply(self.pro_config(data, q))
        if path.endswith("/interface/range/" + name) and name in RANGE_PATHS:
            return self.reply(self.lookup(data, name, q))
        if path.endswith("/interface/cusProduceCheck"):
            return self.reply(self.produce_check(data, q))
        self.reply({"code": 404, "msg": "接口不存在: " + path, "data": {}}, 404)

    def do_POST(self):
        path, q = self.query()
        raw = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if not path.endswith("/optlog/save"):
            return self.reply({"code": 404, "msg": "接口不存在: " + path, "data": {}}, 404)
        try:
            record = json.loads(raw.decode("utf-8"))
            if not isinstance(record, dict):
                raise ValueError("not an object")
        except ValueError as ex:
            return self.reply({"code": 400, "msg": "参数错误: " + str(ex), "data": {}})
        if any(v in self.server.data.get("emptyReply", []) for v in record.values()):
            return self.reply(None)
        with self.server.lock, open(self.server.optlog, "a", encoding="utf-8") as f:
            f.write(json.dumps(record, ensure_ascii=False) + "\n")
        self.reply({"code": 200, "msg": "保存成功", "data": {}})

    @staticmethod
    def pro_config(data, q):
        batch = q.get("batch", "")
        if not batch:
            return {"code": 400, "msg": "批次号不能为空", "data": {}}
        for b in data["batches"]:
            if b["batch"] == batch:
                return {"code": 200, "msg": "成功", "data": {
                    "proName": b["proName"], "subProName": b["subProName"], "funSpotCheck": b["funSpotCheck"]}}
        return {"code": 404, "msg": "批次不存在: " + batch, "data": {}}

    @staticmethod
    def lookup(data, name, q):
        key, field = RANGE_PATHS[name]
        value = q.get(key, "")
        if not value:
            return {"code": 400, "msg": "参数 %s 不能为空" % key, "data": {}}
        for b in data["batches"]:
            # an empty proName/subProName/batch does not narrow the search
            if any(q.get(k) and q[k] != b[k] for k in ("proName", "subProName", "batch")):
                continue
            if field not in b["start"]:
                continue
            for i in range(b["count"]):
                rec, v = device(b, i)
                if v[field].upper() == value.upper():
                    return {"code": 200, "msg": "成功", "data": rec}
        return {"code": 404, "msg": "未找到%s=%s的记录(proName=%s, subProName=%s, batch=%s)" % (
            key, value, q.get("proName", ""), q.get("subProName", ""), q.get("batch", "")), "data": {}}

    @staticmethod
    def produce_check(data, q):
        cus, chip, pcbasn = q.get("customerCode", ""), q.get("chipId", ""), q.get("pcbasn", "")
        if not (cus and chip and pcbasn):
            return {"code": 400, "msg": "参数不完整(customerCode, chipId, pcbasn)", "data": {}}
        allowed = [d for d in data["allowedDevices"] if d["customerCode"] == cus]
        if not allowed:
            return {"code": 403, "msg": "客户代码无效: " + cus, "data": {}}
        for d in allowed:
            if d["chipId"].upper() == chip.upper() and d["pcbasn"] == pcbasn:
                return {"code": 200, "msg": "允许生产", "data": {}}
        return {"code": 403, "msg": "设备未授权生产: chipId=%s, pcbasn=%s" % (chip, pcbasn), "data": {}}


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description="Stand-in of the factory's production server")
    ap.add_argument("--host", default="127.0.0.4")
    ap.add_argument("--port", type=int, default=8080)
    ap.add_argument("--data", default=os.path.join(here, "data.json"))
    ap.add_argument("--optlog", default=os.path.join(tempfile.gettempdir(), "prodserver_optlog.jsonl"),
                    help="file the posted operation records are appended to, one JSON line each")
    args = ap.parse_args()
    if not ipaddress.ip_address(args.host).is_loopback:
        ap.error("the stand-in listens on loopback addresses only")
    server = ThreadingHTTPServer((args.host, args.port), Handler)
    with open(args.data, encoding="utf-8") as f:
        server.data = json.load(f)
    server.optlog, server.lock = args.optlog, threading.Lock()
    print("prodserver stand-in on http://%s:%d (optlog: %s)" % (args.host, args.port, args.optlog), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
