# Stand-in for the certification test items of the RWC5020x tester (CERT family of its remote interface), loaded by tester.py.
# An item runs a few uplink/downlink exchanges with the simulated DUT; it passes when every frame gets through
# (DUT power - RF:PATH_LOSS at the tester, RF:TX_POW - loss at the DUT). A receive PER item is one whose CONF:CERT:TX_POW was
# set since the last item: CERT:PACKET_NUM downlinks at that power (SF7/125 kHz), PASS when the PER <= CERT:TARGET_PER (ratio).
import time
import __main__ as t

FRAME, PKT = 0.15, 0.01


class Item:
    kind = "CERT"

    def __init__(s, tester, name):
        g, cfg = tester.get, tester.set
        s.name, s.t0, s.t1, s.k, s.ctrl, s.lost = name, time.monotonic(), None, 0, ["RESET_DEVICE"], 0
        s.loss, s.dut, s.txp = float(g("RF:PATH_LOSS")), tester.args.dut_power, float(g("RF:TX_POW"))
        s.pow = cfg.pop("CERT:TX_POW", None)
        s.n = int(float(g("CERT:PACKET_NUM") or 60)) if s.pow else 4
        s.target = float(g("CERT:TARGET_PER") or 0.05)
        s.per = t.per_of(float(s.pow or 0) - s.loss, 7, 125) if s.pow else 0
        s.dur = s.n * (PKT if s.pow else FRAME)

    def running(s):
        return s.t1 is None and time.monotonic() - s.t0 < s.dur

    def line(s, colour, ul, pw, cmd):
        return "\t".join([colour, "UL" if ul else "DL", str(s.k % 3), "5", "7", "125", "%.1f" % pw, "%.3f" % (s.k * s.dur / s.n), "1",
                          str(s.k), "0", "0", "0", "0", "0", "224", "C", "0", cmd, "%d/%d" % (s.k, s.n), "%08X" % s.k])

    def tick(s, out):
        if s.k == 0 and s.t1 is None:
            out.append("C\t%s START" % s.name)
        while s.t1 is None and s.k < min(s.n, int((time.monotonic() - s.t0) / (s.dur / s.n)) + 1):
            s.k += 1
            ul = not s.pow and s.k % 2
            ok = t.got(s.k, s.per if s.pow else t.per_of((s.dut if ul else s.txp) - s.loss, 7, 125))
            s.lost += not ok
            out.append(s.line("GB"[not ul] if ok else "R", ul, float(s.pow or 0) if s.pow else s.dut - s.loss if ul else s.txp,
                              "TEST_FRAME" if ok else "LOST"))
            if s.k == s.n:
                out.append(s.verdict().replace("PASS", "C\tPASS").replace("FAIL", "E\tFAIL"))

    def verdict(s):
        if s.pow:
            per = float(s.lost) / s.n
            return "PASS" if per <= s.target else "FAIL\tPER %.3f > %.3f" % (per, s.target)
        return "PASS" if not s.lost else "FAIL\t%d of %d frames lost" % (s.lost, s.n)


def fam_cert(s, verb, key, val):
    # EXEC:CERT:ITEM <name> runs an item, EXEC:CERT:ITEM_STOP ends it; READ:CERT:ITEM_RESULT? TESTING | PASS | FAIL\t<reason> |
    # STOPPED | IDLE; READ:CERT:DUT_CTRL? the next DUT control request of the item (RESET_DEVICE at its start), NONE when none
    a = s.acts.get("CERT")
    if verb == "EXEC" and key == "CERT:ITEM" and val:
        s.acts["CERT"] = Item(s, val)
        return "ACK"
    if verb == "EXEC" and key == "CERT:ITEM_STOP":
        if a and a.running():
            a.t1 = time.monotonic()
        return "ACK"
    if verb == "READ" and key == "CERT:ITEM_RESULT":
        return "IDLE" if not a else "STOPPED" if a.t1 else "TESTING" if a.running() or a.k < a.n else a.verdict()
    if verb == "READ" and key == "CERT:DUT_CTRL":
        return a.ctrl.pop(0) if a and a.ctrl else "NONE"
    return s.settings(verb, key, val) if verb != "EXEC" else "NAK"
