#!/usr/bin/env python3
"""Controller stand-in for PLC1x: not the real PLC1x/PLD880i device, a plain replacement for it.

It opens a pseudo-terminal, links it where Mono's SerialPort.GetPortNames lists it (/dev/ttyACM0
unless --link says otherwise), keeps the controller's state in memory and computes every answer
from what it receives, on the line as the program reads it: commands end in "\\r", answers are
lines ending in "\\r\\n" in Windows-1251; ">" ends a reply, "*" asks for the next line,
"!Error(N): text" is an error at character offset N, "@N" marks the program line running now.
Started with --no-firmware it has only its bootloader, which takes a new firmware image.
"""
import argparse
import os
import select
import signal
import sys
import time
import tty

KNOWN = ('speed', 'move', 'wait', 'out')
LINE_MS = 200
BLOCK_WRITE_S = 0.1


class Controller:
    def __init__(self, fd, model, version, firmware):
        self.fd = fd
        self.model = model
        self.version = version
        self.boot = None if firmware else bytearray()   # bytes taken so far while in the bootloader
        self.flash = ['speed 100', 'move 1000', 'wait 500', 'move 0']
        self.work = []
        self.entering = False
        self.running = None                             # index of the next line to run
        self.due = 0.0
        self.speed, self.accel = 1000, 500

    def send(self, *lines):
        os.write(self.fd, ''.join(line + '\r\n' for line in lines).encode('cp1251'))

    def error(self, offset, text):
        self.send('!Error(%d): %s' % (offset, text))

    def offset(self, index):
        return sum(len(line) + 1 for line in self.work[:index])

    def receive(self, cmd):
        words = cmd.split()
        word = words[0] if words else ''
        if self.boot is not None:
            self.bootloader(cmd.strip())
        elif self.running is not None:
            if word == 'stop':
                self.running = None
                self.send('>')
        elif self.entering:
            if word == 'endp':
                self.entering = False
                self.send('>')
            elif word == '' or word in KNOWN:
                self.work.append(cmd)
                self.send('*')
            else:
                self.error(self.offset(len(self.work)), 'Неизвестная команда')
        elif word == 'V':
            self.send('MelriTo %s ver:%s' % (self.model, self.version), '>')
        elif word == 'load':
            self.work = list(self.flash)
            self.send('>')
        elif word == 'show':
            self.send(*(self.work + ['>']))
        elif word == 'save':
            self.flash = list(self.work)
            self.send('>')
        elif word == 'Beginp':
            self.work = []
            self.entering = True
            self.send('*')
        elif word == 'start':
            self.running = 0
            self.due = time.monotonic()
        elif word == 'jog':
            self.jog(cmd)
        elif word == 'boot':
            self.boot = bytearray()
            self.send('Bootloader ' + self.model)
        elif word in ('', 'stop') or word in KNOWN:
            self.send('>')
        else:
            self.error(len(cmd) - len(cmd.lstrip()), 'Неизвестная команда')

    def jog(self, cmd):
        tokens = cmd.split()[1:]
        if not tokens:
            self.send('speed=%d' % self.speed, 'accel=%d' % self.accel, '>')
            return
        values = {}
        position = cmd.index('jog') + 3
        for token in tokens:
            position = cmd.index(token, position)
            key, _, value = token.partition('=')
            if key not in ('speed', 'accel'):
                self.error(position, 'Недопустимое значение')
                return
            if not (value.isascii() and value.isdigit() and 1 <= int(value) <= 10000):
                self.error(position + len(key) + 1, 'Недопустимое значение')
                return
            values[key] = int(value)
            position += len(token)
        self.speed = values.get('speed', self.speed)
        self.accel = values.get('accel', self.accel)
        self.send('>')

    def bootloader(self, cmd):
        if cmd.startswith(':'):
            try:
                self.boot += bytes.fromhex(cmd[1:])
            except ValueError:
                self.error(0, 'Неверные данные')
                return
            time.sleep(BLOCK_WRITE_S)
            self.send('*')
        elif cmd == 'end' and len(self.boot) >= 4:
            image = self.boot
            self.version = '%d.%d.%d' % (image[-1], image[-2], (image[-3] << 8) + image[-4])
            self.boot = None
            self.send('>')
        elif cmd == 'end':
            self.error(0, 'Нет прошивки')
        else:
            self.send('Bootloader ' + self.model)

    def tick(self):
        """Runs the next program line when its time has come; returns seconds to the next one."""
        if self.running is None:
            return None
        now = time.monotonic()
        if now < self.due:
            return self.due - now
        if self.running >= len(self.work):
            self.running = None
            self.send('>')
            return None
        line = self.work[self.running].split()
        self.send('@%d' % self.offset(self.running))
        delay = LINE_MS
        if len(line) > 1 and line[0] == 'wait' and line[1].isdigit():
            delay = int(line[1])
        self.due = now + delay / 1000.0
        self.running += 1
        return delay / 1000.0


def main():
    parser = argparse.ArgumentParser(description='PLC1x controller stand-in on a pseudo-terminal')
    parser.add_argument('--model', choices=('PLC1x', 'PLD880i'), default='PLC1x')
    parser.add_argument('--version', default='2.4.3')
    parser.add_argument('--no-firmware', action='store_true', help='only the bootloader')
    parser.add_argument('--link', default='/dev/ttyACM0')
    args = parser.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    controller = Controller(master, args.model, args.version, not args.no_firmware)
    print('controller stand-in %s %s on %s -> %s' % (
        args.model, 'bootloader' if args.no_firmware else args.version, args.link, os.ttyname(slave)),
        flush=True)
    pending = b''
    try:
        while True:
            ready, _, _ = select.select([master], [], [], controller.tick())
            if not ready:
                continue
            pending += os.read(master, 4096)
            while b'\r' in pending:
                line, pending = pending.split(b'\r', 1)
                controller.receive(line.decode('cp1251').replace('\n', ''))
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(args.link)


if __name__ == '__main__':
    main()
