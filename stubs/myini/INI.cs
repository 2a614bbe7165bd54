// Stand-in for the myini INI file library (not available here): reads and writes INI files,
// keeps section/key order, maps the Windows '\' of the paths used by the code to this host's separator.
// As the Windows profile API it stands in for, the first write creates the file; Dispose keeps unsaved writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace myini
{
    public class INI : IDisposable
    {
        string fname;
        bool dirty;
        List<string> sections = new List<string>();
        Dictionary<string, List<KeyValuePair<string, string>>> keys = new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public INI(string path)
        {
            fname = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(fname)) return;

            string sec = "";
            foreach (string raw in File.ReadAllLines(fname, Encoding.Default))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    sec = line.Substring(1, line.Length - 2).Trim();
                    get_section(sec);
                }
                else if (eq > 0 && !line.StartsWith(";"))
                {
                    set_value(sec, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                }
            }
        }

        List<KeyValuePair<string, string>> get_section(string section)
        {
            List<KeyValuePair<string, string>> list;
            if (!keys.TryGetValue(section, out list))
            {
                list = new List<KeyValuePair<string, string>>();
                keys[section] = list;
                sections.Add(section);
            }
            return list;
        }

        void set_value(string section, string key, string value)
        {
            List<KeyValuePair<string, string>> list = get_section(section);
            int i = list.FindIndex(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
            if (i >= 0) list[i] = new KeyValuePair<string, string>(key, value);
            else list.Add(new KeyValuePair<string, string>(key, value));
        }

        string get_value(string section, string key)
        {
            List<KeyValuePair<string, string>> list;
            if (!keys.TryGetValue(section, out list)) return null;
            int i = list.FindIndex(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
            return (i >= 0) ? list[i].Value : null;
        }

        public string readINI(string section, string key, string def)
        {
            return get_value(section, key) ?? def;
        }

        public double readINI(string section, string key, double def)
        {
            double d;
            string s = get_value(section, key);
            return (s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) ? d : def;
        }

        public void writeINI(string section, string key, string value)
        {
            set_value(section, key, value);
            dirty = true;
            if (!File.Exists(fname)) saveINI();
        }

        public void writeINI(string section, string key, double value)
        {
            writeINI(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void writeINI(string section, string key, int value)
        {
            writeINI(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void saveINI()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string sec in sections)
            {
                sb.Append("[" + sec + "]\r\n");
                foreach (KeyValuePair<string, string> kv in keys[sec])
                {
                    sb.Append(kv.Key + "=" + kv.Value + "\r\n");
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(fname, sb.ToString());
            dirty = false;
        }

        public void Dispose()
        {
            if (dirty) saveINI();
        }
    }
}
