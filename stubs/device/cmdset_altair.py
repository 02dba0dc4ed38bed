# Device stand-in (a host these machines lack): the Altair platforms (TypeAltair, TypeAltairMTK; AbstractAltairBase),
# answered from the device state in the layouts their parsers read (shared/notes/serial_mtk.md 1.2, 1.3):
# - the Altair AT commands (at%getcfg/at%setcfg, AT%GETACFG/AT%SETACFG, AT%VER, AT%STATUS, at%meas) on the serial line
#   and through the module's /etc/ue_lte/at.sh '<AT>' ['1'], with the module's scripts (restore-defaults.sh,
#   set_sigled.sh, set_usb_gadget.sh) that at%exe="..." runs;
# - profile "altair" (state.json "profile"): the main system's `ubus call wireless wifi_get_detail` in the Altair layout
#   ("disabled" quoted, a field after "key"), and uci with the module's version and wifi sections and the charging
#   source, `show` unquoted; the key-test files as cmdset_mtk keeps them (TypeAltairMTK).
# The AT commands both families share (AT*PROD, AT+CLCK, AT+CFUN, AT+FUNC, at%exe...) are cmdset_cp's.
import re

import cmdset_cp
import cmdset_linux
import core
from core import at, sh, ubus, ok, error, Fail

# ---------------------------------------------------------------- configuration items

# at%getcfg / at%setcfg items; "band" is read as "Bands:" and two characters before the list (ReadBAND skips 8)
CFG_FIELDS = {"debug_imei": "imei", "band": "band"}
# AT%GETACFG / AT%SETACFG items; Calibration.Status.CalStatus is read-only (the LTE calibration result)
ACFG_FIELDS = {"Identification.Device.DeviceSerialNumber": "sn",
               "Identification.Device.DeviceSerialNumberPCBA": "pcbasn",
               "wifi.wifi.sec_pass": "wifi_key",
               "ecm.Mode.AutoConnectMode": "signalling"}


def item_value(dev, name):
    if name == "Calibration.Status.CalStatus":
        return dev.s["calinfo"].get("LteCal", "FAIL")
    field = ACFG_FIELDS.get(name) or CFG_FIELDS.get(name.lower())
    return dev.s.get(field, "") if field else None


def set_item(dev, name, value):
    """ok() when the device takes the value, else error()."""
    field = ACFG_FIELDS.get(name) or CFG_FIELDS.get(name.lower())
    if field in ("imei", "sn", "pcbasn"):
        value = cmdset_cp.check_value(field, value)
    elif field == "wifi_key":
        value = value if 8 <= len(value) <= 63 else None
    elif field == "signalling":
        value = value if value in ("true", "false") else None
    elif field == "band":
        value = value if re.fullmatch(r"[0-9,]+", value) else None
    if field is None or value is None:
        return error()
    dev.s[field] = value
    return ok()


@at(r'AT%(GETCFG|GETACFG)=\s*"?([\w.]+)"?')
def getcfg(dev, m):
    value = item_value(dev, m.group(2))
    if not value:
        return error()
    return ok("Bands:  " + value if m.group(2).lower() == "band" else value)


@at(r'AT%(SETCFG|SETACFG)=\s*"?([\w.]+)"?\s*,\s*"?([^"]*)"?')
def setcfg(dev, m):
    return set_item(dev, m.group(2), m.group(3).strip())


@at(r"AT%VER")
def altair_ver(dev, m):
    return ok("HLRD Revision:" + dev.s["cp_version"], "NP Build Time:" + dev.s["cp_build_time"])


@at(r'AT%STATUS="?USIM"?')
def usim_status(dev, m):
    return ok("USIM: REAL USIM" if cmdset_cp.card(dev).get("present") else "USIM: NO USIM")


@at(r'AT%MEAS="?8"?')
def meas(dev, m):
    # RSRP from the state's +CESQ (index - 141 dBm); the wideband RSSI of a loaded 20 MHz cell is about 31 dB above it
    rsrp = dev.s["cesq"][5] - 141
    return ok("RSRP = %d" % rsrp, "RSSI = %d" % (rsrp + 31))


# ---------------------------------------------------------------- the module's AT wrapper

# Commands whose value at.sh prints on the line after the echoed command; the others get it right after the echo
NEXT_LINE = re.compile(r'at%getcfg="?debug_imei"?|AT%GETACFG=Identification\.Device\.DeviceSerialNumber(PCBA)?', re.I)


@sh("at.sh")
def p_at_sh(dev, argv, stdin):
    """/etc/ue_lte/at.sh '<AT>' ['1'] on the module: the AT reply, one line each (no CR, no blank lines), the final
    result last; with '1' first "running <AT>" and the echoed command. Exit 1 when the result is not OK."""
    if dev.host != "module":
        raise Fail("sh: %s: not found" % argv[0], 127)
    if len(argv) < 2:
        raise Fail("usage: at.sh '<AT command>' [1]")
    cmd = argv[1]
    reply = core.run_at(dev, cmd)
    lines = [l for l in core.format_reply(reply).replace("\r", "").split("\n") if l.strip()]
    out = "\n".join(lines) + "\n"
    if len(argv) > 2 and argv[2] == "1":
        out = "running %s\n%s%s%s" % (cmd, cmd, "\n" if NEXT_LINE.fullmatch(cmd) else "", out)
    return out, (0 if reply.ok else 1)


@sh("restore-defaults.sh")
def p_restore_defaults(dev, argv, stdin):
    core.factory_reset(dev)


@sh("set_sigled.sh")
def p_set_sigled(dev, argv, stdin):
    if len(argv) != 3 or argv[2] not in ("on", "off"):
        raise Fail("usage: set_sigled.sh <LED> on|off")
    dev.s["leds"][argv[1]] = 1 if argv[2] == "on" else 0


@sh("set_usb_gadget.sh")
def p_set_usb_gadget(dev, argv, stdin):
    if len(argv) != 2 or argv[1] not in ("osd", "ecm", "rndis", "mbim"):
        raise Fail("usage: set_usb_gadget.sh osd|ecm|rndis|mbim")


# ---------------------------------------------------------------- main system, Altair layout

@ubus("wireless", "wifi_get_detail", profiles=("altair",))
def u_wifi_detail(dev, args):
    s = dev.s

    def iface(ssid, key):
        # AbstractAltairBase reads "disabled" as a quoted number and "key" up to the next comma
        return {"n_ssid": 1, "ssid0": {"ssid": ssid, "disabled": "0", "key": key, "encryption": "psk2"}}
    return {"wireless": {"wireless_num": 2, "wifi0": {"wifi_if_24G": iface(s["ssid"], s["wifi_key"])},
                         "wifi1": {"wifi_if_5G": iface(s["ssid_5g"], s["wifi_key_5g"])}}}


UCI_FIELDS = {"version.Config.Ver": "cp_version", "version.Config.BuildTime": "cp_build_time", "wifi.wifi.ssid": "ssid",
              "pm_cust.status.chargingSource": "charging_source"}


@sh("uci", profiles=("altair",))
def p_uci(dev, argv, stdin):
    """The module's uci: version.Config.*, wifi.wifi.ssid and (-c /tmp/) pm_cust.status.chargingSource come from the
    state; `show` prints values unquoted."""
    args = argv[1:]
    while args and args[0].startswith("-"):
        args = args[2:] if args[0] in ("-c", "-d", "-p") else args[1:]
    cmd, rest = (args[0], args[1:]) if args else ("", [])
    if cmd == "get" and rest and rest[0] in UCI_FIELDS:
        return dev.s[UCI_FIELDS[rest[0]]] + "\n"
    if cmd == "set" and rest and rest[0].partition("=")[0] in UCI_FIELDS:
        key, _, value = " ".join(rest).partition("=")
        dev.s[UCI_FIELDS[key]] = value.strip("'\"")
        return ""
    if cmd != "show":
        return cmdset_linux.p_uci(dev, argv, stdin)
    prefix = rest[0] if rest else ""
    mine = "".join("%s=%s\n" % (k, dev.s[v]) for k, v in sorted(UCI_FIELDS.items())
                   if not prefix or k == prefix or k.startswith(prefix + "."))
    try:
        other = cmdset_linux.p_uci(dev, argv, stdin)
    except Fail:
        if not mine:
            raise
        other = ""
    return mine + re.sub(r"^([^=\n]+)='(.*)'$", r"\1=\2", other, flags=re.M)
