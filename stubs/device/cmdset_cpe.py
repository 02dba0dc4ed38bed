# Device stand-in (a host these machines lack): the CPE's ubus objects that its web API (web.py, POST /xml_action.cgi:
# obj_path = ubus object, obj_method = method) and its SSH reach for TypeCPE (CPEHttpHelper): identity, MACs, Wi-Fi,
# bands, SIM cards, locks, keys, LEDs, RF files, reboot and the web UI account (router_create_account). Replies carry
# the tags CPEHttpHelper's readers take, and "OK" on a set. Methods the generic Linux side already answers
# (version get_version/get_sn_imei_info/set_sn_imei_info/set_atcmd_info/..., router set_dropbear_info/
# router_call_rst_factory, wireless wifi_get_detail/..., slic) are in cmdset_linux.py.
import math
import re

import cmdset_cp
import core
from core import ubus, Fail, norm_mac, colon_mac

CARD_NUMBERS = {"SIM": "0", "ESIM1": "1", "ESIM2": "2", "ESIM3": "3"}
# set_double_sim_status: (use_card, sim_type) -> card
DOUBLE_SIM = {("1", "0"): "SIM", ("2", "0"): "SIM2", ("1", "1"): "ESIM1", ("2", "1"): "ESIM2", ("3", "1"): "ESIM3"}
MAC_TAGS = {"wifi_mac": "wifi_mac", "wifi_5g_mac": "wifi_mac_5g", "lan_mac": "lan_mac"}
SCREEN_TAGS = ("nal", "device_model", "customer_code", "short_code")
KEY_TAGS = ("wps", "restore", "up", "down", "enter")
RF_FILES = ("GsmCalData", "TdCalData", "LteCalData", "NRCalData", "aplp_rf_calibration", "aplp_rf_analysis",
            "aplp_rf_pd_calibration")


def done(section, ok=True, key="setting_response"):
    return {section: {key: "OK" if ok else "ERROR"}}


def web_password(imei):
    """The web UI password the device gives itself from its IMEI (Global.GetWIFIKEY: PasswordByIMEI Bit8, 2/54/0.2332)."""
    a, b = int(imei[-3:]), int(imei[-8:-3])
    value = abs(math.sin(a + math.sin(b) + 2 * math.sin(math.sqrt(54) * a + b + 0.2332)))
    return str(int(value * 100000000) % 100000000).zfill(8)


def pressed(dev):
    return dev.s["files"].get("/tmp/keytest", "").split()


# ---------------------------------------------------------------- identity, MACs, screen-casting fields

@ubus("version", "get_macaddr_info")
def u_get_macs(dev, args):
    return {"macaddr_info": {tag: colon_mac(dev.s[field]) for tag, field in MAC_TAGS.items()}}


@ubus("version", "set_macaddr_info")
def u_set_macs(dev, args):
    macs = {MAC_TAGS[k]: norm_mac(str(v)) for k, v in args.items() if k in MAC_TAGS}
    if not macs or None in macs.values():
        return done("response", False)
    dev.s.update(macs)
    return done("response")


@ubus("version", "get_screen_casting_info")
def u_get_screen(dev, args):
    return {"screen_casting_info": {tag: dev.s[tag] for tag in SCREEN_TAGS}}


@ubus("version", "set_screen_casting_info")
def u_set_screen(dev, args):
    values = {k: cmdset_cp.check_value(k, str(v)) for k, v in args.items() if k in SCREEN_TAGS}
    if not values or None in values.values():
        return done("response", False)
    dev.s.update(values)
    return done("response")


@ubus("router", "router_create_account")
def u_create_account(dev, args):
    dev.s["web_password"] = web_password(dev.s["imei"])
    return done("router")


# ---------------------------------------------------------------- band, RF, modes

@ubus("version", "get_band")
def u_band(dev, args):
    return {"band_info": {"strband": dev.s["band"]}}


@ubus("version", "get_lteband")
def u_lteband(dev, args):
    return {"band_info": {"lteband": dev.s["lte_band"]}}


@ubus("version", "get_rf_files_status")
def u_rf_files(dev, args):
    return {"rf_files_status": {name: int(name + ".nvm" in dev.s["nvm_files"]) for name in RF_FILES}}


@ubus("version", "get_cesq")
def u_cesq(dev, args):
    rxlev, ber, rscp, ecno, rsrq, rsrp = dev.s["cesq"]
    return {"cesq": {"rssi": rxlev, "rscp": rscp, "rsrp": rsrp}}


@ubus("version", "get_wifi_ate_info")
def u_wifi_ate(dev, args):
    return {"wifi_ate_info": {"wifi_ate": dev.s["ate"]}}


@ubus("version", "update_wifi_ssid_password", "restart_wifi_ssid_password")
def u_wifi_fastway(dev, args):
    if not dev.s["wireless_config"]:
        core.regenerate_wireless(dev)
    return {"wifi": {"wifi_status": "OK"}}


@ubus("wireless", "wifi_set_calibration_open")
def u_wifi_cal_open(dev, args):
    return done("wireless")


@ubus("wireless", "wifi_get_calibration_status")
def u_wifi_cal(dev, args):
    return {"wireless": {"calibration_status_response": dev.s["wifi_calibrated"]}}


@ubus("router", "router_get_wifi_status")
def u_wifi_status(dev, args):
    up = dev.s["ifaces_up"]
    return {"router": {"STATUS_24G": int("ra0" in up), "STATUS_5G": int("rai0" in up)}}


@ubus("router", "get_dropbear_info")
def u_get_dropbear(dev, args):
    return {"router_setting": {"dropbear_mode": dev.s["dropbear_mode"]}}


@ubus("router", "router_call_reboot")
def u_reboot(dev, args):
    core.reboot(dev)
    return done("router")


# ---------------------------------------------------------------- SIM cards and the network lock

@ubus("sim", "get_sim_status")
def u_sim_status(dev, args):
    return {"sim": {"sim_status": int(bool(cmdset_cp.card(dev).get("present"))), "pn_status": dev.s["lock_pn"]}}


@ubus("version", "get_iccid")
def u_iccid(dev, args):
    c = cmdset_cp.card(dev)
    return {"iccid_info": {"iccid": c["iccid"] if c.get("present") else ""}}


@ubus("sim", "get_double_sim_status")
@ubus("doublecard", "get_doublecard_conf")
def u_current_card(dev, args):
    return {"sim": {"current_card": CARD_NUMBERS.get(dev.s["current_card"], "")}}


@ubus("sim", "set_double_sim_status")
def u_set_double_sim(dev, args):
    name = DOUBLE_SIM.get((str(args.get("use_card")), str(args.get("sim_type"))), "")
    return done("sim", cmdset_cp.switch_card(dev, name).ok)


@ubus("doublecard", "set_doublecard_conf")
def u_set_doublecard(dev, args):
    name = cmdset_cp.DOUBLECARD_CARDS.get(str(args.get("current_card")), "")
    return done("doublecard", cmdset_cp.switch_card(dev, name).ok)


@ubus("multi_card", "get_multi_card_conf")
def u_multi_card(dev, args):
    cards = dev.s["cards"]
    iccids = {name.lower() + "_iccid": c["iccid"] if c.get("present") else "" for name, c in cards.items()}
    return {"multi_card": {k: v for k, v in iccids.items() if not args or k in args}}


@ubus("multi_card", "get_virtualiccid")
def u_get_vcard(dev, args):
    return {"multi_card": {"virtualiccid": dev.s["vcard_id"]}}


@ubus("multi_card", "set_virtualiccid")
def u_set_vcard(dev, args):
    value = cmdset_cp.check_value("vcard_id", str(args.get("virtualiccid", "")))
    if value:
        dev.s["vcard_id"] = value
    return done("multi_card", bool(value))


@ubus("multi_card", "get_chipuid")
def u_chipuid(dev, args):
    return {"multi_card": {"chipuid": dev.s["chip_id"]}}


@ubus("sim", "set_sim_mep")
def u_sim_mep(dev, args):
    """mep_action 1 locks the network (PN) with mep_pswd, 6 unlocks it (the password must match the lock's)."""
    req = args.get("pin_puk") or {}
    action, password = str(req.get("mep_action", "")), str(req.get("mep_pswd", ""))
    s = dev.s
    if action == "1":
        s["lock_pn"], s["lock_password"] = 1, password or s["lock_password"]
        return {"ril_response": "OK"}
    if action == "6":
        if s["lock_password"] and password != s["lock_password"]:
            return {"ril_response": "ERROR"}
        s["lock_pn"] = 0
        return {"ril_response": "OK"}
    raise Fail("Command failed: Invalid argument", 2)


# ---------------------------------------------------------------- keys, LEDs, screen, SD, USB, battery

@ubus("version", "key_test_start")
def u_key_start(dev, args):
    dev.s["files"]["/tmp/keytest"] = ""
    dev.s["key_pressed"] = 0
    if dev.s["key_autopress"]:
        cmdset_cp.press_keys(dev)
    return done("version")


@ubus("version", "get_key_info")
def u_keys(dev, args):
    keys = pressed(dev)
    return {"key_info": {name: int(name in keys) for name in KEY_TAGS}}


@ubus("version", "set_led_info")
def u_leds(dev, args):
    if any(str(v) not in ("0", "1") for v in args.values()):
        return done("version", False)
    dev.s["leds"].update({name: int(v) for name, v in args.items()})
    return done("version")


@ubus("version", "set_lcd_info")
def u_lcd(dev, args):
    if str(args.get("lcd_bl")) not in ("0", "1"):
        return done("version", False)
    dev.s["lcd"] = int(args["lcd_bl"])
    return done("version")


@ubus("version", "get_sdcard")
def u_sdcard(dev, args):
    return {"sdcard_info": {"sdcard": "ready" if dev.s["sd"] == 0 else "not ready"}}


@ubus("version", "get_device_sda")
def u_sda(dev, args):
    return {"device_sda": {"sda_state": dev.s["usb_stick"]}}


@ubus("aoc", "get_chg_info")
def u_chg(dev, args):
    s = dev.s
    return {"chg_info": {"present": int(s["battery_status"] != 2), "capacity": s["battery_capacity"]}}
