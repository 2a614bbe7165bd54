#!/usr/bin/env python3
# Stand-in for the devices on the program's serial ports: socat makes a pty linked as PORT (e.g. ./COM3 in the
# program's working folder, where Mono's SerialPort opens "COM3"), and this plays the device on it:
#   dut PORT   the device under test, commands of the DUT command table (AT style, one per line, CR and/or LF):
#              AT -> OK;  ATZ -> settings back to defaults, OK;  AT+<K>=<v> -> stores v, OK;
#              AT+<K>? -> "+<K>: <v>" and OK (ERROR when K was never set);  AT+<K> -> OK (JOIN first answers
#              "+JOIN: <DEVEUI>" when a DEVEUI is set, else ERROR);  anything else -> ERROR
#   pc PORT    the remote PC: what comes on its stdin goes out on the line as it comes, each line coming back is printed
# Mono's SerialPort needs modem_lines.c (LD_PRELOAD) to open the pty.
import os, re, subprocess, sys, threading

role, port = sys.argv[1], sys.argv[2]
line = subprocess.Popen(["socat", "pty,link=%s,raw,echo=0" % port, "-"], stdin=subprocess.PIPE, stdout=subprocess.PIPE)
DEFAULTS = {"VER": "1.0.0", "CLASS": "A", "ADR": "1", "DR": "0", "RXPKTS": "0"}


def send(text):
    line.stdin.write(text.encode())
    line.stdin.flush()


def answer(cmd, st):
    if cmd == "AT":
        return "OK"
    if cmd == "ATZ":
        st.clear()
        st.update(DEFAULTS)
        return "OK"
    m = re.fullmatch(r"AT\+(\w+)(=(.*)|\?)?", cmd)
    if not m:
        return "ERROR"
    key, arg = m.group(1).upper(), m.group(2)
    if arg is None:
        if key == "JOIN":
            return "+JOIN: %s\r\nOK" % st["DEVEUI"] if st.get("DEVEUI") else "ERROR"
        return "OK"
    if arg == "?":
        return "+%s: %s\r\nOK" % (key, st[key]) if key in st else "ERROR"
    st[key] = m.group(3)
    return "OK"


def dut():
    st, buf = dict(DEFAULTS), b""
    while True:
        data = os.read(line.stdout.fileno(), 4096)
        if not data:
            return
        *cmds, buf = re.split(rb"[\r\n]", buf + data)
        for c in cmds:
            if c.strip():
                send(answer(c.decode(errors="replace").strip(), st) + "\r\n")


def pc():
    threading.Thread(target=lambda: [print(l.decode(errors="replace").rstrip("\r\n"), flush=True) for l in line.stdout],
                     daemon=True).start()
    for data in iter(lambda: os.read(sys.stdin.fileno(), 4096), b""):
        send(data.decode())


try:
    dut() if role == "dut" else pc()
finally:
    line.kill()
