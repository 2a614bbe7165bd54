# Stand-in for the tester's FUOTA test (RWC5020x FUOTA): it takes the firmware .bin, cuts it into fragments as set by
# CONF:LINK:FRAG_*, sends them to the simulated DUT on the multicast session of CONF:LINK:MC_*, and tells whether the DUT
# rebuilt the file from NB_FRAG fragments less FRAG_PADDING bytes (it misses fragments lost on the air or too long for MC_DR).
import __main__ as t
import re, time, zlib

t.CHECKS.update({k: t.NUM for k in "FRAG_SIZE NB_FRAG FRAG_PADDING MC_FREQ MC_INTERVAL APP_TIME_PERIOD".split()})
t.CHECKS.update({"FM_REBOOT_" + k: t.NUM for k in t.CLOCK})
t.CHECKS.update({"FRAG_INDEX": "[0-3]", "MC_GROUP_ID": "[0-3]", "FRAG_ALGO": "0", "MC_DR": r"DR\d+(_\w+)?",
                 "MC_KEY": "0[xX][0-9A-Fa-f]{32}", "FRAG_DESCRIPTOR": t.HEX, "MC_ADDR": t.HEX, "FM_DEL_FW_VER": t.HEX,
                 "FM_REBOOT_CD": t.HEX + r"|\d+", "FM_REBOOT_TIME_MODE": "TIME|ASAP|CANCEL"})
MAX_PL = {12: 51, 11: 51, 10: 51, 9: 115, 8: 222, 7: 222}     # max application payload by SF; a FragDataBlock adds 3 bytes


class Fuota:
    kind = "FUOTA"

    def __init__(s, tst, data):
        g = lambda k: float(tst.get("LINK:" + k) or 0)
        dr = tst.get("LINK:MC_DR") or "DR0_SF12BW125"
        m = re.search(r"SF(\d+)BW(\d+)", dr)
        s.sf, s.bw = (int(m.group(1)), float(m.group(2))) if m else (7, 250.0)
        s.dr, s.t0, s.t1, s.k, s.res = dr.split("_")[0], time.monotonic(), None, 0, None
        s.bin, s.sz, s.nb, s.pad = data, int(g("FRAG_SIZE")), int(g("NB_FRAG")), int(g("FRAG_PADDING"))
        s.iv, s.freq, s.pow = max(0.01, g("MC_INTERVAL")), g("MC_FREQ"), float(tst.get("RF:TX_POW"))
        s.per = t.per_of(s.pow - float(tst.get("RF:PATH_LOSS")), s.sf, s.bw)
        s.n = -(-len(s.bin) // max(1, s.sz))
        s.got = {}

    def running(s):
        return s.t1 is None and s.k < s.n

    def progress(s):
        return str(100 * s.k // s.n)

    def tick(s, out):
        e = (s.t1 if s.t1 is not None else time.monotonic()) - s.t0
        while s.k < min(s.n, int(e / s.iv) + 1):
            s.k += 1
            if t.got(s.k, s.per) and s.sz + 3 <= MAX_PL.get(s.sf, 222):
                s.got[s.k] = s.bin[(s.k - 1) * s.sz:s.k * s.sz].ljust(s.sz, b"\0")
            out.append("B\t%d\t%d\t%d\t%.1f\t%.4f\t4/5\tFragDataBlock %d/%d" % (s.k, s.sf, s.bw, s.pow, s.freq, s.k, s.n))
        if s.res is None and not s.running():
            img = b"".join(s.got.get(k, b"") for k in range(1, s.nb + 1))[:s.nb * s.sz - s.pad]
            miss, fit = s.nb - len([k for k in s.got if k <= s.nb]), MAX_PL.get(s.sf, 222)
            why = [w for c, w in ((s.k < s.n, "stopped at fragment %d/%d" % (s.k, s.n)),
                                  (s.sz + 3 > fit, "fragment of %d+3 bytes exceeds the %d byte payload of %s" % (s.sz, fit, s.dr)),
                                  (miss, "DUT missed %d of %d fragments" % (miss, s.nb)),
                                  (img != s.bin, "DUT image of %d bytes differs from the %d byte file" % (len(img), len(s.bin))))
                   if c]
            s.res = "FAIL" if why else "PASS"
            out.append("E\t" + why[0] if why else "C\tDUT rebuilt %d bytes, CRC32 0x%08X" % (len(img), zlib.crc32(img)))


def fam_fuota(s, verb, key, val):
    # CONF:FUOTA:BIN_SIZE <bytes>, then CONF:FUOTA:BIN_DATA <offset> <hex> in order; EXEC:FUOTA:RUN|STOP
    a, w, b = s.acts.get("FUOTA"), key.split(":")[-1], s.set.get("FUOTA:BIN", b"")
    if verb == "CONF" and w == "BIN_SIZE" and val.isdigit():
        s.set.update({"FUOTA:BIN": bytearray(), "FUOTA:BIN_SIZE": int(val)})
    elif verb == "CONF" and w == "BIN_DATA" and re.fullmatch(r"\d+ ([0-9A-Fa-f]{2})+", val):
        ofs, data = val.split()
        if int(ofs) != len(b) or len(b) + len(data) // 2 > s.set.get("FUOTA:BIN_SIZE", 0):
            return "NAK"
        b += bytes.fromhex(data)
    elif verb == "EXEC" and w == "RUN" and b and len(b) == s.set["FUOTA:BIN_SIZE"]:
        s.acts["FUOTA"] = Fuota(s, bytes(b))
    elif verb == "EXEC" and w == "STOP":
        if a and a.t1 is None:
            a.t1 = time.monotonic()
            a.tick(s.msgs)
    elif verb == "READ" and w in ("STATUS", "PROGRESS", "RESULT"):
        return {"STATUS": "RUNNING" if a and a.running() else "IDLE", "PROGRESS": a.progress() if a else "0",
                "RESULT": a.res or "NA" if a else "NA"}[w]
    else:
        return "NAK"
    return "ACK"
