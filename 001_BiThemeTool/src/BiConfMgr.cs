/*
 * Manages the key configuration files of one working folder, plus two static tables shared by all
 * instances: the style-file table read from Style.xml and the SKIN_CH map read from conf.ini.
 * IniTypeInfo has to run first, because FindConfFile walks _xmlFileList and every BiConfFileItem
 * created here is given _skinCHs. LoadKeyboardConfs builds the current list and caches it as the
 * portrait or landscape list. The Update methods edit entries by index in that current list.
 * SaveAll writes the current list and then the cached list of the other orientation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BiThemeTool
{
    public class BiConfMgr
    {
        protected static string s_strXml = Path.DirectorySeparatorChar + "XMLSchema" + Path.DirectorySeparatorChar + "Style.xml";
        protected static string s_skinCH = Path.DirectorySeparatorChar + "XMLSchema" + Path.DirectorySeparatorChar + "conf.ini";

        protected static BiXmlFileList _xmlFileList = null;//记录样式文件配置表中的信息
        /// <summary>
        /// SKIN_CH subkeys from conf.ini; the same map object is handed to every BiConfFileItem
        /// built by this class.
        /// </summary>
        private static Dictionary<string, string> _skinCHs = null;
        protected static int _maxStrName;

        /// <summary>
        /// Per-orientation caches; null means that orientation has not been scanned since start-up
        /// or since cleanConf.
        /// </summary>
        protected BiConfigFileList _portConfFileList = null;
        protected BiConfigFileList _landConfFileList = null;

        /// <summary>
        /// After LoadKeyboardConfs this is the same object as one of the caches, so adds and edits
        /// made through it also show up in that cache.
        /// </summary>
        protected BiConfigFileList _confFileList = new BiConfigFileList();
        //当前工作目录
        protected string _strConfDir = null;

        public BiConfMgr()
        {
        }

        //xml文件配置表信息
        public static void IniTypeInfo()
        {
            // A failure in either file, such as a missing SKIN_CH section, ends up here; the user
            // sees the message and the process exits with code 0.
            try
            {
                // Both paths are joined straight onto the startup folder, so they start with a
                // separator.
                IniTypeInfo(System.Windows.Forms.Application.StartupPath + BiConfMgr.s_strXml);
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message + "\n点击确定后程序将退出!");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Only the XML path can be chosen; conf.ini is always read from the startup folder.
        /// </summary>
        public static void IniTypeInfo(string strXml)
        {
            BiXmlParser xmlParser = new BiXmlParser();
            _xmlFileList = xmlParser.Load(strXml);

            BiIni conf_ini = new BiIni(System.Windows.Forms.Application.StartupPath + BiConfMgr.s_skinCH);
            _skinCHs = conf_ini.ListMainKey["SKIN_CH"].subKeys;
        }

        public static BiXmlFileList xmlFileList
        {
            get { return _xmlFileList; }
        }

        //通过扩展名找到文件信息
        public static BiXmlFileItem FindConfFile(string strExt)
        {
            // Linear search with exact, case-sensitive matching; it returns the first item with
            // this extension, or null.
            foreach (BiXmlFileItem item in _xmlFileList)
            {
                if (strExt == item._strExt)
                {
                    return item;
                }
            }
            return null;
        }

        //加载指定目录下的所有的按键配置文件
        public void LoadKeyboardConfs(string strFolder, string strFileType, Dictionary<string, string> styleList, ScreenType screenType)
        {
            // gen.ini is handled before the cache check, on every call, even when a cached list
            // is reused; BiConfFileItem keeps what it read per screen until CleanGenConf.
            LoadGenConfFile(strFolder, strFileType, screenType);
            // The cache check ignores strFolder, so a later call for another folder returns the
            // old list until cleanConf clears it.
            if (screenType == ScreenType.port && _portConfFileList != null)
            {
                _confFileList = _portConfFileList;
                return;
            }
            else if (screenType == ScreenType.land && _landConfFileList != null)
            {
                _confFileList = _landConfFileList;
                return;
            }
            _confFileList = new BiConfigFileList();
            // An extension such as ".ini" becomes the pattern "*.ini". gen.ini also matches it, so
            // it is listed like any other file.
            strFileType = "*" + strFileType;
            // GetFiles returns paths joined to strFolder, so fileName holds a path, not a bare
            // name.
            string[] confFiles = Directory.GetFiles(strFolder, strFileType);
            // Sorted, so that an index names the same file on every system.
            Array.Sort(confFiles, StringComparer.Ordinal);

            foreach (string confFile in confFiles)
            {
                BiConfFileItem item = new BiConfFileItem(styleList, _skinCHs);
                item.fileName = confFile;
                _confFileList.Add(item);
            }
            if (screenType == ScreenType.port)
            {
                _portConfFileList = _confFileList;
                return;
            }
            _landConfFileList = _confFileList;
        }

        //对gen.ini文件进行特殊处理
        private void LoadGenConfFile(string dir, string strFileType, ScreenType screenType)
        {
            // Only ini file types get gen.ini handling; for other extensions this method does
            // nothing.
            if (strFileType.Contains(".ini"))
            {
                //gen.ini文件是正常执行分类的
                string fileName = Path.Combine(dir, "gen.ini");
                // A missing gen.ini only shows a warning; the caller still scans and lists the
                // folder.
                if (!File.Exists(fileName))
                {
                    MessageBox.Show("没有找到gen.ini文件");
                    return;
                }
                if (screenType == ScreenType.port)
                {
                    BiConfFileItem.LoadPortGenConf(dir);
                }
                else
                {
                    BiConfFileItem.LoadLandGenConf(dir);
                }
            }
        }

        /// <summary>
        /// 将配置文件保存到硬盘中
        /// </summary>
        /// <param name="proxy">保存时使用的ini操作代理</param>
        public void SaveAll(BiIniOPProxy proxy)
        {
            // The current list is written first; which cached list counts as "the other" depends
            // on the proxy's screen type. A cache that was never loaded is null and is skipped.
            SaveConfFileList(_confFileList, proxy);
            if (proxy.ScreenType == ScreenType.port)
            {
                SaveConfFileList(_landConfFileList, proxy);
                return;
            }
            SaveConfFileList(_portConfFileList, proxy);
        }

        /// <summary>
        /// Null lists and null entries are skipped. Each file is saved with null as its first
        /// argument.
        /// </summary>
        private void SaveConfFileList(List<BiConfFileItem> fileLists, BiIniOPProxy proxy)
        {
            if (fileLists == null)
            {
                return;
            }
            for (int i = 0; i < fileLists.Count; i++)
            {
                BiConfFileItem confFileItem = fileLists[i];
                if (confFileItem != null)
                {
                    confFileItem.Save(null, proxy);
                }
            }
        }

        public void Save(int iIndex, BiIniOPProxy proxy)
        {
            // An index outside the list throws from the indexer before the null check. Only a null
            // entry gets the message.
            BiConfFileItem confFileItem = _confFileList[iIndex];
            if (confFileItem == null)
            {
                MessageBox.Show("请选择要保存的文件");
                return;
            }
            confFileItem.Save(null, proxy);
        }


        public BiConfFileItem AddConfFile(String file, Dictionary<string, string> styleList)
        {
            // Duplicates are matched by exact file path; for a duplicate nothing is added and null
            // is returned, so callers must check the result.
            foreach (BiConfFileItem existing in _confFileList)
            {
                if (existing.fileName == file)
                {
                    return null;
                }
            }
            BiConfFileItem confFileItem = new BiConfFileItem(styleList, _skinCHs);
            confFileItem.fileName = file;
            _confFileList.Add(confFileItem);
            return confFileItem;
        }


        /// <summary>
        /// Three steps. First, the style is stored in the background file's attribute, which is
        /// marked as belonging to the sub file. Next, the chosen file's attribute is marked as
        /// belonging to gen, unless that file's category is the background. Last, the value is
        /// written into the shared gen.ini key table.
        /// </summary>
        public void UpdateGenConfFile(string panelType, int iIndex, string styleName, string styleType)
        {
            foreach (BiConfFileItem item in this._confFileList)
            {
                // Stops at the first file whose display text is "背景"; if there is none, this step
                // is skipped.
                if (item.ToString() == "背景")
                {
                    /* card 720P如果先修改背景,还不能直接访问，此处要特殊处理*/
                    if (item.categoryList == null)
                    {
                        // The background file's categories may not be loaded yet, so they are
                        // loaded here before they are indexed.
                        item.LoadConfFile();
                    }
                    BiConfCategoryItem bgCategoryItem = item.categoryList[panelType];
                    BiAttrType attrType = bgCategoryItem.attrList[styleType];
                    attrType.Value = styleName;
                    attrType.belongTo = BiBelongTo.eSubFile;

                    break;
                }
            }
            // The indexers throw when iIndex or panelType is not present.
            BiConfCategoryItem categoryItem = this._confFileList[iIndex].categoryList[panelType];

            if (categoryItem.ToString() != "背景")
            {
                BiAttrType attrType = null;
                // An attribute that is missing is left alone here; the gen.ini table below still
                // receives the value.
                if (categoryItem.attrList.ContainsKey(styleType))
                {
                    attrType = categoryItem.attrList[styleType];
                    //只要不是背景，都改为归属gen文件
                    attrType.belongTo = BiBelongTo.eGen;
                }
            }


            // genIniMainKeyList is static on BiConfFileItem, so this change is seen by every file
            // item in both orientations.
            BiConfAttrSubKeyList subKeyList = BiConfFileItem.genIniMainKeyList[panelType];
            if (!subKeyList.ContainsKey(styleType))
            {
                BiRawAttr attr = new BiRawAttr();
                attr.strVal = styleName;
                subKeyList.Add(styleType, attr);
            }
            else
            {
                subKeyList[styleType].strVal = styleName;
            }
            return;
        }


        /// <summary>
        /// Returns the attribute's raw text from before the assignment; for example, raw text "A"
        /// and styleName "B" return "A" and leave "B" stored.
        /// </summary>
        public string UpdateConfFileList(string panelType, int iIndex, string styleName, string styleType)
        {
            BiConfCategoryItem categoryItem = this._confFileList[iIndex].categoryList[panelType];
            BiAttrType attrType = categoryItem.attrList[styleType];
            string oldName = attrType.ToRawString();
            attrType.Value = styleName;

            return oldName;
        }

        //在重新设置工作目录时，清除上次使用的变量
        public void cleanConf()
        {
            // The next LoadKeyboardConfs rescans the folder. Until then _confFileList is null, and
            // methods that read it throw.
            _portConfFileList = null;
            _landConfFileList = null;
            _confFileList = null;
        }

        //依照文件名查找
        public BiConfFileItem GetConfFile(string strName)
        {
            // First match on the exact path string; null if there is none.
            for (int i = 0; i < this._confFileList.Count; i++)
            {
                if (this._confFileList[i].fileName == strName)
                {
                    return this._confFileList[i];
                }
            }
            return null;
        }

        //依照下标索引查找
        public BiConfFileItem GetConfFile(int iIndex)
        {
            return this._confFileList[iIndex];
        }

        /// <summary>
        /// The setter swaps the current list without updating either orientation cache.
        /// </summary>
        public BiConfigFileList confFileList
        {
            get { return this._confFileList; }
            set { this._confFileList = value; }
        }

        public BiConfigFileList landConfFileList
        {
            get { return _landConfFileList; }
            set { _landConfFileList = value; }
        }

        public BiConfigFileList portConfFileList
        {
            get { return _portConfFileList; }
            set { _portConfFileList = value; }
        }

        public string confDir
        {
            get { return this._strConfDir; }
            set { this._strConfDir = value; }
        }

        public static Dictionary<string, string> SkinCHs
        {
            get { return BiConfMgr._skinCHs; }
            set { BiConfMgr._skinCHs = value; }
        }
    }
}
