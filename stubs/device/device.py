#!/usr/bin/env python3
# Device stand-in (a host these machines lack): the entry point of its front ends and tools.
#   device.py serial PTY       answer AT commands on one end of a socat pty pair (the program opens the other end):
#                              echo of the command line as received, then the reply, then OK or ERROR
#   device.py ssh              sshd ForceCommand: run $SSH_ORIGINAL_COMMAND on the device; the server address in
#                              $SSH_CONNECTION tells the module (127.0.0.3, $DEVICE_MODULE_IP) from the main system
#                              (a command that restarts the device at once, sysupgrade or mtd -r, ends the connection)
#   device.py at 'AT...'       one AT command, printed as the serial line would show it
#   device.py sh 'cmd' [main|module]   one shell command line
#   device.py reset            put the initial state (state.json) back
#   device.py get [KEY...]     print the state (or some keys) as JSON
#   device.py set KEY=VALUE... change the state (VALUE is JSON if it parses, else a string)
#   device.py press [KEY...]   the operator presses keys (all keys if none given) for the key tests
# The state file is $DEVICE_STATE (default /tmp/device_state.json). The command sets are the cmdset_*.py modules here.
import glob
import importlib
import json
import os
import select
import signal
import sys
import termios
import time
import traceback
import tty

sys.dont_write_bytecode = True
sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
import core           # noqa: E402
import state          # noqa: E402

for _name in sorted(glob.glob(os.path.join(os.path.dirname(os.path.abspath(__file__)), "cmdset_*.py"))):
    importlib.import_module(os.path.basename(_name)[:-3])


def log(text):
    sys.stderr.write(text + "\n")
    sys.stderr.flush()


def answer_at(line, host="serial"):
    """(echo wanted, reply text) for one AT command line; nothing at all while state["serial_silent"] is set."""
    with state.locked() as s:
        if s.get("serial_silent") and host == "serial":
            return False, ""
        dev = core.Device(s, host)
        try:
            reply = core.run_at(dev, line)
        except Exception:
            log(traceback.format_exc())
            reply = core.error()
        return s.get("serial_echo", True), core.format_reply(reply)


def run_sh(cmdline, host):
    with state.locked() as s:
        return core.run_shell(core.Device(s, host), cmdline)


def serve_serial(path):
    fd = os.open(path, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    attrs = termios.tcgetattr(fd)
    attrs[3] &= ~termios.ECHO
    termios.tcsetattr(fd, termios.TCSANOW, attrs)
    log("serial front end on %s (state %s)" % (path, state.state_path()))
    buf = b""
    while True:
        data = os.read(fd, 4096)
        if not data:
            continue
        buf += data
        while True:
            ends = [i for i in (buf.find(b"\r"), buf.find(b"\n")) if i >= 0]
            if not ends:
                break
            i = min(ends)
            line, term, buf = buf[:i], buf[i:i + 1], buf[i + 1:]
            if term == b"\r":
                if not buf and select.select([fd], [], [], 0.05)[0]:
                    buf = os.read(fd, 4096)
                if buf.startswith(b"\n"):
                    term, buf = b"\r\n", buf[1:]
            text = line.decode("utf-8", "replace").strip()
            if not text:
                continue
            echo, reply = answer_at(text)
            out = (line + term if echo else b"") + reply.encode("utf-8")
            log("<< %r\n>> %r" % (text, out))
            os.write(fd, out)


def drop_link():
    """The device went down for a restart: the output already sent arrives, then the SSH connection ends without an
    exit status (the session's sshd, the nearest sshd ancestor running as this user, is stopped)."""
    sys.stdout.flush()
    sys.stderr.flush()
    null = os.open(os.devnull, os.O_WRONLY)
    os.dup2(null, 1)
    os.dup2(null, 2)
    time.sleep(0.5)
    pid = os.getppid()
    while pid > 1:
        with open("/proc/%d/stat" % pid) as f:
            stat = f.read()
        if stat[stat.index("(") + 1:stat.rindex(")")].startswith("sshd") and os.stat("/proc/%d" % pid).st_uid == os.getuid():
            os.kill(pid, signal.SIGTERM)
            return
        pid = int(stat[stat.rindex(")") + 2:].split()[1])


def serve_ssh():
    conn = os.environ.get("SSH_CONNECTION", "").split()
    host = "module" if len(conn) >= 3 and conn[2] == os.environ.get("DEVICE_MODULE_IP", "127.0.0.3") else "main"
    cmd = os.environ.get("SSH_ORIGINAL_COMMAND")
    if cmd is not None:
        with state.locked() as s:
            dev = core.Device(s, host)
            out, err, code = core.run_shell(dev, cmd)
        sys.stdout.write(out)
        sys.stderr.write(err)
        if dev.drop_link:
            drop_link()
        return code
    # an interactive login: a prompt, one command line at a time
    prompt = "root@%s:~# " % ("module" if host == "module" else "OpenWrt")
    sys.stdout.write(prompt)
    sys.stdout.flush()
    for line in sys.stdin:
        if line.strip() in ("exit", "logout"):
            break
        if line.strip():
            out, err, code = run_sh(line.strip(), host)
            sys.stdout.write(out + err)
        sys.stdout.write(prompt)
        sys.stdout.flush()
    return 0


def parse_value(text):
    try:
        return json.loads(text)
    except ValueError:
        return text


def main(argv):
    if not argv:
        with open(__file__) as f:
            lines = f.read().splitlines()[1:]
        sys.stdout.write("".join(l[2:] + "\n" for l in lines[:next(i for i, l in enumerate(lines) if not l.startswith("#"))]))
        return 2
    cmd, args = argv[0], argv[1:]
    if cmd == "serial" and len(args) == 1:
        serve_serial(args[0])
    elif cmd == "ssh":
        return serve_ssh()
    elif cmd == "at" and args:
        echo, reply = answer_at(" ".join(args))
        sys.stdout.write((" ".join(args) + "\r\n" if echo else "") + reply)
    elif cmd == "sh" and args:
        out, err, code = run_sh(args[0], args[1] if len(args) > 1 else "main")
        sys.stdout.write(out)
        sys.stderr.write(err)
        return code
    elif cmd == "reset":
        state.reset()
    elif cmd == "get":
        with state.locked() as s:
            print(json.dumps({k: s.get(k) for k in args} if args else s, indent=1, ensure_ascii=False))
    elif cmd == "set" and args:
        with state.locked() as s:
            for item in args:
                key, _, value = item.partition("=")
                s[key] = parse_value(value)
    elif cmd == "press":
        with state.locked() as s:
            keys = args or s["keys"]
            s["key_pressed"] = 1
            s["files"]["/tmp/keytest"] = s["files"].get("/tmp/keytest", "") + "".join(k + "\n" for k in keys)
            for key in keys:
                if key in ("wps", "restore"):
                    s["files"]["/tmp/%stest" % key] = "1\n"
    else:
        return main([])
    return 0


if __name__ == "__main__":
    sys.exit(main(sys.argv[1:]))
