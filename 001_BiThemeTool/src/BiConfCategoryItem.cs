/*
 * Holds one configuration category: its name, description, owner, the attribute values kept in
 * attrList and the XML category definition they are built from. Attributes are made by
 * BiAttrType.CreateAttr from an XML item definition plus a style dictionary. AddAttrItem sets one
 * attribute from a key/value pair, while CreateDefAttrItem adds one attribute per XML item. Both
 * need attrList and xmlCategoryItem to be set first.
 */
namespace BiThemeTool
{
    using System;
    using System.Collections.Generic;

    public class BiConfCategoryItem
    {
        private string _strCategoryName;
        protected string _strDesc;
        private BiConfAttrList _attrList;
        private BiXmlCategoryItem _xmlCategoryItem;
        private BiBelongTo _belongTo;

        public string strDesc
        {
            get { return this._strDesc; }
            set { this._strDesc = value; }
        }

        /// <summary>
        /// Returning the name means the item appears as its category name wherever it is turned
        /// into text.
        /// </summary>
        public override string ToString()
        {
            return this._strCategoryName;
        }

        public string categoryName
        {
            get { return this._strCategoryName; }
            set { this._strCategoryName = value; }
        }
        public BiBelongTo belongTo
        {
            get
            {
                return this._belongTo;
            }
            set
            {
                this._belongTo = value;
            }
        }

        public BiConfAttrList attrList
        {
            get { return this._attrList; }
            set { this._attrList = value; }
        }

        public BiXmlCategoryItem xmlCategoryItem
        {
            get { return this._xmlCategoryItem; }
            set { this._xmlCategoryItem = value; }
        }

        public BiAttrType AddAttrItem(KeyValuePair<string, string> subKey, Dictionary<string, string> styleLis)
        {
            BiAttrType newType = null;
            // An existing attribute is reused so only its value changes; otherwise a new one is
            // built from the XML definition under the same key.
            if (this.attrList.ContainsKey(subKey.Key))
            {
                newType = this.attrList[subKey.Key];
            }
            else
            {
                newType = BiAttrType.CreateAttr(this.xmlCategoryItem._items[subKey.Key], styleLis);
            }
            try
            {
                // A value the attribute rejects with ArgumentException is replaced by its default
                // instead of being passed on to the caller.
                newType.Value = subKey.Value;
            }
            catch (ArgumentException)
            {
                newType.Value = newType.DefaultValue();
            }
            // Assigning through the indexer stores a new attribute or rewrites the existing one
            // under the same key.
            this.attrList[subKey.Key] = newType;
            return newType;
        }

        public void CreateDefAttrItem(Dictionary<string, string> styleLis)
        {
            foreach (BiXmlAttrItem item in this._xmlCategoryItem._items.Values)
            {
                // Each XML definition yields one attribute, keyed by the attribute name from its
                // own type info rather than the XML dictionary key.
                BiAttrType initType = BiAttrType.CreateAttr(item, styleLis);
                this._attrList.Add(initType.typeInfo.strAttrName, initType);
            }
        }
    }
}
