/*
 * Reads an INI-style text file into a two-level dictionary of sections and name/value pairs.
 * Callers can query, change and delete entries in memory, then write the whole structure back as
 * UTF-8. The constructor loads its path at once. Load swaps in a fresh dictionary only after a
 * full parse, and Write always targets the constructor's path. Lookups through the dictionary
 * indexers expect the section to exist already.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;

namespace BiThemeTool
{
    /// <summary>
    /// Ini文件操作
    /// </summary>
    public class BiIni
    {
        /// <summary>
        /// Section name to its entries; stays null after construction with a null path until Load
        /// runs or ListMainKey is set.
        /// </summary>
        Dictionary<string, MainKey> listMainKey;
        public class MainKey
        {
            public Dictionary<string, string> subKeys = new Dictionary<string, string>();
        }

        public Dictionary<string, MainKey> ListMainKey
        {
            get { return listMainKey; }
            set { listMainKey = value; }
        }

        private string _path;

        public BiIni(string path)
        {
            _path = path;
            if (_path != null)
                Load(_path);
        }

        // 加载配置文件
        public bool Load(string path)
        {
            Dictionary<string, MainKey> newList = new Dictionary<string, MainKey>();
            // The second argument lets a byte order mark pick the encoding, so UTF-8 files saved
            // by Write read back correctly.
            using (StreamReader reader = new StreamReader(path, true))
            {
                string inLine;
                // mk and mstr hold the section being filled; text before the first header is
                // skipped because mk is still null.
                MainKey mk = null;
                string mstr = null; ;
                while (!reader.EndOfStream)
                {
                    inLine = reader.ReadLine(); inLine = inLine.Trim();
                    if (inLine != null && inLine.StartsWith("[") && inLine.EndsWith("]")) //新的区段
                    {
                        if (mk != null)
                        {
                            // A repeated section name replaces the earlier section as a whole
                            // rather than merging with it.
                            newList[mstr] = mk;    // 将上一个区段暂存到主字典
                        }
                        mk = new MainKey();
                        // Trim strips every leading and trailing bracket, so "[[Main]]" becomes
                        // "Main".
                        mstr = inLine.Trim("[]".ToCharArray()); ;
                    }
                    else if (inLine != null && inLine != "" && mk != null)   //区段里面的 k-v
                    {
                        // Every non-blank line inside a section must contain '='; the first two
                        // pieces of the split become the entry name and value, both trimmed.
                        string[] subkey = inLine.Split("=".ToCharArray());
                        mk.subKeys[subkey[0].Trim()] = subkey[1].Trim();
                    }
                }
                if (mk != null)
                {
                    newList[mstr] = mk;    // 保存最后一个区段
                }
                // Assigned only after the whole file is read, so an exception while reading leaves
                // the previous data in place.
                listMainKey = newList;
                reader.Close();
                return true;
            }
        }

        // 写配置文件
        public bool Write()
        {
            if (_path == null) return false;
            // false overwrites any existing file; sections and entries come out in dictionary
            // enumeration order, with no blank lines between sections.
            using (StreamWriter writer = new StreamWriter(_path, false, Encoding.UTF8))
            {
                foreach (KeyValuePair<string, MainKey> keypair in listMainKey)
                {
                    writer.WriteLine("[" + keypair.Key + "]");
                    foreach (KeyValuePair<string, string> subkey in keypair.Value.subKeys)
                    {
                        writer.WriteLine(subkey.Key + "=" + subkey.Value);
                    }
                }
                writer.Close();
            }
            return true;
        }
        // 获取主键名称集
        public string[] GetMainkeyNames()
        {
            return CollectionToStringArray(listMainKey.Keys);
        }
        public string[] GetSubkeyNames(string mainkey)
        {
            return CollectionToStringArray(listMainKey[mainkey].subKeys.Keys);
        }
        // 索引一个key值是否存在
        public bool TestKeyExist(string mainkey, string subkey)
        {
            return (listMainKey.ContainsKey(mainkey) && listMainKey[mainkey].subKeys.ContainsKey(subkey));
        }
        // 获取指定键值对的value
        public string GetKeyValue(string mainkey, string subkey)
        {
            if (TestKeyExist(mainkey, subkey))
                return listMainKey[mainkey].subKeys[subkey];
            return "";
        }
        // 获取指定键值对的value,并转换为指定类型
        public Int64 GetKeyValueLong(string mainkey, string subkey)
        {
            // A missing entry passes an empty string, so Int64.Parse throws FormatException; check
            // with TestKeyExist first.
            return Int64.Parse(GetKeyValue(mainkey, subkey));
        }

        // 设置属性
        public bool SetKeyValue(string mainkey, string subkey, string val)
        {
            // The section must already exist; the entry is added or overwritten.
            listMainKey[mainkey].subKeys[subkey] = val;
            return true;
        }
        public string SetKeyValueLong(string mainkey, string subkey, Int64 val)
        {
            return listMainKey[mainkey].subKeys[subkey] = val.ToString();
        }

        public string DeleteKey(string mainkey, string subkey)
        {
            // Removing an absent name does nothing and still returns the name, but a missing
            // section throws KeyNotFoundException.
            listMainKey[mainkey].subKeys.Remove(subkey);
            return subkey;
        }
        // 集合转化为字符串队列
        protected string[] CollectionToStringArray(ICollection collection)
        {
            string[] strArr = new string[collection.Count];
            int i = 0;
            foreach (string key in collection)
                strArr[i++] = key;
            return strArr;
        }

        public void GetStyleKey(List<string> keys)
        {
            // Appends the distinct values of the three style entries from all sections to the
            // caller's list, in first-seen order, skipping values the list already holds.
            foreach (KeyValuePair<string, MainKey> mk in listMainKey)
            {
                Dictionary<string, string> d = mk.Value.subKeys;
                foreach (KeyValuePair<string, string> kv in d)
                {
                    if (kv.Key == "BACK_STYLE" ||
                        kv.Key == "FORE_STYLE" ||
                        kv.Key == "CELL_STYLE" )
                    {
                        if (!keys.Contains(kv.Value))
                            keys.Add(kv.Value);
                    }
                }
            }
        }
    }
}
