#!/usr/bin/env python3
"""Stand-in for the AGV (AVR board, laser positioning, Sabertooth motors, servo arm), which these
machines lack. It opens a pty pair and prints the path to type into the program's port box. It
prints every command the program sends, drives a two-wheeled vehicle from the motor commands and,
while laser positioning is on, reports the pose about ten times a second.

    python3 stubs/agv_standin.py [--reflectors N]
"""
import argparse, math, os, select, struct, sys, time, tty

NAMES = {0x01: ("Ping", ""), 0x02: ("SetServoPos", "BB"), 0x03: ("RunMotorsRawDataToMotorController", "BB"),
         0x04: ("RunServoSequence", "B"), 0x05: ("NewWayPoint", "<ii"), 0x09: ("ActivateLaserStandby", ""),
         0x0A: ("ActivateLaserPositioning", ""), 0x0B: ("GetpositionFromLaser", ""),
         0x0C: ("ActivateLaserPositioningWithHighProfile", ""), 0x0D: ("RunServoWithoutAnimation", "BB"),
         0x0E: ("RotateHere", "<i"), 0x0F: ("SetRegulatorParameters", "<fff"), 0x10: ("EmergencyStop", ""),
         0x11: ("RunMotorsPercent", "bb"), 0x12: ("ActivateReflectorReporting", "")}
FULL_SPEED = 250.0  # mm/s at 100 %; from about 400 the regulator, at ten reports a second, turns past its heading
WHEEL_BASE = 400.0  # mm, as AgvModel


def frame(data):
    """AGV->PC frame: start, a length counting all but the trailing XOR, type and data, XOR."""
    body = bytes([0x03, len(data) + 2]) + bytes(data)
    xor = 0
    for b in body:
        xor ^= b
    return body + bytes([xor])


class Agv:
    def __init__(self, reflectors):
        self.x, self.y, self.heading = 150.0, 150.0, 0.0  # mm, mm, degrees counter-clockwise
        self.left = self.right = 0.0  # percent
        self.positioning = False
        self.reflectors = reflectors

    def move(self, dt):
        vl, vr = self.left / 100 * FULL_SPEED, self.right / 100 * FULL_SPEED
        rad = math.radians(self.heading)
        self.x += (vl + vr) / 2 * math.cos(rad) * dt
        self.y += (vl + vr) / 2 * math.sin(rad) * dt
        self.heading = (self.heading + math.degrees((vr - vl) / WHEEL_BASE * dt)) % 360

    def report(self):
        # The program adds 180 degrees and reads 16384 per 90 degrees.
        heading = round((self.heading - 180) * 16384 / 90)
        return frame(bytes([0x01]) + struct.pack("<iihBB", round(self.x), round(self.y),
                                                  max(-32768, min(32767, heading)), 100, self.reflectors))

    def raw_motor(self, value):
        if value == 0:
            self.left = self.right = 0.0
        elif value < 128:
            self.left = (value - 64) / 63 * 100
        else:
            self.right = (value - 192) / 63 * 100

    def command(self, cmd, args):
        if cmd == 0x11:
            self.left, self.right = args
        elif cmd == 0x03:
            for value in args:
                self.raw_motor(value)
        elif cmd == 0x10:
            self.left = self.right = 0.0
        elif cmd in (0x0A, 0x0C):
            self.positioning = True
        elif cmd == 0x09:
            self.positioning = False


def frames(buffer):
    """Takes whole PC->AGV frames (start, total length, id, payload, XOR) off the buffer."""
    while buffer:
        if buffer[0] != 0x03:
            del buffer[0]
            continue
        if len(buffer) < 2 or len(buffer) < buffer[1]:
            return
        length = buffer[1]
        xor = 0
        for b in buffer[:length]:
            xor ^= b
        if length < 5 or xor != 0:
            print("dropped a frame with a wrong length or checksum", flush=True)
            del buffer[0]
            continue
        yield bytes(buffer[3:length - 1])
        del buffer[:length]


def main():
    parser = argparse.ArgumentParser(description="AGV stand-in on a pty")
    parser.add_argument("--reflectors", type=int, default=3, help="reflectors seen in each report")
    agv = Agv(parser.parse_args().reflectors)

    master, slave = os.openpty()
    tty.setraw(slave)
    print("AGV stand-in on " + os.ttyname(slave) + " (type it into the port box)", flush=True)
    os.write(master, frame([0x02]))  # AGVREBOOTED, held by the pty until the program opens it

    buffer = bytearray()
    last = next_report = time.monotonic()
    while True:
        ready, _, _ = select.select([master], [], [], 0.02)
        if ready:
            buffer += os.read(master, 4096)
            for payload in frames(buffer):
                name, fmt = NAMES.get(payload[0], ("Unknown 0x%02X" % payload[0], ""))
                try:
                    args = struct.unpack(fmt, payload[1:])
                except struct.error:
                    print(name, "with wrong arguments", list(payload[1:]), flush=True)
                    continue
                print(name, *args, flush=True)
                agv.command(payload[0], args)
        now = time.monotonic()
        agv.move(now - last)
        last = now
        if agv.positioning and now >= next_report:
            os.write(master, agv.report())
            next_report = now + 0.1


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        sys.exit(0)
