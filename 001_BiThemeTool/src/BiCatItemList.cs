/*
 * Wraps one named category of a BiConfFileItem: the constructor looks the name up in the item's
 * xmlCategoryItemList, ToString shows the category name with a trailing '*', and catList asks the
 * item for the entries on every read.
 */
using System.Collections.Generic;



namespace BiThemeTool

{

    public class BiCatItemList
    {
        private BiXmlCategoryItem _xmlCat;
        private BiConfFileItem _item;
        public override string ToString()
        {
            return _xmlCat._strCategoryname + '*';
        }

        public BiCatItemList(BiConfFileItem item, string strCat)
        {
            this._item = item;
            _xmlCat = item.xmlCategoryItemList[strCat];
        }

        public List<BiConfCategoryItem> catList
        {
            get
            {
                return _item.GetCatItemList(this._xmlCat);
            }
        }

        public BiXmlCategoryItem xmlCat
        {
            get
            {
                return this._xmlCat;
            }
        }
    }

}
