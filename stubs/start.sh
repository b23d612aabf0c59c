#!/usr/bin/env bash
# Starts the stand-ins (logind bus, hub, RFID reader; the cameras are simulated in-process by stubs/sl),
# then the server on http://127.0.0.1:5000. Ctrl+C stops everything.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
cd "$root"
dotnet build Fenlevan.Edge.sln -v q -nologo -clp:ErrorsOnly

mock="$(mktemp -d /tmp/logind-mock.XXXXXX)"
eval "$(stubs/dbus/start-logind-mock.sh "$mock")"
dotnet stubs/hub/bin/Debug/net10.0/Hub.dll --urls http://127.0.0.1:5100 &
hub=$!
python3 stubs/rfid/rfid_sim.py --link /tmp/fenlevan-rfid E28011606000020000000001:-45 E28011606000020000000002:-60 &
rfid=$!
trap 'kill $hub $rfid 2>/dev/null; "$root/stubs/dbus/start-logind-mock.sh" --stop "$mock"' EXIT
until curl -sf http://127.0.0.1:5100/state >/dev/null; do sleep 0.5; done
while [ ! -e /tmp/fenlevan-rfid ]; do sleep 0.1; done

# The stand-in cameras: a box in front of the front camera for half of each minute; their motion
# is exact, so no pose scale correction.
export SL_STANDIN_LOAD_PERIOD=60 FeatureFlags__PoseCorrection=1
cd Fenlevan.Edge.Server
Rfid__Port=/tmp/fenlevan-rfid dotnet bin/Debug/net10.0/Fenlevan.Edge.Server.dll --urls http://127.0.0.1:5000 "$@"
