using System;
using System.Collections.Generic;
using System.Linq;

namespace Crossfire.Utility
{
    /// <summary>
    /// Key/value pairs a window keeps in its layout persist string, written as
    /// "key=value;key=value" with keys and values escaped.
    /// </summary>
    public class CustomLayoutData
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public CustomLayoutData()
        {
        }

        public CustomLayoutData(string layout)
        {
            if (string.IsNullOrWhiteSpace(layout))
            {
                return;
            }

            foreach (string pair in layout.Split(';'))
            {
                int s = pair.IndexOf('=');
                if (s > 0)
                {
                    _Values[Uri.UnescapeDataString(pair.Substring(0, s))] = Uri.UnescapeDataString(pair.Substring(s + 1));
                }
            }
        }

        public void Save(string key, string value)
        {
            _Values[key] = value;
        }

        public bool Load(string key, out string value)
        {
            return _Values.TryGetValue(key, out value);
        }

        public override string ToString()
        {
            return string.Join(";", _Values.Select(x => Uri.EscapeDataString(x.Key) + "=" + Uri.EscapeDataString(x.Value ?? string.Empty)));
        }
    }
}
