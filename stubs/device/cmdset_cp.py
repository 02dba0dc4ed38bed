# Device stand-in (a host these machines lack): the AT commands of the CP platforms (Type1802, Type1802S, Type1803,
# Type1826, Type1903L, Type1903SC; AbstractCPBase and PlatService; the dial-up of Function/DialUp), answered from the
# device state in the layouts their parsers read (shared/notes/serial_cp.md 2.6). Where two parsers read one command
# differently the reply carries what each needs (AT*READVER holds the 1802, 1903L and 1903SC labels; AT+SDCARD? both
# spellings).
import re

import core
from core import at, ok, error, args_of, norm_mac, colon_mac

CME_SIM = "+CME ERROR: 10"          # SIM not inserted
CME_PASSWORD = "+CME ERROR: 16"     # incorrect password


def card(dev):
    return dev.s["cards"].get(dev.s.get("current_card", "SIM"), {})


# ---------------------------------------------------------------- basic

@at(r"AT")
def at_ping(dev, m):
    return ok()


@at(r"ATE([01])")
def at_echo(dev, m):
    dev.s["serial_echo"] = m.group(1) == "1"
    return ok()


@at(r"AT\+CGSN")
def at_cgsn(dev, m):
    return ok(dev.s["imei"])


# ---------------------------------------------------------------- MRD records: IMEI, SN, PCBASN, MACs

MRD_FIELDS = {"IMEI": "imei", "SN": "sn", "SECOND_SN": "pcbasn",
              "WIFIID": "mac", "WIFI2GID": "wifi_mac", "WIFI5GID": "wifi_mac_5g"}


def check_value(field, value):
    """The stored form of a written value, or None if the device refuses it."""
    if field == "imei":
        return value if re.fullmatch(r"\d{15}", value) else None
    if field in ("mac", "wifi_mac", "wifi_mac_5g", "lan_mac"):
        return norm_mac(value)
    return value if value and len(value) <= 64 else None


def show(field, value):
    return colon_mac(value) if field in ("mac", "wifi_mac", "wifi_mac_5g", "lan_mac") else value


@at(r"AT\*MRD_(IMEI|SN|SECOND_SN|WIFIID|WIFI2GID|WIFI5GID)(\?|=(.*))")
def mrd_record(dev, m):
    name, field = m.group(1).upper(), MRD_FIELDS[m.group(1).upper()]
    if m.group(2) == "?":
        value = dev.s.get(field, "")
        return ok("*MRD_%s: %s" % (name, show(field, value))) if value else error()
    args = args_of(m.group(3))
    op = args[0].upper()
    if op == "D":
        dev.s[field] = ""
        return ok()
    # W,,,<value> / u,,,<value>; Type1826's IMEI record is U,<code>,<date>,<imei>,<flag>
    if op in ("W", "U") and len(args) >= 4:
        raw = args[3] if (op == "U" and len(args) >= 5 and args[1]) else ",".join(args[3:])
        value = check_value(field, raw)
        if value is None:
            return error()
        dev.s[field] = value
        return ok()
    return error()


@at(r"AT\+MIFIMAC(\?|=(.*))")
def mifimac(dev, m):
    if m.group(1) == "?":
        return ok("+MIFIMAC: " + colon_mac(dev.s["mac"]))      # an unset MAC reads as an empty value
    args = args_of(m.group(2))
    if args[0].upper() == "D":
        dev.s["mac"] = ""
        return ok()
    if args[0].upper() == "W" and len(args) == 2 and norm_mac(args[1]):
        dev.s["mac"] = norm_mac(args[1])
        return ok()
    return error()


@at(r"AT\+GETCHIPUID\?")
def chip_uid(dev, m):
    return ok("+GETCHIPUID: " + dev.s["chip_id"])


@at(r"AT\*VIRTUALICCID(\?|=(.*))")
def virtual_iccid(dev, m):
    if m.group(1) == "?":
        return ok("*VIRTUALICCID: " + dev.s["vcard_id"])
    args = args_of(m.group(2))
    if args[0].upper() == "D":
        dev.s["vcard_id"] = ""
        return ok()
    if args[0].upper() == "W" and len(args) >= 2 and args[1]:
        dev.s["vcard_id"] = args[1]
        return ok()
    return error()


# *NAL, *DEVICE_MODEL, *CUSTOMER_CODE, *SHORT_CODE: ?, =D, =W,<value>
SCREEN_FIELDS = {"NAL": "nal", "DEVICE_MODEL": "device_model", "CUSTOMER_CODE": "customer_code", "SHORT_CODE": "short_code"}


@at(r"AT\*(NAL|DEVICE_MODEL|CUSTOMER_CODE|SHORT_CODE)(\?|=(.*))")
def screen_record(dev, m):
    name = m.group(1).upper()
    field = SCREEN_FIELDS[name]
    if m.group(2) == "?":
        return ok("*%s: %s" % (name, dev.s.get(field, "")))
    op, _, value = m.group(3).partition(",")
    if op.strip().upper() == "D":
        dev.s[field] = ""
        return ok()
    if op.strip().upper() == "W" and value.strip() and ":" not in value:
        dev.s[field] = value.strip()
        return ok()
    return error()


# ---------------------------------------------------------------- versions

@at(r"AT\*READVER")
def readver(dev, m):
    s = dev.s
    return ok("release_version:" + s["cp_version"], "release_time:" + s["cp_build_time"],     # 1802, 1802S, 1803, 1826
              "SW_Version:" + s["cp_version"], "Baseband_Version:" + s["baseband_version"],  # 1903L
              "Release_Version: " + s["cp_version"], "Release_Time: " + s["cp_build_time"])  # 1903SC


@at(r"AT\*READOWNVER")
def readownver(dev, m):
    return ok("release_version:" + dev.s["cp_internal_version"], "release_time:" + dev.s["cp_internal_build_time"])


# ---------------------------------------------------------------- modes

@at(r"AT\*PROD(\?|=([01]))")
def prod(dev, m):
    s = dev.s
    if m.group(1) == "?":
        return ok("*PROD: %d" % s["prod"])
    want = int(m.group(2))
    if want == 1 and s["prod"] == 1:
        return ok("already entered prod mode once")
    if want == 0 and s["prod"] == 0:
        return ok("ignore,already in normal mode")
    s["prod"] = want
    if want == 1:
        s["prod_entered_once"] = True
    return ok()


@at(r"AT\*PROD_DONE(=W|\?)?")
def prod_done(dev, m):
    if m.group(1) == "?":
        return ok("*PROD_DONE: %d" % dev.s["prod_done"])
    dev.s["prod_done"] = 1 if m.group(1) else 0
    return ok()


@at(r"AT\+FLASHBP(\?|=([0-9]))")
def flashbp(dev, m):
    if not dev.s["flashbp_support"]:
        return error()
    if m.group(1) == "?":
        return ok("+FLASHBP: %d" % dev.s["flashbp"])
    dev.s["flashbp"] = int(m.group(2))
    return ok()


@at(r"AT\+MIFIUSBMODE=(.*)")
def usb_mode(dev, m):
    args = args_of(m.group(1))
    op = args[0].upper()
    if op == "R":
        return ok("+MIFIUSBMODE:%s" % dev.s["usb_mode"]) if dev.s["usb_mode"] != "" else error()
    if op == "D":
        dev.s["usb_mode"] = ""
        return ok()
    if op == "W" and len(args) == 2 and args[1] in ("0", "1", "2", "3", "4", "5"):
        dev.s["usb_mode"] = args[1]
        return ok()
    return error()


@at(r"AT\+CHECKATVALID=(.*)")
def check_at_valid(dev, m):
    password = dev.s.get("at_password", "")
    return ok() if not password or m.group(1).strip().strip('"') == password else error(CME_PASSWORD)


@at(r"AT\*TOOLSSTART=(\d)")
def tools_start(dev, m):
    return ok()


@at(r"AT\*APPOWERIND=(\d)")
def appowerind(dev, m):
    dev.s["appowerind"] = int(m.group(1))
    return ok()


@at(r"AT\*DIAGSWITCH(\?|=(.*))")
def diag_switch(dev, m):
    if m.group(1) == "?":
        return ok("*DIAGSWITCH:%d" % dev.s["diag_switch"])
    args = args_of(m.group(2))
    if len(args) == 2 and args[1].isdigit():
        dev.s["diag_switch"] = int(args[1])
        return ok()
    return error()


@at(r'AT\+ACONFIG="?([^"]*)"?')
def aconfig(dev, m):
    for item in m.group(1).split(","):
        key, sep, value = item.partition("=")
        if not sep:
            return error()
        dev.s["aconfig"][key.strip()] = value.strip()
    return ok()


@at(r'AT%SRVCHANGE="(debug|comm)","(.*)"')
def srvchange(dev, m):
    if m.group(2) != dev.s["srv_code"]:
        return ok("%SRVCHANGE: Incorrect verification code")
    dev.s["srv_mode"] = m.group(1).lower()
    return ok("%%SRVCHANGE: %s mode" % dev.s["srv_mode"])


# ---------------------------------------------------------------- reset / restart

@at(r"AT\+RSTSET")
def rstset(dev, m):
    core.factory_reset(dev)
    return ok()


@at(r"AT\+RESET")
def at_reset(dev, m):
    core.reboot(dev)
    return ok()


@at(r"AT\+POWEROFF")
def poweroff(dev, m):
    dev.s["power_offs"] = dev.s.get("power_offs", 0) + 1
    return ok()


# ---------------------------------------------------------------- SIM cards

@at(r"AT\*ICCID\?")
def iccid(dev, m):
    c = card(dev)
    return ok("*ICCID: " + c["iccid"]) if c.get("present") else error(CME_SIM)


@at(r"AT\*SIMDETEC(=1|\?)")
def simdetec(dev, m):
    return ok("*SIMDETEC: 1,SIM" if card(dev).get("present") else "*SIMDETEC: 1,NOS")


@at(r"AT\+CIMI")
def cimi(dev, m):
    c = card(dev)
    return ok(c["imsi"]) if c.get("present") else error(CME_SIM)


@at(r"AT\+CPIN\?")
def cpin(dev, m):
    return ok("+CPIN: READY") if card(dev).get("present") else error(CME_SIM)


@at(r"AT\+CNUM")
def cnum(dev, m):
    c = card(dev)
    return ok('+CNUM: "","%s",129' % c["msisdn"]) if c.get("present") else error(CME_SIM)


@at(r"AT\+CFUN(\?|=(\d+)(,\d+)?)")
def cfun(dev, m):
    if m.group(1) == "?":
        return ok("+CFUN: %d" % dev.s["cfun"])
    dev.s["cfun"] = int(m.group(2))
    dev.s["flight_mode"] = 1 if dev.s["cfun"] in (0, 4) else 0
    return ok()


FUNC19_CARDS = {"0": "SIM", "3": "SIM", "1": "ESIM1", "2": "ESIM2", "4": "ESIM3"}
DOUBLECARD_CARDS = {"0": "SIM", "1": "ESIM1", "2": "ESIM2", "3": "ESIM3"}


def switch_card(dev, name):
    if name not in dev.s["cards"]:
        return error()
    dev.s["current_card"] = name
    return ok()


@at(r"AT\+DOUBLECARD=(\d)")
def doublecard(dev, m):
    return switch_card(dev, DOUBLECARD_CARDS.get(m.group(1), ""))


@at(r"AT\+CLCK=(.*)")
def clck(dev, m):
    args = args_of(m.group(1))
    s = dev.s
    if args[0].upper() != "PN" or len(args) < 2:
        return error()
    mode, password = args[1], (args[2] if len(args) > 2 else "")
    if mode == "2":
        return ok("+CLCK: %d" % s["lock_pn"])
    if mode == "1":
        if password:
            s["lock_password"] = password
        s["lock_pn"] = 1
        return ok()
    if mode == "0":
        if s["lock_password"] and password != s["lock_password"]:
            return error(CME_PASSWORD)
        s["lock_pn"] = 0
        return ok()
    return error()


def mepcg_text(s):
    return "1," + ",".join(s["lock_plmns"]) if s["lock_pn"] else "0"


@at(r'AT\*MEPCG="?PN"?')
def mepcg(dev, m):
    return ok("*MEPCG: " + mepcg_text(dev.s))


@at(r"AT\*MRD_MEP=(.*)")
def mrd_mep(dev, m):
    args = args_of(m.group(1))
    s = dev.s
    if args[0].upper() == "D":
        s["mep_records"] = []
        return ok()
    if args[0].upper() == "U" and len(args) >= 5:
        s["mep_records"].append(args[1:])
        if args[3].upper() == "PSW" and len(args) >= 6:
            s["lock_password"] = args[5]
        plmns = [a for a in args[4:] if re.fullmatch(r"\d{5,6}", a)]
        if args[3].upper() == "PN" and plmns:
            s["lock_plmns"] = plmns
        return ok()
    return error()


@at(r"AT\*MRD_IMSI=([DQ])")
def mrd_imsi(dev, m):
    if m.group(1).upper() == "D":
        dev.s["imsi_lock"] = 0
        return ok()
    return ok("*MRD_IMSI: %d" % dev.s["imsi_lock"])


# ---------------------------------------------------------------- network registration and dial-up (DialUp)

@at(r"AT\+CEREG\?")
def cereg(dev, m):
    # <n>=2 layout: the registration status is the second field, followed by TAC, cell id and access technology
    return ok('+CEREG: 2,%d,"1A2B","01A2B3C4",7' % dev.s["reg_status"])


@at(r"AT\*CGDFLT=(.*)")
def cgdflt(dev, m):
    args = args_of(m.group(1))
    if len(args) < 3 or args[0] != "1" or args[1].upper() not in ("IP", "IPV6", "IPV4V6"):
        return error()
    dev.s["pdp"].update(type=args[1].upper(), apn=args[2])
    return ok()


@at(r"AT\*CGDFAUTH=(.*)")
def cgdfauth(dev, m):
    args = args_of(m.group(1))
    if len(args) != 4 or args[0] != "1" or args[1] not in ("0", "1", "2"):
        return error()
    dev.s["pdp"].update(auth=int(args[1]), user=args[2], password=args[3])
    return ok()


@at(r"AT\+CGDCONT\?")
def cgdcont(dev, m):
    p = dev.s["pdp"]
    return ok('+CGDCONT: 1,"%s","%s","10.0.0.2",0,0' % (p["type"], p["apn"]))


# ---------------------------------------------------------------- band, NVM files, calibration

@at(r"AT\*(BAND|LTEBAND|BANDSUPPORT)(\?|=(.*))")
def band(dev, m):
    name = m.group(1).upper()
    field = {"BAND": "band", "LTEBAND": "lte_band", "BANDSUPPORT": "band_support"}[name]
    if m.group(2) == "?":
        return ok("*%s: %s" % (name, dev.s[field]))
    value = m.group(3).strip()
    if name == "BANDSUPPORT" or not re.fullmatch(r"[0-9A-Za-z,]+", value):
        return error()
    dev.s[field] = value
    return ok()


@at(r"AT\*MRD_CDF=(.*)")
def mrd_cdf(dev, m):
    args = args_of(m.group(1))
    op, name = args[0].upper(), ",".join(args[1:])
    files = dev.s["nvm_files"]
    if not name:
        return error()
    if op == "Q":
        return ok("1" if name in files else "0")
    if op == "D":
        if name in files:
            files.remove(name)
        return ok()
    if op == "W":
        if name not in files:
            files.append(name)
        return ok()
    return error()


@at(r"AT\+FDEL=(.*)")
def fdel(dev, m):
    name = m.group(1).strip().strip('"')
    if name in dev.s["nvm_files"]:
        dev.s["nvm_files"].remove(name)
    if name == "MEP.nvm":
        dev.s["mep_records"] = []
    return ok()


@at(r"AT\*CALINFO=R,(\w+)")
def calinfo(dev, m):
    result = dev.s["calinfo"].get(m.group(1))
    return ok("*CALINFO: %s,%s" % (m.group(1), result)) if result else error()


@at(r"AT\*WIFICAL\?")
def wifical(dev, m):
    return ok("+WIFI_CAL: %d" % dev.s["wifi_calibrated"])


@at(r"AT\+GETVOLCALCFG\?")
def volcalcfg(dev, m):
    return ok("+GETVOLCALCFG: " + ",".join(str(v) for v in dev.s["volcal"]))


@at(r"AT\+VOLCAL=([24])")
def volcal(dev, m):
    # volcal=4 calibrates the third (2V) field, volcal=2 the second (2.8V) one
    index, value = (2, 2000) if m.group(1) == "4" else (1, 2800)
    dev.s["volcal"][index] = value
    return ok()


@at(r"AT\+GETBATVOL\?")
def batvol(dev, m):
    return ok("+GETBATVOL: %d" % dev.s["battery_voltage"])


@at(r"AT\+CESQ")
def cesq(dev, m):
    return ok("+CESQ: " + ",".join(str(v) for v in dev.s["cesq"]))


@at(r"AT\*MRD_ADC=(C|R,.*)")
def mrd_adc(dev, m):
    if m.group(1).upper() == "C":
        return ok("*MRD_ADC: %d" % dev.s["adc"])
    return ok("*MRD_ADC:1")


@at(r"AT\+GETPRODRESULT\?")
def prod_result(dev, m):
    return ok("+GETPRODRESULT: " + dev.s["prod_result"])


@at(r"AT\+NETINFO=(.*)")
def netinfo(dev, m):
    args = args_of(m.group(1))
    if len(args) < 3:
        return error()
    iface = dev.s["netinfo"].setdefault(args[1], {})
    if args[0].upper() == "R":
        return ok("+NETINFO: %s,%s,'%s'" % (args[1], args[2], iface[args[2]])) if args[2] in iface else error()
    if args[0].upper() == "W" and len(args) == 4 and re.fullmatch(r"\d{1,3}(\.\d{1,3}){3}", args[3]):
        iface[args[2]] = args[3]
        return ok()
    return error()


# ---------------------------------------------------------------- Wi-Fi

@at(r"AT\+MIFISSID\?")
def mifissid(dev, m):
    return ok("+MIFISSID: " + dev.s["ssid"])


@at(r"AT\+WIFIMIXEDKEY(=R|\?)")
def mixed_key(dev, m):
    return ok("get mixed key %s success" % dev.s["wifi_key"])


@at(r"AT\+WIFIWPA2KEY\?")
def wpa2_key(dev, m):
    return ok("get wpa2 key %s success" % dev.s["wifi_key"])


@at(r'AT\+MIFIGETPSM="wlan_security","[^"]*","mode"')
def getpsm_security(dev, m):
    return ok('+MIFIGETPSM: "%s"' % dev.s["wifi_security"])


@at(r"AT\+(WIFIUPDATE|WIFIRESTART)")
def wifi_restart(dev, m):
    return ok()


@at(r"AT\+WIFIFUN\?")
def wififun(dev, m):
    return ok("+WIFIFUN:%d" % dev.s["wifi_fun"])


# ---------------------------------------------------------------- functional tests (AT+FUNC)

def press_keys(dev):
    """The operator presses every key (done at once when key_autopress is set)."""
    s = dev.s
    s["key_pressed"] = 1
    s["files"]["/tmp/keytest"] = "".join(k + "\n" for k in s["keys"])
    for name in ("/tmp/wpstest", "/tmp/restoretest"):
        s["files"][name] = "1\n"


@at(r"AT\+FUNC=(\d+),(\d+)")
def func(dev, m):
    s = dev.s
    group, arg = m.group(1), m.group(2)
    if group == "11" and arg in ("0", "1"):
        s["leds"]["all"] = int(arg)
        return ok("+FUNC:ALL LED ON" if arg == "1" else "+FUNC:ALL LED OFF")
    if group == "23" and arg in ("0", "1"):
        s["lcd"] = int(arg)
        return ok("+FUNC LCD:Light up LCD" if arg == "1" else "+FUNC LCD:Light down LCD")
    if group == "2" and arg == "1":
        s["key_pressed"] = 0
        if s["key_autopress"]:
            press_keys(dev)
        return ok("+FUNC KEY:Waiting For Press")
    if group == "2" and arg == "0":
        return ok("+FUNC KEY:%d" % s["key_pressed"])
    if group == "14" and arg == "2":
        return ok("+FUNC CHG:" + s["charger"])
    if group == "4" and arg == "0":
        return ok("+FUNC PHY: %d" % s["phy_link"])
    if group == "19":
        return switch_card(dev, FUNC19_CARDS.get(arg, ""))
    return error()


@at(r"AT\+SDCARD\?")
def sdcard(dev, m):
    code = dev.s["sd"]
    return ok("+SDCARD:%d" % code) if code == 0 else ok("+SDCARD:%d" % code, "+SDCARD: is not ready")


# ---------------------------------------------------------------- shell commands through the modem

@at(r'AT%EXE\s*=\s*"(.*)"\s*')
def at_exe(dev, m):
    out, err, code = core.run_shell(dev, m.group(1))
    text = (out + err).replace("\r\n", "\n").replace("\n", "\r\n")
    if text and not text.endswith("\r\n"):
        text += "\r\n"
    final = "OK" if code == 0 else "ERROR"
    return core.Reply(final=final, raw="\r\n" + text + "\r\n" + final + "\r\n")
