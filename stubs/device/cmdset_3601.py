# Device stand-in (a host these machines lack): the AT commands of Type3601POC (serial only), answered from the device
# state in the layouts its parsers read (shared/notes/serial_mtk.md 1.4). Profile "3601poc" (state.json "profile") for the
# commands cmdset_cp answers in another layout: the MRD records with their code and date stamp (=R gives
# "*MRD_IMEI:0000,05MAR2024,<imei>"; writes "W,<code>,<date>,<value>", also spelt "AT* MRD_IMEI = W,..."), the CID item,
# *MRD_CDF=q ("not exist"), *virtualiccid writes. The 3601 parsers split replies on commas, so the device runs with
# echo off: set serial_echo false with profile 3601poc.
import re

import cmdset_cp
from core import at, ok, error, args_of

P3601 = ("3601poc",)
CME_PARAMETER = "+CME ERROR: 50"    # incorrect parameters
MRD_FIELDS = {"IMEI": "imei", "SN": "sn", "CID": "pcbasn"}
DATE = re.compile(r"\d{2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)\d{4}")


def mrd(dev, name, args):
    """R / D / W,<code>,<date>,<value> on one record (IMEI, SN, or the item CID)."""
    field = MRD_FIELDS[name]
    stamps = dev.s["mrd_stamps"]
    op = args[0].upper()
    if op == "R":
        value = dev.s.get(field, "")
        if not value:
            return error()
        shown = '"%s"' % value if name == "CID" else value
        return ok("*MRD_%s:%s%s,%s" % ("ITEM" if name == "CID" else name, "CID," if name == "CID" else "",
                                       stamps.get(field, ""), shown))
    if op == "D":
        dev.s[field] = ""
        return ok()
    if op == "W" and len(args) == 4 and re.fullmatch(r"\d{4}", args[1]) and DATE.fullmatch(args[2]):
        value = cmdset_cp.check_value(field, args[3])
        if value is None:
            return error(CME_PARAMETER)
        dev.s[field] = value
        stamps[field] = "%s,%s" % (args[1], args[2])
        return ok()
    return error(CME_PARAMETER)


@at(r"AT\*\s*MRD_(IMEI|SN)\s*=\s*(.*)", profiles=P3601)
def mrd_record(dev, m):
    return mrd(dev, m.group(1).upper(), args_of(m.group(2)))


@at(r"AT\*MRD_ITEM=(.*)", profiles=P3601)
def mrd_item(dev, m):
    args = args_of(m.group(1))
    if len(args) < 2 or args[1].upper() != "CID":
        return error(CME_PARAMETER)
    return mrd(dev, "CID", [args[0]] + args[2:])


@at(r"AT\*\s*NVMFLUSH\s*=\s*1")
def nvm_flush(dev, m):
    return ok()


@at(r"AT\*CGMR")
def cgmr(dev, m):
    return ok('*CGMR: "%s::%s"' % (dev.s["cp_version"], dev.s["cp_build_time"]))


@at(r"AT\+BTTEST=BT,(OPEN|CLOSE)")
def bttest(dev, m):
    opening = m.group(1).upper() == "OPEN"
    if opening and not dev.s["bt_ok"]:
        return error("ERROR", "+BTTEST: BT OPEN failed")
    dev.s["bt"] = 1 if opening else 0
    return ok("+BTTEST: BT %s" % m.group(1).upper())


@at(r"AT\*MRD_CDF=q,(.*)", profiles=P3601)
def mrd_cdf_query(dev, m):
    name = m.group(1).strip()
    return ok("*MRD_CDF: %s %s" % (name, "exist" if name in dev.s["nvm_files"] else "not exist"))


@at(r"AT\*VIRTUALICCID=(.*)", profiles=P3601)
def virtual_iccid(dev, m):
    args = args_of(m.group(1))
    if args[0].upper() == "D":
        dev.s["vcard_id"] = ""
        return ok()
    if args[0].upper() == "W" and len(args) == 2 and args[1]:
        dev.s["vcard_id"] = args[1]
        return ok("*VIRTUALICCID: " + args[1])
    return error()
