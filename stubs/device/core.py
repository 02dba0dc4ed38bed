# Device stand-in (a host these machines lack): the frame shared by every command set.
# - Device: one command's view of the device (the state dict, which front end asked, the profile).
# - Registries filled by the cmdset_*.py modules (device.py imports them all, in name order):
#     @at(regex, profiles=None)        AT command; regex is matched (case-insensitive) against the whole command line.
#     @sh(name, ...)                   shell program (argv[0]); fn(dev, argv, stdin) -> stdout text (raise Fail on error).
#     @ubus(object, method, ...)       `ubus call <object> <method> ['<json>']`; fn(dev, args_dict) -> dict printed as ubus does.
#     @vfile(regex)                    a file whose content comes from / goes to the state: fn(dev, path, data=None) -> text.
#   profiles: a handler given profiles=("mtk",) answers only when state["profile"] is one of them, and it is tried
#   before handlers without profiles. A command set that answers a command another set already answers, in another
#   layout, registers it with profiles; the device's profile (state.json "profile") says which family the device is.
# - run_at(dev, line) -> Reply; format_reply(); run_shell(dev, cmdline) -> (stdout, stderr, exit code).
# Adding a command set: a new stubs/device/cmdset_<family>.py that imports core and registers its handlers; new state
# keys go into state.json (a running state file gets missing top-level keys from it). Other front ends (e.g. the web
# API) do:  with state.locked() as s: dev = core.Device(s, "web"); ...  and start from stubs/start-stand-ins.sh
# with start_bg. Try commands with `device.py at 'AT...'` and `device.py sh 'cmd'`.
import json
import re
import shlex

import state as state_mod

AT_HANDLERS = []
SHELL_HANDLERS = []
UBUS_HANDLERS = []
VFILE_HANDLERS = []


class Device:
    def __init__(self, state, host="serial"):
        self.s = state
        self.host = host              # serial, main (SSH 127.0.0.2), module (SSH 127.0.0.3), web
        self.drop_link = False        # set by a command that restarts the device at once: SSH drops the connection

    @property
    def profile(self):
        return self.s.get("profile", "cp")


class Reply:
    """An AT reply: info lines and the final result code; raw (if set) is the whole reply text after the echo."""
    def __init__(self, lines=(), final="OK", raw=None):
        self.lines = list(lines)
        self.final = final
        self.raw = raw

    @property
    def ok(self):
        return self.final == "OK"


def ok(*lines):
    return Reply(lines, "OK")


def error(text="ERROR", *lines):
    return Reply(lines, text)


class Fail(Exception):
    """A shell command failed: message for stderr, exit code."""
    def __init__(self, message, code=1):
        Exception.__init__(self, message)
        self.code = code


def _register(table, key, profiles, fn):
    table.append((key, tuple(profiles or ()), fn))
    return fn


def at(pattern, profiles=None):
    return lambda fn: _register(AT_HANDLERS, re.compile(pattern, re.I | re.S), profiles, fn)


def sh(*names, profiles=None):
    def deco(fn):
        for name in names:
            _register(SHELL_HANDLERS, name, profiles, fn)
        return fn
    return deco


def ubus(obj, *methods, profiles=None):
    def deco(fn):
        for method in methods:
            _register(UBUS_HANDLERS, (obj, method), profiles, fn)
        return fn
    return deco


def vfile(pattern, profiles=None):
    return lambda fn: _register(VFILE_HANDLERS, re.compile(pattern), profiles, fn)


def _lookup(dev, table, test):
    """Profile-specific handlers of the device's profile first, then the generic ones."""
    for specific in (True, False):
        for key, profiles, fn in table:
            if bool(profiles) != specific or (profiles and dev.profile not in profiles):
                continue
            found = test(key)
            if found:
                return fn, found
    return None, None


# ---------------------------------------------------------------- AT commands

def run_at(dev, line):
    # at_log: the last AT command lines the device received (for tests); at_refuse: regexes of commands it refuses
    dev.s.setdefault("at_log", []).append(line.strip())
    del dev.s["at_log"][:-40]
    if any(re.fullmatch(rx, line.strip(), re.I) for rx in dev.s.get("at_refuse", [])):
        return error()
    fn, match = _lookup(dev, AT_HANDLERS, lambda rx: rx.fullmatch(line.strip()))
    if fn is None:
        return error()
    return fn(dev, match)


def format_reply(reply):
    """V.250 verbose layout: \\r\\n<info lines>\\r\\n then \\r\\n<final>\\r\\n."""
    if reply.raw is not None:
        return reply.raw
    text = ""
    if reply.lines:
        text += "\r\n" + "\r\n".join(reply.lines) + "\r\n"
    return text + "\r\n" + reply.final + "\r\n"


def args_of(text):
    """Comma-separated AT arguments with surrounding spaces and double quotes removed."""
    return [a.strip().strip('"') for a in text.split(",")]


# ---------------------------------------------------------------- MACs

def norm_mac(value):
    """12 upper-case hex digits from a MAC with or without separators; None if it is not a MAC."""
    hexes = re.sub(r"[:\-\s]", "", value or "").upper()
    return hexes if re.fullmatch(r"[0-9A-F]{12}", hexes) else None


def colon_mac(hexes):
    return ":".join(hexes[i:i + 2] for i in range(0, len(hexes), 2)) if hexes else ""


# ---------------------------------------------------------------- virtual files

def read_file(dev, path):
    fn, match = _lookup(dev, VFILE_HANDLERS, lambda rx: rx.fullmatch(path))
    if fn is not None:
        text = fn(dev, path)
        if text is None:
            raise Fail("cat: can't open '%s': No such file or directory" % path)
        return text
    files = dev.s["files"]
    if path not in files:
        raise Fail("cat: can't open '%s': No such file or directory" % path)
    return files[path]


def write_file(dev, path, data, append=False):
    if path == "/dev/null":
        return
    fn, match = _lookup(dev, VFILE_HANDLERS, lambda rx: rx.fullmatch(path))
    if fn is not None:
        fn(dev, path, data)
        return
    files = dev.s["files"]
    files[path] = (files.get(path, "") if append else "") + data
    after_write(dev, path)


AFTER_WRITE = []   # fn(dev, path): hooks run after a plain file is written (e.g. the key-test files)


def after_write(dev, path):
    for hook in AFTER_WRITE:
        hook(dev, path)


# ---------------------------------------------------------------- shell

_OPERATORS = ("&&", "||", ">>", ";", "|", "(", ")", ">", "<", "&")


def _tokens(cmdline):
    lexer = shlex.shlex(cmdline, posix=True, punctuation_chars=True)
    lexer.whitespace_split = True
    out = []
    for tok in lexer:
        if tok and all(c in "();<>|&" for c in tok):
            while tok:
                op = next(o for o in _OPERATORS if tok.startswith(o))
                out.append(("op", op))
                tok = tok[len(op):]
        else:
            out.append(("word", tok))
    return out


class _Shell:
    """A small sh: ; && || | ( ) > >> < and words; programs come from the @sh registry."""

    def __init__(self, dev, tokens):
        self.dev = dev
        self.toks = tokens
        self.pos = 0
        self.err = ""

    def peek(self):
        return self.toks[self.pos] if self.pos < len(self.toks) else (None, None)

    def run_list(self, stdin=""):
        out, code = self.run_pipeline(stdin)
        while True:
            kind, op = self.peek()
            if kind != "op" or op not in (";", "&&", "||", "&"):
                return out, code
            self.pos += 1
            if self.peek()[0] is None or self.peek() == ("op", ")"):
                return out, code
            if (op == "&&" and code != 0) or (op == "||" and code == 0):
                self.skip_pipeline()
                continue
            more, code = self.run_pipeline("")
            out += more

    def skip_pipeline(self):
        depth = 0
        while self.pos < len(self.toks):
            kind, val = self.toks[self.pos]
            if kind == "op" and val == "(":
                depth += 1
            elif kind == "op" and val == ")":
                if depth == 0:
                    return
                depth -= 1
            elif kind == "op" and val in (";", "&&", "||", "&") and depth == 0:
                return
            self.pos += 1

    def run_pipeline(self, stdin):
        out, code = self.run_command(stdin)
        while self.peek() == ("op", "|"):
            self.pos += 1
            out, code = self.run_command(out)
        return out, code

    def run_command(self, stdin):
        words, redirs = [], []
        if self.peek() == ("op", "("):
            self.pos += 1
            out, code = self.run_list(stdin)
            if self.peek() == ("op", ")"):
                self.pos += 1
        else:
            out, code = None, 0
        while True:
            kind, val = self.peek()
            if kind == "word":
                words.append(val)
                self.pos += 1
            elif kind == "op" and val in (">", ">>", "<"):
                self.pos += 1
                target = self.peek()[1] if self.peek()[0] == "word" else ""
                self.pos += 1
                redirs.append((val, target))
            else:
                break
        try:
            for op, target in redirs:
                if op == "<":
                    stdin = read_file(self.dev, target)
            if out is None:
                out, code = self.call(words, stdin)
            for op, target in redirs:
                if op in (">", ">>"):
                    write_file(self.dev, target, out, op == ">>")
                    out = ""
        except Fail as e:
            self.err += str(e) + "\n"
            return "", e.code
        return out, code

    def call(self, argv, stdin):
        """(stdout, exit code) of one program; a handler returns its stdout, or (stdout, code), or raises Fail."""
        if not argv:
            return "", 0
        result = call_program(self.dev, argv, stdin)
        if isinstance(result, tuple):
            return result
        return ("" if result is None else result), 0


def call_program(dev, argv, stdin=""):
    name = argv[0]
    fn, _ = _lookup(dev, SHELL_HANDLERS, lambda key: key == name)
    if fn is None:
        fn, _ = _lookup(dev, SHELL_HANDLERS, lambda key: key == name.rsplit("/", 1)[-1])
    if fn is None:
        raise Fail("sh: %s: not found" % name, 127)
    return fn(dev, argv, stdin)


def run_shell(dev, cmdline):
    """Runs one shell command line on the device: (stdout, stderr, exit code)."""
    try:
        tokens = _tokens(cmdline)
    except ValueError as e:
        return "", "sh: syntax error: %s\n" % e, 2
    shell = _Shell(dev, tokens)
    out, code = shell.run_list()
    return out, shell.err, code


# ---------------------------------------------------------------- ubus

def ubus_json(obj):
    """ubus prints pretty JSON indented with tabs and ': ' separators."""
    return json.dumps(obj, indent="\t", ensure_ascii=False) + "\n"


def run_ubus(dev, obj, method, args_text):
    fn, _ = _lookup(dev, UBUS_HANDLERS, lambda key: key == (obj, method))
    if fn is None:
        raise Fail("Command failed: Not found", 4)
    args = {}
    if args_text:
        try:
            args = json.loads(args_text)
        except ValueError:
            raise Fail("Failed to parse message data", 255)
        if not isinstance(args, dict):
            raise Fail("Failed to parse message data", 255)
    result = fn(dev, args)
    return "" if result is None else ubus_json(result)


# ---------------------------------------------------------------- device-wide actions

VOLATILE = ("processes", "ifaces_up", "modules", "cfun", "leds", "lcd", "key_pressed", "mib", "web_sessions")


def reboot(dev):
    """A restart: counters up, running processes, interfaces, LEDs and /tmp back to how they are at power-on."""
    init = state_mod.initial()
    s = dev.s
    for key in VOLATILE:
        s[key] = init[key]
    s["files"] = {k: v for k, v in s["files"].items() if not k.startswith("/tmp/") or k in init["files"]}
    if not s.get("wireless_config", True):
        regenerate_wireless(dev)
    s["reboots"] = s.get("reboots", 0) + 1


def regenerate_wireless(dev):
    """The factory Wi-Fi settings: factory SSIDs, key = IMEI digits 8-15."""
    s = dev.s
    s["ssid"] = s["factory_ssid"]
    s["ssid_5g"] = s["factory_ssid_5g"]
    key = s["imei"][7:15] if len(s.get("imei", "")) >= 15 else "12345678"
    s["wifi_key"] = key
    s["wifi_key_5g"] = key
    s["wireless_config"] = True


def factory_reset(dev):
    init = state_mod.initial()
    dev.s["uci"] = init["uci"]
    regenerate_wireless(dev)
    dev.s["factory_resets"] = dev.s.get("factory_resets", 0) + 1
    reboot(dev)
