# Device stand-in (a host these machines lack): the MTK platforms' commands (AbstractMTKBase and TypeMTK, Type1802MTK,
# Type1802SMTK, Type1803MTK, Type1826MTK; shared/notes/serial_mtk.md 1.1) where the CP, Linux and CPE sets do not
# already answer them in the layout the MTK parsers read. Serial AT, `serial_atcmd` on the module and at%exe reuse
# cmdset_cp/cmdset_linux; the identity, version, mode, e2p, reboot and factory-reset commands are answered there.
# With state["profile"] == "mtk":
#   - the MRD records read with no space after the colon ("*MRD_IMEI:<imei>": MTK ReadIMEI keeps what follows it);
#     AT+WIFIFUN? gives "+WIFIFUN: 1, 1" (2.4G, 5G); AT+SDCARD? on a board without a card slot (sd = -1) a bare OK;
#     AT*MRD_CDF=U,<file> needs product mode (+CME ERROR: 606); AT+CFUN=4 reports the card coming back
#     ("*ICCID: ..."); AT+DOUBLECARD? and AT+DEFAULTCARD for the dual-SIM boards;
#   - the ubus replies the MTK code reads in its own layout (band under "product", quoted calibration and charger
#     values, "wifi_status", "response" wrappers of doublecard and multi_card);
#   - the key-test files /tmp/wpstest, /tmp/restoretest, /tmp/restorekey, /tmp/keytest: a test starts by writing 0
#     into them and reading them back; with key_autopress the operator presses the keys right after that read-back of
#     /tmp/keytest (or right after /tmp/keytest is re-created empty, the has_keys scheme). A pressed wps or restore
#     key puts 1 into its file, and /tmp/keytest logs each pressed key as "<key>:". Profile "altair" (TypeAltairMTK)
#     keeps these files the same way.
# The ubus objects no other set answers (cm, doublecard chipuid/virtualiccid, www var.js) answer for every profile.
import cmdset_cp
import core
from core import at, ubus, vfile, ok, error

MTK = ("mtk",)
CARD_NUMBERS = {"SIM": "0", "ESIM1": "1", "ESIM2": "2", "ESIM3": "3"}
KEY_FILES = ("/tmp/wpstest", "/tmp/restoretest", "/tmp/restorekey", "/tmp/keytest")


def response(section="response", value="OK"):
    return {section: {"setting_response": value}}


# ---------------------------------------------------------------- AT commands

@at(r"AT\*MRD_(IMEI|SN|SECOND_SN|WIFIID|WIFI2GID|WIFI5GID)\?", profiles=MTK)
def mrd_query(dev, m):
    name = m.group(1).upper()
    field = cmdset_cp.MRD_FIELDS[name]
    value = dev.s.get(field, "")
    return ok("*MRD_%s:%s" % (name, cmdset_cp.show(field, value))) if value else error()


@at(r"AT\+WIFIFUN\?", profiles=MTK)
def wififun(dev, m):
    up = dev.s["ifaces_up"]
    on = dev.s["wifi_fun"]
    return ok("+WIFIFUN: %d, %d" % (int(on and "ra0" in up), int(on and "rai0" in up)))


@at(r"AT\+SDCARD\?", profiles=MTK)
def sdcard(dev, m):
    return ok() if dev.s["sd"] < 0 else cmdset_cp.sdcard(dev, m)


@at(r"AT\*MRD_CDF=U,(.+)", profiles=MTK)
def mrd_cdf_update(dev, m):
    if dev.s["prod"] != 1:
        return error("+CME ERROR: 606")
    return ok() if m.group(1).strip() in dev.s["nvm_files"] else error("+CME ERROR: 4")


@at(r"AT\+CFUN(\?|=(\d+)(,\d+)?)", profiles=MTK)
def cfun(dev, m):
    reply = cmdset_cp.cfun(dev, m)
    c = cmdset_cp.card(dev)
    if m.group(2) in ("1", "4") and c.get("present"):
        # the card is read again once the modem is back: an unsolicited line after OK
        reply.raw = core.format_reply(reply) + "\r\n*ICCID: %s\r\n" % c["iccid"]
    return reply


@at(r"AT\+DOUBLECARD\?", profiles=MTK)
def doublecard_query(dev, m):
    present = sum(1 for c in dev.s["cards"].values() if c.get("present"))
    current = CARD_NUMBERS.get(dev.s["current_card"], "0")
    return ok("+DOUBLECARD: %d,%d,%s" % (dev.s["default_card_mode"], present, current))


@at(r"AT\+DEFAULTCARD(\?|=([01]))", profiles=MTK)
def defaultcard(dev, m):
    if m.group(1) == "?":
        return ok("+DEFAULTCARD:%d" % dev.s["default_card_mode"])
    dev.s["default_card_mode"] = int(m.group(2))
    return ok()


# ---------------------------------------------------------------- ubus in the MTK layouts

@ubus("version", "get_band", profiles=MTK)
def u_band(dev, args):
    return {"product": {"strband": dev.s["band"]}}


@ubus("wireless", "wifi_get_calibration_status", profiles=MTK)
def u_wifi_cal(dev, args):
    return {"wireless": {"calibration_status_response": str(dev.s["wifi_calibrated"])}}


@ubus("wireless", "wifi_set_calibration_open", profiles=MTK)
def u_wifi_cal_open(dev, args):
    return {"wireless": {"calibration_set_response": "OK"}}


@ubus("router", "router_get_wifi_status", profiles=MTK)
def u_wifi_status(dev, args):
    up = dev.s["ifaces_up"]
    return {"wifi_status": {"STATUS_24G": int("ra0" in up), "STATUS_5G": int("rai0" in up)}}


@ubus("aoc", "get_chg_info", profiles=MTK)
def u_chg(dev, args):
    return {"chg_info": {"present": str(int(dev.s["battery_status"] != 2))}}


@ubus("multi_card", "get_virtualiccid", profiles=MTK)
def u_get_vcard(dev, args):
    return {"response": {"virtualiccid": dev.s["vcard_id"]}}


@ubus("doublecard", "get_doublecard_conf", profiles=MTK)
def u_doublecard_conf(dev, args):
    return {"response": {"defaultcard_mode": str(dev.s["default_card_mode"]),
                         "current_card": CARD_NUMBERS.get(dev.s["current_card"], "")}}


@ubus("doublecard", "set_doublecard_conf", profiles=MTK)
def u_set_doublecard_conf(dev, args):
    if "defaultcard_mode" in args:
        if str(args["defaultcard_mode"]) not in ("0", "1"):
            return response("response", "ERROR")
        dev.s["default_card_mode"] = int(args["defaultcard_mode"])
    if "current_card" in args:
        name = cmdset_cp.DOUBLECARD_CARDS.get(str(args["current_card"]), "")
        if not cmdset_cp.switch_card(dev, name).ok:
            return response("response", "ERROR")
    return response()


# ---------------------------------------------------------------- ubus no other set answers

@ubus("cm", "get_iccid")
def u_cm_iccid(dev, args):
    c = cmdset_cp.card(dev)
    return {"cm": {"iccid": c["iccid"]} if c.get("present") else {"sim_status": 0}}


@ubus("cm", "get_link_context")
def u_cm_link(dev, args):
    c = cmdset_cp.card(dev)
    if not c.get("present") or dev.s["cfun"] != 1:
        return {"link_context": {"status": "disconnected"}}
    return {"link_context": {"MSISDN": c["msisdn"], "IMSI": c["imsi"], "status": "connected"}}


@ubus("doublecard", "get_chipuid")
def u_chipuid(dev, args):
    return {"response": {"chipuid": dev.s["chip_id"]}}


@ubus("doublecard", "set_virtualiccid")
def u_set_vcard(dev, args):
    value = cmdset_cp.check_value("vcard_id", str(args.get("virtualiccid", "")))
    if value:
        dev.s["vcard_id"] = value
    return response("response", "OK" if value else "ERROR")


@vfile(r"/www/web/logic/var\.js")
def f_var_js(dev, path, data=None):
    if data is not None:
        raise core.Fail("sh: can't create %s: Read-only file system" % path)
    return "var g_lang = 'en';\n// appVersion (web UI): %s\nvar g_timeout = 300;\n" % dev.s["ap_version"]


# ---------------------------------------------------------------- key-test files

def press_keys(dev):
    s = dev.s
    files = s["files"]
    for key in s["keys"]:
        if key in ("wps", "restore"):
            files["/tmp/%stest" % key] = "1\n"
    files["/tmp/keytest"] = "".join(k + ":" for k in s["keys"]) + "\n"
    s["key_pressed"] = 1


@vfile(r"/tmp/(wpstest|restoretest|restorekey|keytest)", profiles=MTK + ("altair",))
def f_key_files(dev, path, data=None):
    s = dev.s
    files = s["files"]
    if data is not None:
        files[path] = data
        if path == "/tmp/keytest":
            s["key_pressed"] = 0
            if data == "" and s["key_autopress"]:
                press_keys(dev)
        return
    text = files.get(path)
    if (path == "/tmp/keytest" and s["key_autopress"] and not s["key_pressed"]
            and all(files.get(p, "").strip() == "0" for p in KEY_FILES)):
        press_keys(dev)
    return text
