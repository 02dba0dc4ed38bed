# Device stand-in (a host these machines lack): the device's state, one JSON file shared by every front end
# (serial line, SSH forced command, web API). Each command locks the file, reads it, changes it and writes it back,
# so that what one front end writes the others read.
# Initial values: state.json beside this file. Running copy: $DEVICE_STATE, default /tmp/device_state.json.
# The file is kept world-writable because the SSH front end runs as the device's login user, not as root.
import contextlib
import copy
import fcntl
import json
import os

INITIAL_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "state.json")
DEFAULT_PATH = "/tmp/device_state.json"


def state_path(path=None):
    return path or os.environ.get("DEVICE_STATE") or DEFAULT_PATH


def initial():
    """The initial state (state.json without its comment)."""
    with open(INITIAL_FILE, encoding="utf-8") as f:
        data = json.load(f)
    data.pop("_comment", None)
    return data


def _open(path):
    # No O_CREAT on an existing file: /tmp is sticky and protected_regular refuses it for another user's file.
    try:
        fd = os.open(path, os.O_RDWR)
    except FileNotFoundError:
        try:
            fd = os.open(path, os.O_RDWR | os.O_CREAT | os.O_EXCL, 0o666)
        except FileExistsError:
            fd = os.open(path, os.O_RDWR)
    if os.geteuid() == 0:
        os.fchmod(fd, 0o666)
    return fd


@contextlib.contextmanager
def locked(path=None):
    """Yields the state dict under an exclusive lock and writes it back if it changed (not on an exception)."""
    fd = _open(state_path(path))
    try:
        fcntl.flock(fd, fcntl.LOCK_EX)
        with os.fdopen(os.dup(fd), "r", encoding="utf-8") as f:
            text = f.read()
        state = json.loads(text) if text.strip() else {}
        # Keys added to state.json later reach a running copy made before them.
        for key, value in initial().items():
            state.setdefault(key, copy.deepcopy(value))
        yield state
        new_text = json.dumps(state, indent=1, ensure_ascii=False)
        if new_text != text:
            data = new_text.encode("utf-8")
            os.lseek(fd, 0, os.SEEK_SET)
            os.ftruncate(fd, 0)
            os.write(fd, data)
    finally:
        os.close(fd)


def reset(path=None):
    """Puts the initial state back."""
    with locked(path) as state:
        state.clear()
        state.update(initial())
