# Device stand-in (a host these machines lack): the device's Linux side, for the shell commands the program runs over
# SSH (main system 127.0.0.2, module 127.0.0.3) and through the modem's at%exe="...": files, uci, fw_printenv/fw_setenv,
# iwpriv (Realtek efuse, MediaTek e2p words), ifconfig, lsmod/insmod, killall, reboot, serial_atcmd, sysupgrade/mtd,
# md5sum, the user accounts (/etc/passwd, mkdir, adduser, sed -i "<n>d"), UDPserver, and the ubus objects the CP code
# and Serial/Base/Ubus.cs call. Everything reads and writes the device state.
import hashlib
import re

import cmdset_cp
import core
from core import sh, ubus, vfile, Fail, norm_mac, colon_mac


# ---------------------------------------------------------------- special files

@vfile(r"/etc/mversion")
def f_mversion(dev, path, data=None):
    if data is not None:
        raise Fail("sh: can't create %s: Read-only file system" % path)
    return dev.s["ap_version"] + "\n"


@vfile(r"/proc/has_keys")
def f_has_keys(dev, path, data=None):
    if data is not None:
        raise Fail("sh: can't create %s: Permission denied" % path)
    return ",".join(dev.s["keys"]) + "\n"


@vfile(r"/proc/mtd")
def f_mtd(dev, path, data=None):
    return ('dev:    size   erasesize  name\nmtd0: 00100000 00010000 "uboot"\nmtd13: 00020000 00010000 "env"\n'
            'mtd14: 00020000 00010000 "asr_flag"\n')


@vfile(r"/dev/mtdblock14")
def f_asr_flag(dev, path, data=None):
    if dev.s["asr_flag_ok"]:
        return "ATOF\0\0\0\x01OBMD\0\0\0\x01" + "DLFG\0\0\0\x01DLOK\0\0\0\x01" + "\xff" * 32
    return "\xff" * 64


@vfile(r"/sys/class/leds/([^/]+)/brightness")
def f_led(dev, path, data=None):
    name = path.split("/")[4]
    if data is None:
        return "%d\n" % dev.s["leds"].get(name, 0)
    dev.s["leds"][name] = 1 if data.strip() not in ("", "0") else 0


@vfile(r"/sys/class/net/([^/]+)/address")
def f_net_address(dev, path, data=None):
    mac = iface_mac(dev, path.split("/")[4])
    return colon_mac(mac).lower() + "\n" if mac else None


def render_wireless(ssids):
    text = ""
    for i, (device, ssid, key) in enumerate(ssids):
        text += ("config wifi-iface 'ap%d'\n\toption device '%s'\n\toption mode 'ap'\n\toption ssid '%s'\n"
                 "\toption encryption 'psk2'\n\toption key '%s'\n\n" % (i, device, ssid, key))
    return text


@vfile(r"/etc/config/wireless")
def f_wireless(dev, path, data=None):
    s = dev.s
    if data is None:
        if not s["wireless_config"]:
            return None
        return render_wireless([("ra0", s["ssid"], s["wifi_key"]), ("rai0", s["ssid_5g"], s["wifi_key_5g"])])
    values = []
    for section in data.split("config wifi-iface")[1:]:
        opts = {}
        for line in section.splitlines():
            parts = line.split(None, 2)
            if len(parts) == 3 and parts[0] == "option":
                opts[parts[1]] = parts[2].strip().strip("'\"")
        values.append(opts)
    for opts, (ssid_key, key_key) in zip(values, (("ssid", "wifi_key"), ("ssid_5g", "wifi_key_5g"))):
        s[ssid_key] = opts.get("ssid", s[ssid_key])
        s[key_key] = opts.get("key", s[key_key])
    s["wireless_config"] = True


@vfile(r"/rom/etc/config/wireless")
def f_rom_wireless(dev, path, data=None):
    if data is not None:
        raise Fail("sh: can't create %s: Read-only file system" % path)
    s = dev.s
    key = s["imei"][7:15] if len(s["imei"]) >= 15 else "12345678"
    return render_wireless([("ra0", s["factory_ssid"], key), ("rai0", s["factory_ssid_5g"], key)])


def key_test_files(dev, path):
    """Key-test files: when a test starts (the file is reset) and key_autopress is set, the keys are pressed at once."""
    s = dev.s
    if not s["key_autopress"]:
        return
    if path == "/tmp/keytest" and s["files"].get(path, "") == "":
        s["files"][path] = "".join(k + "\n" for k in s["keys"])
        s["key_pressed"] = 1
    elif path in ("/tmp/wpstest", "/tmp/restoretest") and s["files"].get(path, "").strip() == "0":
        s["files"][path] = "1\n"
        s["key_pressed"] = 1


core.AFTER_WRITE.append(key_test_files)


# ---------------------------------------------------------------- plain programs

@sh("echo")
def p_echo(dev, argv, stdin):
    args = argv[1:]
    newline = "\n"
    if args and args[0] == "-n":
        args, newline = args[1:], ""
    return " ".join(args) + newline


@sh("cat")
def p_cat(dev, argv, stdin):
    paths = [a for a in argv[1:] if not a.startswith("-")]
    return "".join(core.read_file(dev, p) for p in paths) if paths else stdin


@sh("touch")
def p_touch(dev, argv, stdin):
    for path in argv[1:]:
        if path.startswith("-"):
            continue
        try:
            core.read_file(dev, path)
        except Fail:
            core.write_file(dev, path, "")


@sh("rm")
def p_rm(dev, argv, stdin):
    force = any(a.startswith("-") and "f" in a for a in argv[1:])
    for path in (a for a in argv[1:] if not a.startswith("-")):
        if path == "/etc/config/wireless" and dev.s["wireless_config"]:
            dev.s["wireless_config"] = False
        elif path in dev.s["files"]:
            del dev.s["files"][path]
        elif not force:
            raise Fail("rm: can't remove '%s': No such file or directory" % path)


@sh("cp")
def p_cp(dev, argv, stdin):
    paths = [a for a in argv[1:] if not a.startswith("-")]
    if len(paths) != 2:
        raise Fail("BusyBox cp: usage: cp [-f] SOURCE DEST")
    core.write_file(dev, paths[1], core.read_file(dev, paths[0]))


@sh("grep")
def p_grep(dev, argv, stdin):
    opts = [a for a in argv[1:] if a.startswith("-")]
    rest = [a for a in argv[1:] if not a.startswith("-")]
    if not rest:
        raise Fail("BusyBox grep: usage: grep [-iv] PATTERN [FILE]", 2)
    text = core.read_file(dev, rest[1]) if len(rest) > 1 else stdin
    flags = re.I if "-i" in opts else 0
    try:
        rx = re.compile(rest[0], flags)
    except re.error:
        rx = re.compile(re.escape(rest[0]), flags)
    lines = [l for l in text.splitlines() if bool(rx.search(l)) != ("-v" in opts)]
    if not lines:
        return "", 1
    return "" if "-q" in opts else "\n".join(lines) + "\n"


@sh("cut")
def p_cut(dev, argv, stdin):
    delim, field = "\t", 1
    args = argv[1:]
    i = 0
    while i < len(args):
        a = args[i]
        if a.startswith("-d"):
            delim = a[2:] or args[i + 1]
            i += 0 if a[2:] else 1
        elif a.startswith("-f"):
            field = int(a[2:] or args[i + 1])
            i += 0 if a[2:] else 1
        i += 1
    out = []
    for line in stdin.splitlines():
        parts = line.split(delim)
        out.append(parts[field - 1] if field <= len(parts) else "")
    return "\n".join(out) + "\n" if out else ""


@sh("hexdump")
def p_hexdump(dev, argv, stdin):
    data = stdin.encode("latin-1", "replace")
    out = ""
    for off in range(0, len(data), 16):
        chunk = data[off:off + 16]
        hexes = " ".join("%02x" % b for b in chunk[:8]) + "  " + " ".join("%02x" % b for b in chunk[8:])
        text = "".join(chr(b) if 32 <= b < 127 else "." for b in chunk)
        out += "%08x  %-49s |%s|\n" % (off, hexes, text)
    return out + "%08x\n" % len(data)


@sh("md5sum")
def p_md5sum(dev, argv, stdin):
    out = ""
    for path in argv[1:]:
        try:
            text = core.read_file(dev, path)
        except Fail:
            raise Fail("md5sum: can't open '%s': No such file or directory" % path)
        out += "%s  %s\n" % (hashlib.md5(text.encode("utf-8")).hexdigest(), path)
    return out


@sh("sleep", "sync", "true", "wifi_ssid_change.sh")
def p_nothing(dev, argv, stdin):
    return ""


@sh("hostname")
def p_hostname(dev, argv, stdin):
    return ("module" if dev.host == "module" else "OpenWrt") + "\n"


@sh("sh")
def p_sh(dev, argv, stdin):
    if len(argv) < 2:
        raise Fail("sh: interactive shell not available", 2)
    if argv[1] == "-c" and len(argv) > 2:
        out, err, code = core.run_shell(dev, argv[2])
        if code:
            raise Fail(err.strip() or "exit %d" % code, code)
        return out
    return core.call_program(dev, argv[1:], stdin)


@sh("03_wireless-fixup")
def p_wireless_fixup(dev, argv, stdin):
    if not dev.s["wireless_config"]:
        core.regenerate_wireless(dev)


@sh("mwlan")
def p_mwlan(dev, argv, stdin):
    if len(argv) < 2 or argv[1] not in ("start", "stop", "restart"):
        raise Fail("Syntax: /etc/init.d/mwlan [start|stop|restart]")
    if argv[1] == "stop":
        dev.s["processes"] = [p for p in dev.s["processes"] if p != "mwlan"]
    elif "mwlan" not in dev.s["processes"]:
        dev.s["processes"].append("mwlan")


@sh("killall")
def p_killall(dev, argv, stdin):
    names = [a for a in argv[1:] if not a.startswith("-")]
    procs = dev.s["processes"]
    for name in names:
        if name not in procs:
            raise Fail("killall: %s: no process killed" % name)
        procs.remove(name)


@sh("reboot")
def p_reboot(dev, argv, stdin):
    core.reboot(dev)


@sh("lsmod")
def p_lsmod(dev, argv, stdin):
    return "Module                  Size  Used by\n" + "".join("%-24s%6d  0\n" % (m, 900000) for m in dev.s["modules"])


@sh("insmod", "rmmod")
def p_insmod(dev, argv, stdin):
    if len(argv) < 2:
        raise Fail("%s: usage" % argv[0])
    name = argv[1].rsplit("/", 1)[-1].replace(".ko", "")
    mods = dev.s["modules"]
    if argv[0].endswith("insmod"):
        if name in mods:
            raise Fail("insmod: can't insert '%s': File exists" % argv[1])
        mods.append(name)
    else:
        if name not in mods:
            raise Fail("rmmod: can't unload module '%s': No such file or directory" % name)
        mods.remove(name)


# ---------------------------------------------------------------- user accounts

def dir_exists(dev, path):
    return path == "/" or path in dev.s["dirs"] or any(f.startswith(path + "/") for f in dev.s["files"])


@sh("mkdir")
def p_mkdir(dev, argv, stdin):
    for path in (a.rstrip("/") for a in argv[1:] if not a.startswith("-")):
        if dir_exists(dev, path):
            raise Fail("mkdir: can't create directory '%s': File exists" % path)
        if not dir_exists(dev, path.rsplit("/", 1)[0] or "/"):
            raise Fail("mkdir: can't create directory '%s': No such file or directory" % path)
        dev.s["dirs"].append(path)


@sh("adduser")
def p_adduser(dev, argv, stdin):
    """adduser USER: a /etc/passwd line with the next free uid from 1000 and home /home/USER; the password is read
    twice from the input (the two must match)."""
    names = [a for a in argv[1:] if not a.startswith("-")]
    if len(names) != 1:
        raise Fail("BusyBox adduser: usage: adduser [OPTIONS] USER [GROUP]")
    user = names[0]
    lines = core.read_file(dev, "/etc/passwd").splitlines()
    if any(l.split(":")[0] == user for l in lines):
        raise Fail("adduser: user '%s' in use" % user)
    answers = stdin.splitlines()
    if len(answers) < 2 or not answers[0] or answers[0] != answers[1]:
        raise Fail("passwd: password for %s is unchanged" % user)
    uids = [int(l.split(":")[2]) for l in lines if l.count(":") == 6]
    uid = max([u for u in uids if 1000 <= u < 65534] + [999]) + 1
    lines.append("%s:x:%d:%d:Linux User,,,:/home/%s:/bin/ash" % (user, uid, uid, user))
    core.write_file(dev, "/etc/passwd", "\n".join(lines) + "\n")
    dev.s["dirs"] += [d for d in ("/home", "/home/" + user) if not dir_exists(dev, d)]
    return "Changing password for %s\nNew password:\nRetype password:\npasswd: password for %s changed by root\n" % (user, user)


@sh("sed")
def p_sed(dev, argv, stdin):
    """sed [-i] '<n>d' [FILE]: deletes line n (the only script the program sends)."""
    args = [a for a in argv[1:] if a != "-i"]
    m = re.fullmatch(r"(\d+)d", args[0]) if args else None
    if not m:
        raise Fail("sed: unsupported command %s" % (args[0] if args else ""))
    text = core.read_file(dev, args[1]) if len(args) > 1 else stdin
    lines = text.splitlines(True)
    del lines[int(m.group(1)) - 1:int(m.group(1))]
    if "-i" in argv[1:] and len(args) > 1:
        core.write_file(dev, args[1], "".join(lines))
        return ""
    return "".join(lines)


# ---------------------------------------------------------------- network interfaces and Wi-Fi drivers

IFACE_MACS = {"ra0": "wifi_mac", "wlan0": "wifi_mac", "rai0": "wifi_mac_5g", "eth0.1": "lan_mac", "br-lan": "mac"}
IFACE_DRIVERS = {"wlan0": "rtl8192cd", "ra0": "mt7603e", "rai0": "mt7603e"}


def iface_mac(dev, iface):
    field = IFACE_MACS.get(iface)
    return dev.s.get(field, "") if field else None


def ifconfig_block(dev, iface):
    return ("%-10sLink encap:Ethernet  HWaddr %s\n          UP BROADCAST RUNNING MULTICAST  MTU:1500  Metric:1\n\n"
            % (iface, colon_mac(iface_mac(dev, iface))))


@sh("ifconfig")
def p_ifconfig(dev, argv, stdin):
    up = dev.s["ifaces_up"]
    if len(argv) == 1:
        return "".join(ifconfig_block(dev, i) for i in up)
    iface = argv[1]
    if iface not in IFACE_MACS:
        raise Fail("ifconfig: %s: error fetching interface information: Device not found" % iface)
    driver = IFACE_DRIVERS.get(iface)
    if driver and driver not in dev.s["modules"]:
        raise Fail("ifconfig: SIOCGIFFLAGS: No such device")
    if len(argv) == 2:
        if iface not in up:
            raise Fail("ifconfig: %s: error fetching interface information: Device not found" % iface)
        return ifconfig_block(dev, iface)
    if argv[2] == "up" and iface not in up:
        up.append(iface)
    elif argv[2] == "down" and iface in up:
        up.remove(iface)


@sh("UDPserver")
def p_udpserver(dev, argv, stdin):
    """UDPserver -i IFACE: the Realtek Wi-Fi test server (for the MP tool) on the interface."""
    iface = argv[argv.index("-i") + 1] if "-i" in argv[:-1] else ""
    if iface not in dev.s["ifaces_up"]:
        raise Fail("UDPserver: %s: No such device" % iface)
    if "UDPserver" not in dev.s["processes"]:
        dev.s["processes"].append("UDPserver")
    return "UDPserver: Realtek MP test server started on %s\n" % iface


E2P_MAC_WORDS = {"ra0": ("wifi_mac", {0x04: 0, 0x06: 1, 0x08: 2}, "lan_mac", {0x28: 0, 0x2A: 1, 0x2C: 2}),
                 "rai0": ("wifi_mac_5g", {0x04: 0, 0x06: 1, 0x08: 2}, None, {})}


def e2p_word(dev, iface, offset, value=None):
    """A 16-bit EEPROM word; the MAC words hold two MAC bytes swapped (bytes 12 34 read as 0x3412)."""
    mac_field, mac_words, lan_field, lan_words = E2P_MAC_WORDS[iface]
    for field, words in ((mac_field, mac_words), (lan_field, lan_words)):
        if offset in words:
            mac = dev.s.get(field) or "000000000000"
            i = words[offset] * 4
            if value is None:
                return (mac[i + 2:i + 4] + mac[i:i + 2]).upper()
            dev.s[field] = mac[:i] + value[2:4] + value[0:2] + mac[i + 4:]
            return value
    store = dev.s["e2p"].setdefault(iface, {})
    key = "%04X" % offset
    if value is None:
        return store.get(key, "0000")
    store[key] = value
    return value


@sh("iwpriv")
def p_iwpriv(dev, argv, stdin):
    if len(argv) < 3:
        raise Fail("iwpriv: usage: iwpriv interface [private-command [private-arguments]]")
    iface, cmd, args = argv[1], argv[2], "".join(argv[3:]).replace(" ", "")
    s = dev.s
    if iface in E2P_MAC_WORDS and cmd == "e2p":
        offset_text, sep, value = args.partition("=")
        try:
            offset = int(offset_text, 16)
        except ValueError:
            raise Fail("Interface doesn't accept private ioctl...\ne2p (8BE1): Invalid argument")
        if sep:
            value = value.strip("'\"").upper()
            if len(value) != 4 or any(c not in "0123456789ABCDEF" for c in value):
                raise Fail("e2p (8BE1): Invalid argument")
        word = e2p_word(dev, iface, offset, value if sep else None)
        return "%-10se2p:\n[0x%04X]:0x%s  \n" % (iface, offset, word)
    if iface == "wlan0":
        if cmd == "efuse_get":
            if args == "HW_WLAN0_WLAN_ADDR":
                return "wlan0     efuse_get:HW_WLAN0_WLAN_ADDR=%s\n" % s["wifi_mac"]
            return "wlan0     efuse_get:%s=%s\n" % (args, s["efuse"].get(args, "0"))
        if cmd == "efuse_set":
            name, sep, value = args.partition("=")
            if not sep:
                raise Fail("efuse_set: Invalid argument")
            if name == "HW_WLAN0_WLAN_ADDR":
                if not norm_mac(value):
                    raise Fail("efuse_set: Invalid argument")
                s["wifi_mac"] = norm_mac(value)
            else:
                s["efuse"][name] = value
            return "wlan0     efuse_set:%s=%s\n" % (name, value)
        if cmd == "efuse_sync":
            return "wlan0     efuse_sync:\n"
        if cmd == "set_mib":
            name, sep, value = args.partition("=")
            s["mib"][name] = value
            return "wlan0     set_mib:\n"
        if cmd == "get_mib":
            value = s["ssid"] if args == "ssid" else s["mib"].get(args, "0")
            return "wlan0     get_mib:%s\n" % value
    raise Fail("%s: Interface doesn't accept private ioctl..." % iface)


# ---------------------------------------------------------------- u-boot environment

FW_BOUND = {"wifimac": "wifi_mac", "lanaddr": "lan_mac", "boot_number": "cal_bank", "wifi_ate": "wifi_ate"}


def fw_get(dev, name):
    field = FW_BOUND.get(name)
    if field in ("wifi_mac", "lan_mac"):
        return colon_mac(dev.s[field]) or None
    if field:
        return str(dev.s[field])
    return dev.s["fw_env"].get(name)


@sh("fw_printenv")
def p_fw_printenv(dev, argv, stdin):
    names = [a for a in argv[1:] if a != "-n"]
    bare = "-n" in argv[1:]
    if not names:
        names = sorted(set(dev.s["fw_env"]) | set(FW_BOUND))
    out = ""
    for name in names:
        value = fw_get(dev, name)
        if value is None:
            raise Fail('## Error: "%s" not defined' % name)
        out += value + "\n" if bare else "%s=%s\n" % (name, value)
    return out


@sh("fw_setenv")
def p_fw_setenv(dev, argv, stdin):
    if len(argv) < 2:
        raise Fail("Usage: fw_setenv name [value ...]")
    name, value = argv[1], " ".join(argv[2:])
    field = FW_BOUND.get(name)
    if field in ("wifi_mac", "lan_mac"):
        if not norm_mac(value):
            raise Fail("fw_setenv: %s: not a MAC address: %s" % (name, value))
        dev.s[field] = norm_mac(value)
    elif field == "cal_bank":
        dev.s[field] = int(value) if value.isdigit() else value
    elif field:
        dev.s[field] = value
    elif value:
        dev.s["fw_env"][name] = value
    else:
        dev.s["fw_env"].pop(name, None)


# ---------------------------------------------------------------- uci

UCI_BOUND = {"wireless.@wifi-iface[0].ssid": "ssid", "wireless.@wifi-iface[0].key": "wifi_key",
             "wireless.@wifi-iface[1].ssid": "ssid_5g", "wireless.@wifi-iface[1].key": "wifi_key_5g"}


@sh("uci")
def p_uci(dev, argv, stdin):
    args = argv[1:]
    while args and args[0].startswith("-"):
        args = args[2:] if args[0] in ("-c", "-d", "-p") else args[1:]
    if not args:
        raise Fail("Usage: uci [<options>] <command> [<arguments>]")
    cmd, rest = args[0], args[1:]
    store = dev.s["uci"]
    if cmd == "get" and rest:
        key = rest[0]
        if key in UCI_BOUND:
            if not dev.s["wireless_config"]:
                raise Fail("uci: Entry not found")
            return dev.s[UCI_BOUND[key]] + "\n"
        if key not in store:
            raise Fail("uci: Entry not found")
        return store[key] + "\n"
    if cmd == "set" and rest and "=" in rest[0]:
        key, _, value = " ".join(rest).partition("=")
        value = value.strip("'\"")
        if key in UCI_BOUND:
            dev.s[UCI_BOUND[key]] = value
        else:
            store[key] = value
        return ""
    if cmd == "delete" and rest:
        if store.pop(rest[0], None) is None:
            raise Fail("uci: Entry not found")
        return ""
    if cmd in ("commit", "revert"):
        return ""
    if cmd == "show":
        prefix = rest[0] if rest else ""
        items = dict(store)
        if dev.s["wireless_config"]:
            items.update({k: dev.s[v] for k, v in UCI_BOUND.items()})
        lines = ["%s='%s'" % (k, v) for k, v in sorted(items.items()) if k == prefix or k.startswith(prefix + ".") or not prefix]
        if not lines:
            raise Fail("uci: Entry not found")
        return "\n".join(lines) + "\n"
    raise Fail("uci: Invalid command")


# ---------------------------------------------------------------- the modem's AT commands from Linux

@sh("serial_atcmd")
def p_serial_atcmd(dev, argv, stdin):
    """The module's AT channel: the AT reply without the echo; exit 1 when the final result is not OK."""
    if len(argv) < 2:
        raise Fail("usage: serial_atcmd '<AT command>'")
    reply = core.run_at(dev, " ".join(argv[1:]))
    return core.format_reply(reply), (0 if reply.ok else 1)


# ---------------------------------------------------------------- firmware upgrade

@sh("sysupgrade")
def p_sysupgrade(dev, argv, stdin):
    paths = [a for a in argv[1:] if not a.startswith("-")]
    if not paths or paths[0] not in dev.s["files"]:
        raise Fail("Image not found: %s" % (paths[0] if paths else ""))
    core.reboot(dev)
    dev.drop_link = True
    return "Saving config files...\nUpgrade completed\nRebooting system...\n"


@sh("mtd")
def p_mtd(dev, argv, stdin):
    args = [a for a in argv[1:] if a != "-r"]
    if len(args) != 3 or args[0] != "write":
        raise Fail("Usage: mtd [<options> ...] <command> [<arguments> ...] <device>")
    if args[1] not in dev.s["files"]:
        raise Fail("Could not open image file: %s" % args[1])
    out = "Unlocking %s ...\n\nWriting from %s to %s ...\nmtd write completed\n" % (args[2], args[1], args[2])
    if "-r" not in argv:
        return out
    core.reboot(dev)
    dev.drop_link = True
    return out + "Rebooting ...\n"


# ---------------------------------------------------------------- ubus

@sh("ubus")
def p_ubus(dev, argv, stdin):
    if len(argv) < 4 or argv[1] != "call":
        raise Fail("Usage: ubus [<options>] <command> [arguments...]")
    return core.run_ubus(dev, argv[2], argv[3], " ".join(argv[4:]).strip())


def setting(section, value="OK", key="setting_response"):
    return {section: {key: value}}


@ubus("version", "get_version")
def u_get_version(dev, args):
    s = dev.s
    return {"version_info": {"sw_version": s["ap_version"], "build_time": s["ap_build_time"],
                             "internal_sw_version": s["ap_internal_version"],
                             "internal_build_time": s["ap_internal_build_time"],
                             "baseband_version": s["cp_version"], "baseband_build_time": s["cp_build_time"],
                             "internal_baseband_version": s["cp_internal_version"],
                             "internal_baseband_build_time": s["cp_internal_build_time"]}}


@ubus("version", "get_sn_imei_info")
def u_get_sn_imei(dev, args):
    s = dev.s
    c = s["cards"].get(s["current_card"], {})
    return {"sn_imei_info": {"pcbasn": s["pcbasn"], "sn": s["sn"], "imei": s["imei"],
                             "imsi": c.get("imsi", "") if c.get("present") else ""}}


@ubus("version", "set_sn_imei_info")
def u_set_sn_imei(dev, args):
    for key, field in (("pcbasn", "pcbasn"), ("sn", "sn"), ("imei", "imei")):
        if key in args:
            value = cmdset_cp.check_value(field, str(args[key]))
            if value is None:
                return setting("response", "ERROR")
            dev.s[field] = value
    return setting("response")


@ubus("version", "get_product_mode")
def u_get_product_mode(dev, args):
    return {"product": {"product_mode": dev.s["prod"]}}


@ubus("version", "get_battery_info")
def u_battery(dev, args):
    return {"battery_info": {"status": dev.s["battery_status"], "voltage": dev.s["battery_voltage"]}}


@ubus("version", "del_imsi_info")
def u_del_imsi(dev, args):
    dev.s["imsi_lock"] = 0
    return setting("response")


@ubus("version", "set_atcmd_info")
@ubus("project_config", "set_at_command")
def u_atcmd(dev, args):
    reply = core.run_at(dev, str(args.get("atcmd", "")))
    return setting("response", core.format_reply(reply).strip())


@ubus("project_config", "get_lock_plmn_info")
def u_lock_plmn(dev, args):
    return {"plmn_info": {"MEPCG": cmdset_cp.mepcg_text(dev.s)}}


@ubus("project_config", "get_prod_status")
def u_prod_status(dev, args):
    return {"prod_info": {"prod": str(dev.s["prod"])}}


@ubus("router", "router_set_ssh_onoff")
def u_set_ssh(dev, args):
    if str(args.get("enable")) not in ("0", "1"):
        return setting("router", "ERROR")
    dev.s["ssh_on"] = int(args["enable"])
    return setting("router")


@ubus("router", "router_get_ssh_onoff")
def u_get_ssh(dev, args):
    return {"router": {"ssh_on": str(dev.s["ssh_on"])}}


@ubus("router", "set_dropbear_info")
def u_dropbear(dev, args):
    mode = str(args.get("dropbear_mode", ""))
    if mode not in ("0", "1"):
        return setting("router", "ERROR")
    dev.s["dropbear_mode"] = mode
    dev.s["ssh_on"] = int(mode)
    return setting("router")


@ubus("router", "all_leds_on")
def u_leds_on(dev, args):
    dev.s["leds"]["all"] = 1
    return setting("router", key="setting")


@ubus("router", "all_leds_off")
def u_leds_off(dev, args):
    dev.s["leds"]["all"] = 0
    return setting("router", key="setting")


@ubus("router", "router_call_rst_factory")
def u_rst_factory(dev, args):
    core.factory_reset(dev)
    return setting("router")


@ubus("wireless", "wifi_get_detail")
def u_wifi_detail(dev, args):
    s = dev.s

    def iface(ssid, key, disabled=0, more=()):
        # "disabled" is a number, and "key" is the last field of its block (Type1826 reads it to the line end);
        # the 5G radio lists the guest SSIDs of the state after its main SSID
        entries = [(ssid, disabled, key)] + [(g["ssid"], g.get("disabled", 0), g["key"]) for g in more]
        block = {"n_ssid": len(entries)}
        for i, (name, off, psk) in enumerate(entries):
            block["ssid%d" % i] = {"ssid": name, "disabled": off, "key": psk}
        return block
    return {"wireless": {"wireless_num": 2, "wifi0": {"wifi_if_24G": iface(s["ssid"], s["wifi_key"])},
                         "wifi1": {"wifi_if_5G": iface(s["ssid_5g"], s["wifi_key_5g"], s.get("ssid_5g_disabled", 0),
                                                       s.get("guest_ssids_5g", []))}}}


@ubus("wireless", "wifi_ate_enable")
def u_ate_on(dev, args):
    dev.s["ate"], dev.s["wifi_ate"] = 1, "on"
    return setting("wireless")


@ubus("wireless", "wifi_ate_disabled")
def u_ate_off(dev, args):
    dev.s["ate"], dev.s["wifi_ate"] = 0, "off"
    return setting("wireless")


@ubus("slic", "get_slic_status")
def u_slic(dev, args):
    return {"slic": {"status": "OK" if dev.s["slic_ok"] else "FAIL"}}
