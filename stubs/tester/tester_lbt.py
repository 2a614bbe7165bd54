# Stand-in for the RWC2020A interferer in the LBT test (driven through the tester) and for the DUT's listen before talk.
#   CONF:RWC2020:CH_POW <ch 0-7> <dBm>|OFF sets the interferer on uplink channel ch of the link (tester_gw.py's tones 0|1 are
#   channels 0|1); it reaches the DUT at CH_POW - PATH_LOSS while RF_OUT is ON. READ:RWC2020:CONNECTED? YES, NO with --no-rwc2020.
#   The DUT hops its uplinks (EXEC:LINK:RUN; the CH field of the link lines) over the 8 channels: before each it listens and
#   takes the next channel whose interferer is at or below its threshold --dut-lbt-threshold (-80 dBm, as KR920/AS923 ask);
#   with none free it defers the uplink by an interval.
import __main__ as t
import re

gw_rwc2020 = t.Tester.fam_rwc2020   # tester_gw.py's, loaded before this file


def fam_rwc2020(s, verb, key, val):
    if verb == "READ" and key == "RWC2020:CONNECTED":
        return "NO" if s.args.no_rwc2020 else "YES"
    if verb == "CONF" and key == "RWC2020:CH_POW":
        if not re.fullmatch(r"[0-7] +(%s|OFF)" % t.NUM, val, re.I):
            return "NAK"
        s.set[key + val[0]] = val[1:].strip().upper()
        return "ACK"
    return gw_rwc2020(s, verb, key, val)


def level_at_dut(s, ch):
    p = s.get("RWC2020:CH_POW%d" % ch)
    if s.get("RWC2020:RF_OUT") != "ON" or p in (None, "OFF"):
        return -999.0
    return float(p) - float(s.get("RWC2020:PATH_LOSS"))


def ul_channel(s, k):
    return next((c % 8 for c in range(k, k + 8) if level_at_dut(s, c % 8) <= s.args.dut_lbt_threshold), None)


t.Tester.ul_channel = ul_channel


def add_args(ap):
    ap.add_argument("--no-rwc2020", action="store_true", help="report the RWC2020A absent")
    ap.add_argument("--dut-lbt-threshold", type=float, default=-80.0, help="LBT threshold of the simulated device, dBm")
