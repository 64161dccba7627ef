using System;
using System.Collections.Generic;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 4)
    public class BiConfFileItem
    {
        public BiConfFileItem(Dictionary<string, string> styleList, Dictionary<string, string> skinCHs) { }
        public string fileName { get; set; }
        public BiConfCategoryList categoryList { get; private set; }
        public BiXmlCategoryItemList xmlCategoryItemList { get; private set; }
        public static BiConfMainKeyList genIniMainKeyList = new BiConfMainKeyList();
        public static void LoadPortGenConf(string dir) { throw new NotImplementedException(); }
        public static void LoadLandGenConf(string dir) { throw new NotImplementedException(); }
        public static void CleanGenConf() { throw new NotImplementedException(); }
        public void LoadConfFile() { throw new NotImplementedException(); }
        public void AddGenConf() { throw new NotImplementedException(); }
        public void Save(string file, BiIniOPProxy proxy) { throw new NotImplementedException(); }
        public List<BiConfCategoryItem> GetCatItemList(string categoryName) { throw new NotImplementedException(); }
        public List<BiConfCategoryItem> GetCatItemList(BiXmlCategoryItem xmlCat) { throw new NotImplementedException(); }
    }
}
