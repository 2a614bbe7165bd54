# Stand-in for the tester's end-device performance tests: the downlink sensitivity sweep (SENSITIVITY) and the uplink
# TX power measurement (POWER), both with the simulated DUT once it has joined (EXEC:LINK:RUN), one packet per --dut-interval.
#   SENSITIVITY: NUM_POW levels from START_POW down by STEP_POW, PACKET_NUM downlinks each at TARGET_DR (DR -> SF/BW of
#                PROTOCOL:REGION, US/AU DR8-13 at 500 kHz); the DUT gets level - RF:PATH_LOSS, PER by tester.py per_of.
#                LEVEL? is the lowest level reached from the start with every PER <= TARGET_PER (%).
#   POWER:       MODE <n> = TX power index n (LinkADRReq): the DUT sends --dut-power - 2n dBm; SCENARIO CERTI_CW: CW at CW_POW
#                dBm (at most --dut-power). PKT_NUM uplinks measured at DUT power - RF:PATH_LOSS; CLEAR_DATA drops them.
#   EXEC:SENSITIVITY|POWER:RUN NAK unless the DUT has joined; STOP ends the run. Answer formats: tester.py header.
import __main__ as t
import time

t.CHECKS.update({k: t.NUM for k in "START_POW STEP_POW NUM_POW PACKET_NUM TARGET_PER TARGET_DR PKT_NUM CW_POW".split()})
t.CHECKS.update({"DOWNLINK_SLOT": "RX1|RX2|PING|RXC", "TARGET_CH_MASK": t.HEX + r"|\d+"})
t.DEFAULTS.update({"SENSITIVITY:START_POW": "-100", "SENSITIVITY:STEP_POW": "1", "SENSITIVITY:NUM_POW": "10",
                   "SENSITIVITY:PACKET_NUM": "60", "SENSITIVITY:TARGET_PER": "0.1", "SENSITIVITY:TARGET_DR": "0",
                   "POWER:SCENARIO": "NORMAL_UL", "POWER:PKT_NUM": "10", "POWER:MODE": "0", "POWER:CW_POW": "14"})


class Run:
    # one sweep or power measurement; packet k (from 1) is done at k x --dut-interval after RUN
    def __init__(s, tst, kind, n):
        s.kind, s.n, s.t0, s.t1, s.iv = kind, n, time.monotonic(), None, tst.args.dut_interval
        s.loss = float(tst.get("RF:PATH_LOSS"))

    def done(s):
        return min(s.n, int(((s.t1 or time.monotonic()) - s.t0) / s.iv))

    def running(s):
        return s.t1 is None and s.done() < s.n

    def tick(s, out):
        pass


def joined(s):
    lk = s.acts.get("LINK")
    return lk is not None and lk.running() and lk.k > 0


def run(s, verb, key, kind, make):
    a = s.acts.get(kind)
    if verb != "EXEC":
        return None
    w = key.split(":")[-1]
    if w == "RUN" and joined(s):
        s.acts[kind] = make()
    elif w == "STOP" and a and a.t1 is None:
        a.t1 = time.monotonic()
    elif w == "CLEAR_DATA" and kind == "POW":
        s.acts.pop(kind, None)
    elif w != "STOP":
        return "NAK"
    return "ACK"


def fam_sensitivity(s, verb, key, val):
    g = lambda k: float(s.get("SENSITIVITY:" + k))

    def make():
        a = Run(s, "SENS", int(g("NUM_POW")) * int(g("PACKET_NUM")))
        dr, wide = int(g("TARGET_DR")), s.get("PROTOCOL:REGION")[:2] in ("US", "AU")
        sf, bw = (20 - dr, 500.0) if wide and dr >= 8 else (7, 250.0) if dr == 6 and not wide else (12 - dr, 125.0)
        a.lv = [g("START_POW") - i * g("STEP_POW") for i in range(int(g("NUM_POW")))]
        a.pkt, a.target = int(g("PACKET_NUM")), g("TARGET_PER")
        a.per = [100.0 * sum(not t.got(k, t.per_of(l - a.loss, sf, bw)) for k in range(1, a.pkt + 1)) / a.pkt for l in a.lv]
        return a

    r = run(s, verb, key, "SENS", make)
    if r or verb != "READ":
        return r or s.settings(verb, key, val)
    a, w = s.acts.get("SENS"), key.split(":")[-1]
    per, ok = a.per[:a.done() // a.pkt] if a else [], []
    for l, p in zip(a.lv if a else [], per):
        if p > a.target:
            break
        ok.append(l)
    return {"STATUS": lambda: "RUNNING" if a and a.running() else "IDLE",
            "PROGRESS": lambda: str(100 * a.done() // a.n if a else 0),
            "PER": lambda: ",".join("%.1f" % p for p in per) or "NA",
            "LEVEL": lambda: "%.1f" % ok[-1] if ok else "NA"}.get(w, lambda: s.settings(verb, key, val))()


def fam_power(s, verb, key, val):
    g = lambda k: float(s.get("POWER:" + k))

    def make():
        a = Run(s, "POW", int(g("PKT_NUM")))
        cw = s.get("POWER:SCENARIO") == "CERTI_CW"
        a.pow = min(g("CW_POW"), s.args.dut_power) if cw else s.args.dut_power - 2 * g("MODE")
        return a

    r = run(s, verb, key, "POW", make)
    if r or verb != "READ" or not key.startswith("POWER:ALL:"):
        return r or s.settings(verb, key, val)
    a = s.acts.get("POW")
    p = [a.pow - a.loss + t.spread(k) for k in range(1, a.done() + 1)] if a else []
    fn = {"AVG": lambda: sum(p) / len(p), "MIN": lambda: min(p), "MAX": lambda: max(p)}.get(key.split(":")[-1])
    return str(len(p)) if key.endswith("NUM") else "NAK" if fn is None else "%.2f" % fn() if p else "NA"
