#!/usr/bin/env python3
# Stand-in for the UHF RFID reader on a serial port: a simulated reader on a pseudo-terminal pair.
# Speaks the A0 frame protocol (A0 Len Addr Cmd Data.. Check): answers 0x72 with firmware 1.2 and each
# 0x89 inventory with one frame per tag (FreqAnt PC(2) EPC RSSI) and a closing frame. Every Nth tag
# frame arrives damaged (last EPC byte changed, check of the original), as a line error would leave it.
# Usage: rfid_sim.py [--link PATH] [--bad-every N] [--round-ms MS] EPCHEX[:RSSI_DBM] ...
# Prints the slave pty path; --link makes PATH a symlink to it (point Rfid:Port there).
import argparse, os, signal, sys, time, tty

def frame(cmd, data):
    f = bytes([0xA0, len(data) + 3, 0x01, cmd]) + bytes(data)
    return f + bytes([-sum(f) & 0xFF])

ap = argparse.ArgumentParser()
ap.add_argument('--link')
ap.add_argument('--bad-every', type=int, default=5)
ap.add_argument('--round-ms', type=int, default=50)
ap.add_argument('tags', nargs='+')
a = ap.parse_args()
tags = [(bytes.fromhex(t.split(':')[0]), int(t.split(':')[1]) if ':' in t else -50) for t in a.tags]
master, slave = os.openpty()
tty.setraw(slave)
path = os.ttyname(slave)
signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
if a.link:
    if os.path.lexists(a.link): os.remove(a.link)
    os.symlink(path, a.link)
print(path, flush=True)
buf, sent = b'', 0
try:
    while True:
        buf += os.read(master, 256)
        while len(buf) >= 2:
            if buf[0] != 0xA0: buf = buf[1:]; continue
            n = buf[1] + 2
            if len(buf) < n: break
            f, buf = buf[:n], buf[n:]
            if n < 5 or -sum(f[:-1]) & 0xFF != f[-1]: continue
            if f[3] == 0x72:
                os.write(master, frame(0x72, [1, 2]))
            elif f[3] == 0x89:
                time.sleep(a.round_ms / 1000)
                out = b''
                for epc, rssi in tags:
                    fr = frame(0x89, bytes([0x01, len(epc) // 2 << 3, 0x00]) + epc + bytes([rssi + 129]))
                    sent += 1
                    if a.bad_every and sent % a.bad_every == 0:
                        fr = fr[:-3] + bytes([fr[-3] ^ 0x5A]) + fr[-2:]
                    out += fr
                rate = len(tags) * 1000 // max(a.round_ms, 1)
                out += frame(0x89, [0x00, rate >> 8 & 0xFF, rate & 0xFF] + list((sent & 0xFFFFFFFF).to_bytes(4, 'big')))
                os.write(master, out)
finally:
    if a.link and os.path.islink(a.link): os.remove(a.link)
