#!/bin/bash
# Starts (or stops) the stand-ins for the hosts these machines lack, for runs and tests of the program:
#   - the device's serial line: a socat pseudo-terminal pair; the program opens $DEVICE_PORT (default /dev/ttyUSB_DEVICE,
#     a name Mono's SerialPort.GetPortNames lists) with LD_PRELOAD=stubs/bin/ioctl_shim.so; stubs/device/device.py
#     answers AT commands on the other end;
#   - the device's SSH: a private sshd on $DEVICE_MAIN_IP (127.0.0.2, main system) and $DEVICE_MODULE_IP (127.0.0.3,
#     module), port $DEVICE_SSH_PORT (2222), password login for user $DEVICE_SSH_USER/$DEVICE_SSH_PASSWORD
#     (device/device123) and "test"/$DEVICE_TEST_PASSWORD (test123, KingKey's account), each command handed to
#     device.py by ForceCommand;
#   - the device's web API (stubs/device/web.py) on $DEVICE_MAIN_IP port $DEVICE_WEB_PORT (80): the settings' sshGateway
#     is the web host too;
#   - the production server stand-in (stubs/prodserver/prodserver.py) on $PRODSERVER_HOST:$PRODSERVER_PORT (127.0.0.4:8080);
#     the operation records posted to it are appended to $RUN/optlog.jsonl.
# All share the device state $DEVICE_STATE (default /tmp/device_state.json; initial values stubs/device/state.json).
# Usage: stubs/start-stand-ins.sh [start|stop|restart|status|reset]   (start is idempotent; reset = initial device state)
# Needs root (useradd, sshd), socat, openssh-server, python3, gcc.
set -u
STUBS=$(cd "$(dirname "$0")" && pwd)
RUN=${DEVICE_RUN:-/tmp/device_standin}
export DEVICE_STATE=${DEVICE_STATE:-/tmp/device_state.json}
PORT=${DEVICE_PORT:-/dev/ttyUSB_DEVICE}
MAIN_IP=${DEVICE_MAIN_IP:-127.0.0.2}
MODULE_IP=${DEVICE_MODULE_IP:-127.0.0.3}
SSH_PORT=${DEVICE_SSH_PORT:-2222}
WEB_PORT=${DEVICE_WEB_PORT:-80}
SSH_USER=${DEVICE_SSH_USER:-device}
SSH_PASSWORD=${DEVICE_SSH_PASSWORD:-device123}
TEST_PASSWORD=${DEVICE_TEST_PASSWORD:-test123}
PROD_HOST=${PRODSERVER_HOST:-127.0.0.4}
PROD_PORT=${PRODSERVER_PORT:-8080}
PIDS=$RUN/pids
# the system python: the SSH login user cannot reach a python under /root (pyenv)
PYTHON=/usr/bin/python3
[ -x "$PYTHON" ] || PYTHON=$(command -v python3)
export PYTHONDONTWRITEBYTECODE=1

alive() { [ -n "${1:-}" ] && kill -0 "$1" 2>/dev/null; }
pid_of() { [ -f "$PIDS" ] && awk -v n="$1" '$1 == n { print $2 }' "$PIDS" | tail -1; }
remember() { echo "$1 $2" >> "$PIDS"; }

# start_bg NAME LOG COMMAND... : runs COMMAND detached unless NAME is already running
start_bg() {
    local name=$1 log=$2; shift 2
    if alive "$(pid_of "$name")"; then return 0; fi
    setsid "$@" >> "$log" 2>&1 < /dev/null &
    remember "$name" $!
}

wait_for() {   # wait_for DESCRIPTION TEST-COMMAND...
    local what=$1; shift
    for _ in $(seq 50); do "$@" && return 0; sleep 0.1; done
    echo "start-stand-ins: $what did not come up (logs in $RUN)" >&2
    return 1
}

listening() { "$PYTHON" -c "import socket,sys; socket.create_connection((sys.argv[1], int(sys.argv[2])), 1).close()" "$1" "$2" 2>/dev/null; }

# ensure_user NAME PASSWORD : a login for the device's SSH (only users this script made get their password set)
ensure_user() {
    if ! id "$1" >/dev/null 2>&1; then
        useradd -m -s /bin/sh -c "device stand-in" "$1"
    fi
    if [ "$(getent passwd "$1" | cut -d: -f5)" = "device stand-in" ]; then
        echo "$1:$2" | chpasswd
    fi
}

start() {
    mkdir -p "$RUN" "$STUBS/bin"
    # the modem-control ioctl shim Mono needs to open a pty
    if [ ! -f "$STUBS/bin/ioctl_shim.so" ]; then
        gcc -shared -fPIC -o "$STUBS/bin/ioctl_shim.so" "$STUBS/ioctl_shim.c" -ldl || return 1
    fi
    # the device state, created by root so that it is world-writable for the SSH login user
    "$PYTHON" "$STUBS/device/device.py" get imei > /dev/null || return 1

    # serial line: socat pty pair, the program's end at $PORT, device.py on the other end
    start_bg socat "$RUN/socat.log" socat pty,raw,echo=0,link="$PORT" pty,raw,echo=0,link="$RUN/tty.device"
    wait_for "socat" test -e "$RUN/tty.device" -a -e "$PORT" || return 1
    start_bg serial "$RUN/serial.log" "$PYTHON" "$STUBS/device/device.py" serial "$RUN/tty.device"

    # SSH: main system and module
    ensure_user "$SSH_USER" "$SSH_PASSWORD"
    ensure_user test "$TEST_PASSWORD"
    mkdir -p /run/sshd
    # the login user runs a copy: the repository may sit below a directory it cannot enter (e.g. /root)
    rm -rf "$RUN/device" && mkdir -p "$RUN/device" && cp "$STUBS"/device/*.py "$STUBS"/device/state.json "$RUN/device/" || return 1
    chmod a+rx "$RUN" && chmod -R a+rX "$RUN/device"
    for type in ed25519 ecdsa; do
        [ -f "$RUN/ssh_host_${type}_key" ] || ssh-keygen -q -t $type -N '' -f "$RUN/ssh_host_${type}_key" || return 1
    done
    cat > "$RUN/sshd_config" <<EOF
ListenAddress $MAIN_IP:$SSH_PORT
ListenAddress $MODULE_IP:$SSH_PORT
HostKey $RUN/ssh_host_ed25519_key
HostKey $RUN/ssh_host_ecdsa_key
PidFile $RUN/sshd.pid
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication no
PermitRootLogin no
AllowUsers $SSH_USER test
StrictModes no
PrintMotd no
PrintLastLog no
MaxStartups 100
MaxSessions 100
ForceCommand /usr/bin/env DEVICE_STATE=$DEVICE_STATE DEVICE_MODULE_IP=$MODULE_IP PYTHONDONTWRITEBYTECODE=1 $PYTHON $RUN/device/device.py ssh
EOF
    if ! alive "$(cat "$RUN/sshd.pid" 2>/dev/null)"; then
        /usr/sbin/sshd -f "$RUN/sshd_config" -E "$RUN/sshd.log" || return 1
        wait_for "sshd" listening "$MAIN_IP" "$SSH_PORT" || return 1
        remember sshd "$(cat "$RUN/sshd.pid")"
    fi

    # web API of the main system
    start_bg web "$RUN/web.log" "$PYTHON" "$STUBS/device/web.py" --host "$MAIN_IP" --port "$WEB_PORT"
    wait_for "web API" listening "$MAIN_IP" "$WEB_PORT" || return 1

    # production server
    if [ -f "$STUBS/prodserver/prodserver.py" ]; then
        start_bg prodserver "$RUN/prodserver.log" "$PYTHON" "$STUBS/prodserver/prodserver.py" --host "$PROD_HOST" --port "$PROD_PORT" \
            --optlog "$RUN/optlog.jsonl"
        wait_for "prodserver" listening "$PROD_HOST" "$PROD_PORT" || return 1
    fi
    status
}

stop() {
    if [ -f "$PIDS" ]; then
        while read -r name pid; do
            alive "$pid" && kill "$pid"
        done < "$PIDS"
        rm -f "$PIDS"
    fi
    [ -L "$PORT" ] && rm -f "$PORT"
    return 0
}

status() {
    echo "device state: $DEVICE_STATE"
    echo "serial port:  $PORT (LD_PRELOAD=$STUBS/bin/ioctl_shim.so)"
    echo "ssh:          $SSH_USER/$SSH_PASSWORD and test/$TEST_PASSWORD at $MAIN_IP:$SSH_PORT (main), $MODULE_IP:$SSH_PORT (module)"
    echo "web API:      http://$MAIN_IP:$WEB_PORT (web UI account in the device state)"
    [ -f "$PIDS" ] && while read -r name pid; do
        printf '  %-11s %-8s %s\n' "$name" "$pid" "$(alive "$pid" && echo running || echo stopped)"
    done < "$PIDS"
    return 0
}

case "${1:-start}" in
    start) start ;;
    stop) stop ;;
    restart) stop; sleep 0.3; start ;;
    status) status ;;
    reset) "$PYTHON" "$STUBS/device/device.py" reset ;;
    *) echo "usage: $0 [start|stop|restart|status|reset]" >&2; exit 2 ;;
esac
