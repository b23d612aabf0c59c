#!/bin/bash
# Stand-in for the system D-Bus with systemd-logind: a private dbus-daemon plus python3-dbusmock's
# logind template on it. It never touches the real system bus.
# Start: eval "$(stubs/dbus/start-logind-mock.sh [DIR] [CanPowerOff-answer])"   (answer: yes|no|challenge|na, default yes)
#   prints export lines for DBUS_SYSTEM_BUS_ADDRESS (unix:path=DIR/bus) and LOGIND_MOCK_DIR; calls are logged to DIR/logind.log
# Stop:  stubs/dbus/start-logind-mock.sh --stop DIR   (starting again on the same DIR keeps the bus address)
set -e
if [ "$1" = "--stop" ]; then
  for p in "$2"/*.pid; do [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null; rm -f "$p"; done
  rm -f "$2/bus"; exit 0
fi
dir=$(realpath -m "${1:-$(mktemp -d /tmp/logind-mock.XXXXXX)}")
answer=${2:-yes}
mkdir -p "$dir"
address="unix:path=$dir/bus"
dbus-daemon --session --nofork --nopidfile --address="$address" </dev/null >"$dir/dbus-daemon.out" 2>&1 &
echo $! >"$dir/dbus-daemon.pid"
for _ in $(seq 50); do [ -S "$dir/bus" ] && break; sleep 0.1; done
DBUS_SYSTEM_BUS_ADDRESS="$address" /usr/bin/python3 -m dbusmock --system --template logind \
  -p "{\"CanPowerOff\": \"$answer\"}" -l "$dir/logind.log" </dev/null >"$dir/dbusmock.out" 2>&1 &
echo $! >"$dir/dbusmock.pid"
for _ in $(seq 100); do
  dbus-send --bus="$address" --print-reply --dest=org.freedesktop.DBus /org/freedesktop/DBus \
    org.freedesktop.DBus.NameHasOwner string:org.freedesktop.login1 2>/dev/null | grep -q "boolean true" && break
  sleep 0.1
done
echo "export DBUS_SYSTEM_BUS_ADDRESS='$address' LOGIND_MOCK_DIR='$dir'"
