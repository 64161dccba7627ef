using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BiThemeTool
{
    /// <summary>
    /// 配置文件: one loaded configuration file, its sections typed through the schema of its
    /// extension. Numbered sections such as KEY1, KEY2 belong to the repeatable category KEY.
    /// </summary>
    public class BiConfFileItem
    {
        // gen.ini的公共配置, 竖屏和横屏各一份, 直到CleanGenConf才重新读取
        private static BiConfMainKeyList _portGenConf;
        private static BiConfMainKeyList _landGenConf;
        private static BiConfMainKeyList _genConf;

        private string _fileName;
        private BiConfCategoryList _categoryList;
        private Dictionary<string, string> _styleList;
        private Dictionary<string, string> _skinCHs;

        public BiConfFileItem(Dictionary<string, string> styleList, Dictionary<string, string> skinCHs)
        {
            _styleList = styleList;
            _skinCHs = skinCHs;
        }

        /// <summary>
        /// 显示名称: the [SKIN_CH] name of the file (its name without extension), or that name.
        /// </summary>
        public override string ToString()
        {
            string name = Path.GetFileNameWithoutExtension(_fileName);
            if (_skinCHs != null && _skinCHs.ContainsKey(name))
            {
                return _skinCHs[name];
            }
            return name;
        }

        public string fileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Null until LoadConfFile runs.
        /// </summary>
        public BiConfCategoryList categoryList
        {
            get { return _categoryList; }
        }

        public BiXmlCategoryItemList xmlCategoryItemList
        {
            get { return BiConfMgr.FindConfFile(Path.GetExtension(_fileName))._xmlCategoryItemList; }
        }

        public static BiConfMainKeyList genIniMainKeyList
        {
            get { return _genConf; }
        }

        public static void LoadPortGenConf(string dir)
        {
            if (_portGenConf == null)
            {
                _portGenConf = BiConfReader.Load(Path.Combine(dir, "gen.ini"));
            }
            _genConf = _portGenConf;
        }

        public static void LoadLandGenConf(string dir)
        {
            if (_landGenConf == null)
            {
                _landGenConf = BiConfReader.Load(Path.Combine(dir, "gen.ini"));
            }
            _genConf = _landGenConf;
        }

        public static void CleanGenConf()
        {
            _portGenConf = null;
            _landGenConf = null;
            _genConf = null;
        }

        /// <summary>
        /// Reads the file and types every value through the schema. A section or key the schema
        /// does not know is skipped; a value of the wrong form becomes s_strINVALID.
        /// </summary>
        public void LoadConfFile()
        {
            BiXmlCategoryItemList xmlCats = xmlCategoryItemList;
            BiConfCategoryList catList = new BiConfCategoryList();
            foreach (KeyValuePair<string, BiConfAttrSubKeyList> mainKey in BiConfReader.Load(_fileName))
            {
                BiXmlCategoryItem xmlCat = FindXmlCategory(xmlCats, mainKey.Key);
                if (xmlCat == null)
                {
                    continue;
                }
                BiConfCategoryItem catItem = new BiConfCategoryItem();
                catItem.categoryName = mainKey.Key;
                catItem.strDesc = mainKey.Value.strDesc;
                catItem.xmlCategoryItem = xmlCat;
                catItem.attrList = new BiConfAttrList();
                catItem.CreateDefAttrItem(_styleList);
                foreach (KeyValuePair<string, BiRawAttr> subKey in mainKey.Value)
                {
                    if (xmlCat._items.ContainsKey(subKey.Key))
                    {
                        catItem.AddAttrItem(new KeyValuePair<string, string>(subKey.Key, subKey.Value.strVal), _styleList);
                    }
                }
                catList.Add(mainKey.Key, catItem);
            }
            _categoryList = catList;
        }

        /// <summary>
        /// The category of a section: its own name, or for "KEY12" the repeatable category "KEY".
        /// </summary>
        private static BiXmlCategoryItem FindXmlCategory(BiXmlCategoryItemList xmlCats, string section)
        {
            if (xmlCats.ContainsKey(section))
            {
                return xmlCats[section];
            }
            string name = section.TrimEnd("0123456789".ToCharArray());
            if (name != section && xmlCats.ContainsKey(name) && xmlCats[name]._bRepeat)
            {
                return xmlCats[name];
            }
            return null;
        }

        /// <summary>
        /// Applies the gen.ini values to the sections of the same name; they then belong to gen.
        /// </summary>
        public void AddGenConf()
        {
            if (_genConf == null || _categoryList == null)
            {
                return;
            }
            foreach (KeyValuePair<string, BiConfAttrSubKeyList> mainKey in _genConf)
            {
                if (!_categoryList.ContainsKey(mainKey.Key))
                {
                    continue;
                }
                BiConfCategoryItem catItem = _categoryList[mainKey.Key];
                foreach (KeyValuePair<string, BiRawAttr> subKey in mainKey.Value)
                {
                    if (catItem.xmlCategoryItem._items.ContainsKey(subKey.Key))
                    {
                        BiAttrType attr = catItem.AddAttrItem(new KeyValuePair<string, string>(subKey.Key, subKey.Value.strVal), _styleList);
                        attr.belongTo = BiBelongTo.eGen;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the sections back to file, or to the own file when file is null. Values that are
        /// unset or belong to gen.ini are left out. A file never loaded is left as it is.
        /// </summary>
        public void Save(string file, BiIniOPProxy proxy)
        {
            if (_categoryList == null)
            {
                return;
            }
            using (StreamWriter writer = new StreamWriter(file ?? _fileName, false, Encoding.UTF8))
            {
                foreach (BiConfCategoryItem catItem in _categoryList.Values)
                {
                    if (catItem.strDesc != null)
                    {
                        writer.WriteLine(catItem.strDesc);
                    }
                    writer.WriteLine("[" + catItem.categoryName + "]");
                    foreach (BiAttrType attr in catItem.attrList.Values)
                    {
                        string raw = attr.ToRawString();
                        if (attr.belongTo != BiBelongTo.eGen && !raw.Contains(BiAttrType.s_strINVALID))
                        {
                            writer.WriteLine(attr.typeInfo.strAttrName + "=" + raw);
                        }
                    }
                    writer.WriteLine();
                }
            }
        }

        public List<BiConfCategoryItem> GetCatItemList(string categoryName)
        {
            List<BiConfCategoryItem> list = new List<BiConfCategoryItem>();
            foreach (BiConfCategoryItem catItem in _categoryList.Values)
            {
                if (catItem.xmlCategoryItem._strCategoryname == categoryName)
                {
                    list.Add(catItem);
                }
            }
            return list;
        }

        public List<BiConfCategoryItem> GetCatItemList(BiXmlCategoryItem xmlCat)
        {
            return GetCatItemList(xmlCat._strCategoryname);
        }
    }
}
