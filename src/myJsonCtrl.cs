/*
 * Maps packet forwarder JSON: DnStrData holds one downlink txpk, and UpStrData a list of received
 * rxpk, each field named as its JSON key.
 */
using System.Collections.Generic;

namespace myJsonCtrl
{
    // Semtech packet forwarder JSON: PULL_RESP {"txpk":{...}}, PUSH_DATA {"rxpk":[...]}
    public class GwCtrl
    {
        public LoraDnStr DnStrData = new LoraDnStr();
        public LoraUpStr UpStrData = new LoraUpStr();

        public class LoraDnStr
        {
            /// <summary>
            /// Created with the object, so txpk fields can be set at once without a null check.
            /// </summary>
            public TxPk txpk = new TxPk();

            public class TxPk
            {
                public bool imme;
                public double freq;
                public int rfch;
                public int powe;
                public string modu;
                public string datr;
                public string codr;
                public bool ipol;
                public int size;
                public string data;
                public bool ncrc;
            }
        }

        public class LoraUpStr
        {
            /// <summary>
            /// Empty, not null, after construction, so it can be iterated or added to directly.
            /// </summary>
            public List<RxPk> rxpk = new List<RxPk>();

            public class RxPk
            {
                public string time;
                public long tmst;
                public int chan;
                public int rfch;
                public double freq;
                public int stat;
                public string modu;
                public string datr;
                public string codr;
                /// <summary>
                /// rssi and rssis are whole numbers, while lsnr is a double.
                /// </summary>
                public int rssi;
                public int rssis;
                public double lsnr;
                public int size;
                public string data;
            }
        }
    }
}
