# Stand-in for the gateway under test: an EU868 LoRa gateway running the Semtech UDP packet forwarder (protocol v2),
# started with --gw-port (the program's gateway listener port, TB_GW_HOST_PORT, on 127.0.0.1); also the RWC2020A interferer.
#   PULL_DATA every PULL_S s; PUSH_DATA {"rxpk":[...]} for each packet of the tester's NST TX the gateway receives: the
#   level at the gateway (RF:TX_POW - RF:PATH_LOSS at its run) against a sensitivity of GW_SENS_SF12 dBm at SF12/125 kHz
#   (2.5 dB less per SF, +3 dB per BW doubling), the carrier within BW/4 of one of CHANNELS (rxpk freq), and the RWC2020A
#   tones; rssi / rssis / lsnr from the level, the noise floor and spread; losses spread evenly (tester.py got).
#   PULL_RESP {"txpk":...} -> TX_ACK {"txpk_ack":{"error":"NONE" | "TX_FREQ" (outside 863-870 MHz) | "TX_POWER" (> 27 dBm)}};
#   the txpk is then on the air: an NST RX of the tester tuned to it (freq, SF, BW) measures powe - its RF:PATH_LOSS.
#   RWC2020A: CONF:RWC2020:OP_MODE SINGLE_TONE|DUAL_TONE, FREQUENCY (single tone), FREQ1 + FREQ2_OFFSET (two tones) MHz,
#   CH_POW <tone 0|1> <dBm>, PATH_LOSS, RF_OUT ON|OFF; READ:RWC2020:CONNECTED? YES and the READ twins of the settings.
#   A tone leaves the packet a margin of C/I - SNR floor of the SF + its offset rejection; two tones add their
#   third-order products 2f1-f2, 2f2-f1 (input IP3 IIP3 dBm).
import __main__ as t
import base64, datetime, json, math, socket, threading, time

GW_SENS_SF12, NOISE_FIG, IIP3, PULL_S = -139.0, 6.0, -10.0, 1.0
CHANNELS = (867.1, 867.3, 867.5, 867.7, 867.9, 868.1, 868.3, 868.5)
EUI = bytes.fromhex("AA555A0000000101")

t.CHECKS.update({"OP_MODE": "SINGLE_TONE|DUAL_TONE", "RF_OUT": "ON|OFF", "FREQUENCY": t.NUM, "FREQ2_OFFSET": t.NUM, "CH_POW": t.NUM})
t.DEFAULTS.update({"RWC2020:OP_MODE": "SINGLE_TONE", "RWC2020:RF_OUT": "OFF", "RWC2020:FREQUENCY": "868.0", "RWC2020:FREQ1": "868.0",
                   "RWC2020:FREQ2_OFFSET": "0.2", "RWC2020:CH_POW0": "-100", "RWC2020:CH_POW1": "-100", "RWC2020:PATH_LOSS": "0.0"})


def fam_rwc2020(s, verb, key, val):
    if verb == "READ" and key == "RWC2020:CONNECTED":
        return "YES"
    if verb == "CONF" and key == "RWC2020:CH_POW":
        ch, _, val = val.partition(" ")
        if ch not in ("0", "1"):
            return "NAK"
        key += ch
    return s.settings(verb, key, val.strip())


def margin_of_tones(s, a, level):
    # dB the RWC2020A tones leave a packet of a at level dBm
    g = lambda k: -999.0 if s.get("RWC2020:" + k) == "OFF" else float(s.get("RWC2020:" + k))
    if s.get("RWC2020:RF_OUT") != "ON":
        return 99.0
    if s.get("RWC2020:OP_MODE") == "DUAL_TONE":
        (f1, p1), (f2, p2) = tones = [(g("FREQ1"), g("CH_POW0") - g("PATH_LOSS")), (g("FREQ1") + g("FREQ2_OFFSET"), g("CH_POW1") - g("PATH_LOSS"))]
        tones += [(2 * f1 - f2, 2 * p1 + p2 - 2 * IIP3), (2 * f2 - f1, p1 + 2 * p2 - 2 * IIP3)]
    else:
        tones = [(g("FREQUENCY"), g("CH_POW0") - g("PATH_LOSS"))]
    floor, m = -7.5 - 2.5 * (a.sf - 7), 99.0
    for f, p in tones:
        df = abs(f - a.freq) * 1e3
        m = min(m, level - p - floor + (0.0 if df <= a.bw / 2 else min(90.0, 40.0 + 20 * math.log10(df / a.bw))))
    return m


class Forwarder:
    def __init__(f, s):
        f.s, f.act, f.k, f.tok = s, None, 0, 0
        f.sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        f.sock.bind(("127.0.0.1", 0))
        f.sock.settimeout(0.01)

    def send(f, ident, body=b"", tok=None):
        f.tok = (f.tok + 1) & 0xFFFF
        try:
            f.sock.sendto(bytes([2]) + (tok or f.tok.to_bytes(2, "big")) + bytes([ident]) + EUI + body, ("127.0.0.1", f.s.args.gw_port))
        except OSError:
            pass

    def run(f):
        pull = 0.0
        while True:
            if time.monotonic() - pull >= PULL_S:
                f.send(2)
                pull = time.monotonic()
            try:
                data = f.sock.recv(65535)
                if len(data) > 4 and data[3] == 3:
                    ack = {"txpk_ack": {"error": f.transmit(json.loads(data[4:])["txpk"])}}
                    f.send(5, json.dumps(ack).encode(), data[1:3])
            except (OSError, ValueError, KeyError):
                pass
            f.hear()

    def transmit(f, tx):
        # a downlink on the air, measured by a running NST RX of the tester tuned to it
        if not 863.0 <= tx["freq"] <= 870.0:
            return "TX_FREQ"
        if tx["powe"] > 27:
            return "TX_POWER"
        a = f.s.acts.get("RX")
        if a and a.running() and abs(a.freq - tx["freq"]) * 1e3 < a.bw / 2 and tx["datr"] == "SF%dBW%d" % (a.sf, a.bw):
            a.dut_iv = float("inf")     # the gateway, not the simulated end device, is on the air
            a.p.append(tx["powe"] - 0.05 * (tx["powe"] - 14) - a.loss + t.spread(len(a.p) + 1))
            a.f.append(tx["freq"] * (1 + 0.5e-6))
        return "NONE"

    def hear(f):
        # the packets the tester's NST TX has sent since the last look; a new run after the previous one's last packets
        a = f.s.acts.get("TX")
        for b in ([f.act] if f.act not in (None, a) else []) + ([a] if a else []):
            if b is not f.act:
                f.act, f.k = b, 0
            while f.k < min(b.n, int(b.elapsed() / b.iv) + 1):
                f.k += 1
                f.receive(b, f.k)

    def receive(f, a, k):
        level = a.txp - a.loss
        ch = min(CHANNELS, key=lambda c: abs(c - a.freq))
        m = level - GW_SENS_SF12 - 2.5 * (12 - a.sf) - 10 * math.log10(a.bw / 125.0) if abs(a.freq - ch) * 1e3 <= a.bw / 4 else -99.0
        if not t.got(k, 100.0 / (1.0 + math.exp(min(700.0, 2.2 + 2.0 * min(m, margin_of_tones(f.s, a, level)))))):
            return
        noise = -174.0 + 10 * math.log10(a.bw * 1e3) + NOISE_FIG
        snr = min(10.0, level - noise) + t.spread(k)
        rssi = 10 * math.log10(10 ** (level / 10) + 10 ** (noise / 10)) + t.spread(k)
        size = int(float(f.s.get("NST:TX:PAYLOAD_SIZE")))
        rx = {"time": datetime.datetime.utcnow().isoformat() + "Z", "tmst": int(time.monotonic() * 1e6) & 0xFFFFFFFF,
              "chan": CHANNELS.index(ch), "rfch": 0, "freq": ch, "stat": 1, "modu": "LORA", "datr": "SF%dBW%d" % (a.sf, a.bw),
              "codr": a.cr, "rssi": round(rssi), "rssis": round(rssi + min(snr, 0.0)), "lsnr": round(snr, 1), "size": size,
              "data": base64.b64encode(bytes(size)).decode()}
        f.send(0, json.dumps({"rxpk": [rx]}).encode())


def add_args(ap):
    ap.add_argument("--gw-port", type=int, help="the program's gateway listener port (TB_GW_HOST_PORT): starts the gateway")


def start(s):
    if s.args.gw_port:
        threading.Thread(target=Forwarder(s).run, daemon=True).start()
