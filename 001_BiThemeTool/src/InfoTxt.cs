using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BiThemeTool
{
    /// <summary>
    /// Info.txt of a theme: Name=, Author=, Description= and MinImeCode= lines, as S2B writes
    /// them. Lines are kept in their order; a missing file starts with the four keys, the name
    /// taken from the theme folder.
    /// </summary>
    public class InfoTxt
    {
        private readonly string _path;
        private readonly List<KeyValuePair<string, string>> _lines = new List<KeyValuePair<string, string>>();

        public InfoTxt(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        _lines.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
                }
            }
            else
            {
                _lines.Add(new KeyValuePair<string, string>("Name", Path.GetFileName(Path.GetDirectoryName(path))));
                _lines.Add(new KeyValuePair<string, string>("Author", ""));
                _lines.Add(new KeyValuePair<string, string>("Description", ""));
                _lines.Add(new KeyValuePair<string, string>("MinImeCode", "1"));
            }
        }

        public void Save()
        {
            using (StreamWriter sw = new StreamWriter(_path, false, new UTF8Encoding(false)))
            {
                foreach (KeyValuePair<string, string> kv in _lines)
                    sw.WriteLine(kv.Key + "=" + kv.Value);
            }
        }
    }
}
