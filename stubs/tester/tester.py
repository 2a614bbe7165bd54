#!/usr/bin/env python3
# Stand-in for the RWC5020A/RWC5020x LoRa RF tester's LAN remote interface: UDP, one ASCII command per datagram, one answer each.
#
# Settings answer ACK (NAK when refused), queries end in "?" and answer their value, unknown commands NAK.
# The tester holds one simulated device (DUT): TX power --dut-power, one uplink every --dut-interval s, sensitivity
# -137 dBm at SF12/125 kHz, 2.5 dB less per SF step, +3 dB per BW doubling (PER 10 % there, 0 well above, 100 % well below).
# RF:PATH_LOSS is the loss between tester and DUT: level at the DUT = RF:TX_POW - loss, level at the tester = DUT power - loss.
# Answer formats chosen for the program's callers:
#   *IDN?                        "<model>,<version>,<serial>", e.g. "RWC5020A,2.01,0x0000001"
#   READ:SYSTEM:OPTION_<X>?      YES | NO   (X in OPTIONS below; 400M / 900M are the band options)
#   READ:NST:LINK_MSG?, READ:LINK:MSG?   next message line, "NA" when none; lines are
#                                "<tag>\t<pkt>\t<SF>\t<BW>\t<dBm>\t<MHz>\t<CR>\t<text>" (B = sent, G = received) or "C|E\t<text>"
#   READ:NST:TX|RX:STATUS?       RUNNING | IDLE;  READ:NST:MFG:STATUS?  IDLE | WAIT_DUT | PER_TEST | POW_TEST | PASS | FAIL
#   READ:NST:RX:POW_MIN|AVG|MAX? dBm "%.2f", POW_NUM? count; READ:RF:MEASURED_FREQ[_MIN|_AVG|_MAX]? MHz "%.6f"; "NA" before data
#   READ:NST:TX:NUM? sent, RCV_NUM? received by the DUT; READ:NST:MFG:PER? % "%.1f", POW? dBm "%.2f", DUT_INFO? its DEV_EUI
#   READ:RF:RX_GAIN?             HIGH | MEDIUM | LOW | LOWER;  READ:RF:RX_GAIN_WARNING?  ON | OFF
#   EXEC:LINK:RUN|STOP           signalling with the DUT: it joins at its first uplink, then sends one each --dut-interval s;
#                                link message lines "<colour>\tL\tCH\tDR\tSF\tBW\tPow\tTime\tDel\tFCnt\tAdr\tAck\tFP\tAAR\tB\tPort\tM
#                                \tDwell\tCMD\tCONTENTS\t<raw hex>" (G join, K uplink, R MAC commands down, B the DUT's answer)
#                                (CH: the uplink channel; with the RWC2020A on, the DUT listens before talk: tester_lbt.py)
#   READ:RWC2020:CONNECTED?      YES | NO (--no-rwc2020); CONF:RWC2020:CH_POW <ch 0-7> <dBm>|OFF, PATH_LOSS, RF_OUT ON|OFF
#   --gw-port <port>             the gateway under test: a packet forwarder sending the program there what it hears of the
#                                NST TX packets, answering its downlinks (tester_gw.py, also the RWC2020A tones)
#   READ:LINK:STATUS?            RUNNING | STOPPED;  READ:LINK:ACTIVATION_STATUS?  YES once joined, else NO
#   EXEC:LINK:MAC_SEND           sends the CONF:LINK:MAC_CMD_<n> commands set since the last send (NAK: none, or link stopped)
#                                with the next downlink; READ:LINK:MAC_SEND_STATUS?  BUSY until the DUT's answer, then IDLE
#   CONF:FUOTA:BIN_SIZE <n>, then CONF:FUOTA:BIN_DATA <offset> <hex> in order: the firmware .bin (tester_fuota.py);
#                                EXEC:FUOTA:RUN|STOP; READ:FUOTA:STATUS?  RUNNING | IDLE, PROGRESS? % sent, RESULT?  PASS | FAIL | NA
#   EXEC:SENSITIVITY|POWER:RUN   downlink PER sweep / uplink TX power with the joined DUT (tester_perf.py): READ:SENSITIVITY:
#                                STATUS? RUNNING | IDLE, PROGRESS? %, PER? "%.1f" % per finished level, comma separated, LEVEL? dBm
#                                "%.1f" | NA; READ:POWER:ALL:AVG|MIN|MAX? dBm "%.2f" | NA, NUM? count
#   EXEC:CERT:ITEM <name>        one certification item (tester_cert.py): READ:CERT:ITEM_RESULT?  TESTING | PASS | FAIL\t<reason>
#                                | STOPPED (EXEC:CERT:ITEM_STOP) | IDLE; READ:CERT:DUT_CTRL?  the item's next DUT request | NONE
#   READ:INFO:REMOTE_NUM?        number of logged commands; READ:INFO:REMOTE_CMD? <i> (i from 0): "YYYY-MM-DD HH:MM:SS\t<command>",
#                                NA past the end; these two reads are not logged themselves. EXEC:INFO:REMOTE_CLEAR empties the log.
#   INFO:SYS_TIME <Y M D h m s>  sets the tester clock (any separators); INFO:SYS_TIME[?] answers "YYYY-MM-DD HH:MM:SS"
import argparse, collections, datetime, math, re, signal, socket, sys, time

OPTIONS = "EDT GWT NST CERTI_EU CERTI_US CERTI_AS CERTI_KR CERTI_IN CERTI_SKT 400M 900M".split()
CONF_FAMILIES = "TESTER_MODE REMOTE MOVE_SCREEN RF PROTOCOL NST LINK SENSITIVITY POWER".split()
NUM, HEX = r"[-+]?(\d+\.?\d*|\.\d+)", r"0[xX][0-9A-Fa-f]+"
CLOCK = ("YEAR", "MONTH", "DAY", "HOUR", "MINUTE", "SECOND")
# value checks by the last word of the path (digits at its end dropped); other settings take any text
CHECKS = {"TESTER_MODE": "EDT|GWT|NST_TX|NST_RX|NST_MFG", "LOCK": "ON|OFF", "CLASS": "A|B|C",
          "MOVE_SCREEN": "LINK|POWER_TIME|POWER_CHANNEL|SENSITIVITY|REMOTE", "ACTIVATION": "OTAA|ABP",
          "CHECK_EUI": "YES|NO", "SET_TEST_MODE": "ON|OFF", "RX_GAIN": "HIGH|MEDIUM|LOW|LOWER",
          "SF": r"(SF)?([5-9]|1[0-2])", "BW": "125|250|500", "CH_MASK_": HEX + r"|\d+"}
CHECKS.update((k, NUM) for k in CLOCK + tuple(
    "FREQ TX_FREQ RX_FREQ MFG_FREQ TX_POW PATH_LOSS SYSCLK_OFFSET FREQ_OFFSET TIME_OFFSET RX_GAIN_WARNING_TO REPEAT_NUM "
    "PACKET_INTERVAL PAYLOAD_SIZE PREAMBLE_SIZE PER_CRITERIA POW_CRITERIA_UPPER POW_CRITERIA_LOWER TIME_OUT".split()))
CHECKS.update((k, HEX) for k in
              "APP_KEY NWK_KEY DEV_EUI APP_EUI JOIN_EUI DEV_ADDR APPS_KEY NWKS_KEY FNWKS_IKEY SNWKS_IKEY NWKS_EKEY".split())
DEFAULTS = {"TESTER_MODE": "EDT", "REMOTE:LOCK": "OFF", "RF:FREQ": "900.0", "RF:TX_POW": "-10.0", "RF:PATH_LOSS": "0.0",
            "RF:RX_GAIN": "MEDIUM", "RF:RX_AGC": "OFF", "RF:RX_GAIN_WARNING_TO": "60", "PROTOCOL:REGION": "EU868",
            "PROTOCOL:CLASS": "A", "PROTOCOL:ACTIVATION": "OTAA", "PROTOCOL:DEV_EUI": "0x0000000000000001",
            "NST:MFG:PER_CRITERIA": "0.1", "NST:MFG:POW_CRITERIA_UPPER": "14.0", "NST:MFG:POW_CRITERIA_LOWER": "-30.0"}
for _x in ("TX", "RX", "MFG"):
    DEFAULTS.update({"NST:%s:%s" % (_x, k): v for k, v in (("MODE", "LORA"), ("SF", "SF7"), ("BW", "125"), ("CR", "4/5"),
                     ("REPEAT_NUM", "50"), ("PACKET_INTERVAL", "0.05"), ("PAYLOAD_SIZE", "16"))})
SENS_SF12, DUT_FREQ_ERR, POW_PKTS, WAIT_DUT = -137.0, 250.0, 10, 1.0


def per_of(level, sf, bw):
    # packet error rate (%) of a receiver at level dBm
    sens = SENS_SF12 + 2.5 * (12 - sf) + 10 * math.log10(bw / 125.0)
    return 100.0 / (1.0 + math.exp(min(700.0, 2.2 + 2.0 * (level - sens))))


def got(k, per):
    # packet k (from 1) gets through: losses spread evenly over the packets
    q = 1.0 - per / 100.0
    return math.floor(k * q + 0.5) > math.floor((k - 1) * q + 0.5)


def spread(k):
    return ((k * 7) % 9 - 4) / 10.0


class Act:
    # one NST activity (TX = signal generator, RX = signal analyzer, MFG), advanced from the time since RUN
    def __init__(s, kind, t):
        g = lambda k: t.get("NST:%s:%s" % (kind, k))
        s.kind, s.t0, s.t1, s.k, s.stage = kind, time.monotonic(), None, 0, 0
        s.sf, s.bw, s.cr = int(re.sub(r"\D", "", g("SF"))), float(g("BW")), g("CR")
        s.n, s.iv = int(float(g("REPEAT_NUM"))), max(0.01, float(g("PACKET_INTERVAL")))
        s.freq, s.txp, s.loss = float(t.get("RF:FREQ")), float(t.get("RF:TX_POW")), float(t.get("RF:PATH_LOSS"))
        s.dut, s.dut_iv, s.eui = t.args.dut_power, t.args.dut_interval, t.get("PROTOCOL:DEV_EUI")
        s.crit = [float(t.get("NST:MFG:" + k)) for k in ("PER_CRITERIA", "POW_CRITERIA_LOWER", "POW_CRITERIA_UPPER")]
        s.per_dut = per_of(s.txp - s.loss, s.sf, s.bw)      # tester -> DUT
        s.per_rx = per_of(s.dut - s.loss, s.sf, s.bw)       # DUT -> tester
        s.sent = s.rcv = 0
        s.p, s.f = [], []

    def running(s):
        return s.t1 is None and not s.done()

    def elapsed(s):
        return (s.t1 if s.t1 is not None else time.monotonic()) - s.t0

    def done(s):
        e = s.elapsed()
        return e >= s.n * s.iv if s.kind == "TX" else s.kind == "MFG" and e >= WAIT_DUT + (s.n + POW_PKTS) * s.iv

    def line(s, tag, k, p, f, text):
        return "%s\t%d\t%d\t%d\t%.1f\t%.4f\t%s\t%s" % (tag, k, s.sf, s.bw, p, f, s.cr, text)

    def tick(s, out):
        e = s.elapsed()
        if s.kind == "TX":
            while s.k < min(s.n, int(e / s.iv) + 1):
                s.k += 1
                s.sent, s.rcv = s.k, s.rcv + got(s.k, s.per_dut)
                out.append(s.line("B", s.k, s.txp, s.freq, "TX %d/%d" % (s.k, s.n)))
            if s.done() and not s.stage:
                s.stage = 1
                out.append("C\tNST TX done: %d packets sent" % s.n)
        elif s.kind == "RX":
            while s.k < int(e / s.dut_iv):
                s.k += 1
                if got(s.k, s.per_rx):
                    s.p.append(s.dut - s.loss + spread(s.k))
                    s.f.append(s.freq + (DUT_FREQ_ERR + 10 * spread(s.k)) / 1e6)
                    out.append(s.line("G", s.k, s.p[-1], s.f[-1], "RX %d" % len(s.p)))
        else:
            s.sent = max(0, min(s.n, int((e - WAIT_DUT) / s.iv) + 1)) if e >= WAIT_DUT else 0
            s.rcv = sum(got(k, s.per_dut) for k in range(1, s.sent + 1))
            t_pow = WAIT_DUT + s.n * s.iv
            npow = max(0, min(POW_PKTS, int((e - t_pow) / s.iv) + 1)) if e >= t_pow else 0
            s.p = [s.dut - s.loss + spread(k) for k in range(1, npow + 1)]
            stage = 3 if s.done() else 2 if e >= t_pow else 1 if e >= WAIT_DUT else 0
            while s.stage < stage:
                s.stage += 1
                out.append(["C\tDUT %s found" % s.eui, "C\tPER %s %% (%d/%d)" % (s.per(), s.rcv, s.sent),
                            "C\tPOW %s dBm" % s.pow()][s.stage - 1])
            if s.stage == 3:
                s.stage = 4
                out.append("C\tPASS" if s.verdict() == "PASS" else "E\tFAIL")

    def verdict(s):
        ok = s.sent and s.p and float(s.per()) <= s.crit[0] and s.crit[1] <= float(s.pow()) <= s.crit[2]
        return "PASS" if ok else "FAIL"

    def per(s):
        return "%.1f" % (100.0 * (s.sent - s.rcv) / s.sent) if s.sent else "NA"

    def pow(s):
        return "%.2f" % (sum(s.p) / len(s.p)) if s.p else "NA"


class Link:
    # signalling with the DUT (EXEC:LINK:RUN); the MAC commands of a send go down after the next uplink, answered in the one after
    kind = "LINK"

    def __init__(s, t):
        s.t, s.t0, s.t1, s.k, s.idle, s.mac, s.sent = t, time.monotonic(), None, 0, 0, [], False

    def running(s):
        return s.t1 is None

    def line(s, colour, ul, cmd, text):
        t = s.t
        pow = t.args.dut_power - float(t.get("RF:PATH_LOSS")) if ul else float(t.get("RF:TX_POW"))
        raw = "%02X01000001%02X%04X" % ((0x40, 0x60)[not ul], ul, s.k)
        return "\t".join([colour, "UL" if ul else "DL", str(s.ch), "5", "7", "125", "%.1f" % pow,
                          "%.3f" % (s.k * t.args.dut_interval), "1", str(s.k), "1", "0", "0", "0", "0", "1", "O", "0", cmd, text, raw])

    def tick(s, out):
        while s.running() and s.k + s.idle < int((time.monotonic() - s.t0) / s.t.args.dut_interval):
            s.ch = s.t.ul_channel(s.k + 1)
            if s.ch is None:        # no channel free: the DUT defers the uplink by an interval
                s.idle += 1
                continue
            s.k += 1
            if s.k == 1:
                out += [s.line("G", 1, "JOIN_REQUEST", s.t.get("PROTOCOL:DEV_EUI")), s.line("G", 0, "JOIN_ACCEPT", "")]
            elif s.sent:
                ans = [re.sub("_REQ$", "", c) + "_ANS" for c in s.mac if c != "MAC_PAYLOAD"]
                out.append(s.line("B", 1, (ans or [""])[0], " ".join(ans)))
                s.mac, s.sent = [], False
            else:
                out.append(s.line("K", 1, "UNCONFIRMED_DATA_UP", ""))
                if s.mac:
                    out.append(s.line("R", 0, s.mac[0], " ".join(s.mac)))
                    s.sent = True


class Tester:
    def __init__(s, args):
        s.args, s.log, s.ofs = args, [], 0.0
        s.reset()

    def reset(s):
        s.set, s.acts, s.msgs, s.saved = {}, {}, collections.deque(maxlen=1000), {}

    def get(s, key):
        return s.set.get(key, DEFAULTS.get(key))

    def ul_channel(s, k):
        # channel of the DUT's k-th uplink, None when it defers it (listen before talk: tester_lbt.py)
        return k % 3

    def clock(s):
        return datetime.datetime.now() + datetime.timedelta(seconds=s.ofs)

    def set_clock(s, dt):
        s.ofs = (dt - datetime.datetime.now()).total_seconds()

    def handle(s, line):
        head, _, val = line.strip().partition(" ")
        head, val, q = head.upper(), val.strip(), head.endswith("?")
        if not head.startswith("READ:INFO:REMOTE"):
            s.log = (s.log + [s.clock().strftime("%Y-%m-%d %H:%M:%S") + "\t" + line.strip()])[-2000:]
        for a in s.acts.values():
            a.tick(s.msgs)
        if head.startswith("*"):
            return {"*IDN?": lambda: "%s,%s,%s" % (s.args.model, s.args.version, s.args.serial),
                    "*RST": lambda: s.reset() or "ACK",
                    "*SAVE": lambda: s.saved.update({val: dict(s.set)}) or "ACK" if val.isdigit() else "NAK"
                    }.get(head, lambda: "NAK")()
        verb, _, path = head.rstrip("?").partition(":")
        if verb == "INFO":
            path = "INFO:" + path
        if verb not in ("CONF", "READ", "EXEC", "INFO") or (verb == "READ") != q and verb != "INFO":
            return "NAK"
        fam = path.split(":")[0]
        h = getattr(s, "fam_" + fam.lower(), None) if fam.isidentifier() else None
        if h is None and fam in CONF_FAMILIES:
            h = s.settings
        return h(verb, path, val) if h else "NAK"

    def settings(s, verb, key, val):
        if verb == "CONF":
            chk = CHECKS.get(re.sub(r"\d+$", "", key.split(":")[-1]))
            if not val or chk and not re.fullmatch(chk, val, re.I):
                return "NAK"
            s.set[key] = val
            return "ACK"
        v = s.get(key) if verb == "READ" else None
        return v if v is not None else "NAK"

    def fam_system(s, verb, key, val):
        w = key.split(":", 1)[1] if ":" in key else ""
        if verb != "READ":
            return "NAK"
        if w.startswith("OPTION_") and w[7:] in OPTIONS:
            return "YES" if w[7:] in s.args.options.upper().split(",") else "NO"
        return {"SERIAL_NUM": s.args.serial, "SW_VERSION": s.args.version}.get(w, "NAK")

    def fam_protocol(s, verb, key, val):
        w = key.split(":")[-1]
        if verb == "CONF" and w in CLOCK and re.fullmatch(NUM, val):
            c = s.clock()
            try:
                s.set_clock(c.replace(**{w.lower(): int(float(val))}))
            except ValueError:
                return "NAK"
        return s.settings(verb, key, val)

    def rx_level(s):
        # level at the tester's receiver while it receives from the DUT
        a = next((a for a in s.acts.values() if a.running()), None)
        if a and (a.kind == "RX" or a.kind == "MFG" and a.stage == 2):
            return a.dut - a.loss

    def gain_for(s, level):
        if level < -40:
            return "HIGH"
        if level < -15:
            return "MEDIUM"
        return "LOW" if "5020A" in s.args.model or level <= 10 else "LOWER"

    def fam_rf(s, verb, key, val):
        lvl, agc = s.rx_level(), s.get("RF:RX_AGC").upper() in ("ON", "AUTO")
        if key == "RF:RX_GAIN" and verb == "READ":
            return s.gain_for(lvl) if agc and lvl is not None else s.get(key).upper()
        if key == "RF:RX_GAIN_WARNING" and verb == "READ":
            return "ON" if not agc and lvl is not None and s.gain_for(lvl) != s.get("RF:RX_GAIN").upper() else "OFF"
        if key.startswith("RF:MEASURED_FREQ") and verb == "READ":
            f = s.acts["RX"].f if "RX" in s.acts else []
            fn = {"RF:MEASURED_FREQ": lambda: f[-1], "RF:MEASURED_FREQ_MIN": lambda: min(f),
                  "RF:MEASURED_FREQ_MAX": lambda: max(f), "RF:MEASURED_FREQ_AVG": lambda: sum(f) / len(f)}.get(key)
            return "NAK" if fn is None else "%.6f" % fn() if f else "NA"
        return s.settings(verb, key, val)

    def fam_nst(s, verb, key, val):
        p = key.split(":")
        if key == "NST:LINK_MSG" and verb == "READ":
            return s.msgs.popleft() if s.msgs else "NA"
        if len(p) != 3 or p[1] not in ("TX", "RX", "MFG") or verb == "CONF":
            return s.settings(verb, key, val)
        kind, w, a = p[1], p[2], s.acts.get(p[1])
        if verb == "EXEC":
            if w == "RUN" or (w == "CLEAR" and a and a.running()):
                for o in s.acts.values():
                    o.t1 = o.t1 if o.t1 is not None else time.monotonic()
                s.acts[kind] = Act(kind, s)
                s.set["TESTER_MODE"] = "NST_" + kind
            elif w == "STOP":
                if a and a.t1 is None:
                    a.t1 = time.monotonic()
            elif w == "CLEAR":
                s.acts.pop(kind, None)
            else:
                return "NAK"
            return "ACK"
        if w == "STATUS":
            if kind != "MFG":
                return "RUNNING" if a and a.running() else "IDLE"
            if not a or a.t1 is not None:
                return "IDLE"
            return ("WAIT_DUT", "PER_TEST", "POW_TEST")[a.stage] if a.stage < 3 else a.verdict()
        p = a.p if a else []
        reads = {"TX:NUM": lambda: str(a.sent if a else 0), "TX:RCV_NUM": lambda: str(a.rcv if a else 0),
                 "RX:POW_NUM": lambda: str(len(p)),
                 "RX:POW_MIN": lambda: "%.2f" % min(p) if p else "NA", "RX:POW_MAX": lambda: "%.2f" % max(p) if p else "NA",
                 "RX:POW_AVG": lambda: a.pow() if a else "NA", "MFG:PER": lambda: a.per() if a else "NA",
                 "MFG:POW": lambda: a.pow() if a else "NA", "MFG:DUT_INFO": lambda: a.eui if a and a.stage else "NA"}
        fn = reads.get(kind + ":" + w)
        return fn() if fn else s.settings(verb, key, val)

    def fam_link(s, verb, key, val):
        a = s.acts.get("LINK")
        on = a is not None and a.running()
        if verb == "EXEC":
            if key == "LINK:MSG_RESET":
                s.msgs.clear()
            elif key == "LINK:RUN":
                s.acts["LINK"] = Link(s)
            elif key == "LINK:STOP" and on:
                a.t1, a.mac = time.monotonic(), []
            elif key == "LINK:MAC_SEND":
                cmds = sorted(k for k in s.set if re.fullmatch(r"LINK:MAC_CMD_\d+", k))
                if not on or not cmds:
                    return "NAK"
                a.mac = [s.set.pop(k) for k in cmds]
            return "ACK" if key in ("LINK:MSG_RESET", "LINK:STOP", "LINK:RUN", "LINK:MAC_SEND") else "NAK"
        if verb == "READ":
            return {"LINK:MSG": lambda: s.msgs.popleft() if s.msgs else "NA",
                    "LINK:STATUS": lambda: "RUNNING" if on else "STOPPED",
                    "LINK:ACTIVATION_STATUS": lambda: "YES" if a and a.k else "NO",
                    "LINK:MAC_SEND_STATUS": lambda: "BUSY" if on and a.mac else "IDLE"}.get(key, lambda: s.settings(verb, key, val))()
        return s.settings(verb, key, val)

    def fam_info(s, verb, key, val):
        if verb == "EXEC" and key == "INFO:REMOTE_CLEAR":
            s.log = []
            return "ACK"
        if verb == "READ" and key == "INFO:REMOTE_NUM":
            return str(len(s.log))
        if verb == "READ" and key == "INFO:REMOTE_CMD":
            return s.log[int(val)] if val.isdigit() and int(val) < len(s.log) else "NA"
        if verb == "INFO" and key == "INFO:SYS_TIME":
            if not val:
                return s.clock().strftime("%Y-%m-%d %H:%M:%S")
            try:
                s.set_clock(datetime.datetime(*map(int, re.findall(r"\d+", val)[:6])))
            except (TypeError, ValueError):
                return "NAK"
            return "ACK"
        return "NAK"


def load_families():
    # each tester_<area>.py beside this file adds the command families of one area: its fam_<family>(s, verb, key, val)
    # functions become Tester methods (they reach this file's helpers through `import __main__`); its add_args(parser) and
    # start(tester), when it has them, add its options and start what it runs beside the tester
    import glob, importlib.util, os
    mods = []
    for f in sorted(glob.glob(os.path.join(os.path.dirname(os.path.abspath(__file__)), "tester_*.py"))):
        spec = importlib.util.spec_from_file_location(os.path.basename(f)[:-3], f)
        m = importlib.util.module_from_spec(spec)
        spec.loader.exec_module(m)
        mods.append(m)
        for k, v in vars(m).items():
            if k.startswith("fam_") and callable(v):
                setattr(Tester, k, v)
    return mods


def main():
    mods = load_families()
    ap = argparse.ArgumentParser(description="RWC5020A/RWC5020x tester stand-in (UDP on 127.0.0.1)")
    ap.add_argument("--host", default="127.0.0.1", help="loopback address to serve on")
    ap.add_argument("--port", type=int, default=5001, help="UDP port (Module1.RwcPortNumber)")
    ap.add_argument("--model", default="RWC5020A")
    ap.add_argument("--version", default="2.01")
    ap.add_argument("--serial", default="0x0000001")
    ap.add_argument("--options", default=",".join(OPTIONS), help="licensed options, comma separated")
    ap.add_argument("--dut-power", type=float, default=10.0, help="TX power of the simulated device, dBm")
    ap.add_argument("--dut-interval", type=float, default=1.0, help="uplink interval of the simulated device, s")
    ap.add_argument("--verbose", action="store_true", help="log commands and answers to stderr")
    for m in mods:
        getattr(m, "add_args", lambda ap: None)(ap)
    args = ap.parse_args()
    t = Tester(args)
    for m in mods:
        getattr(m, "start", lambda t: None)(t)
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind((args.host, args.port))
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    try:
        while True:
            data, peer = sock.recvfrom(65535)
            for line in [l for l in data.decode("ascii", "replace").splitlines() if l.strip()] or [""]:
                ans = t.handle(line) if line else "NAK"
                if args.verbose:
                    print("%s <- %s -> %s" % (peer, line.strip(), ans), file=sys.stderr)
                sock.sendto((ans + "\n").encode("ascii", "replace"), peer)
    except KeyboardInterrupt:
        pass
    finally:
        sock.close()


if __name__ == "__main__":
    main()
