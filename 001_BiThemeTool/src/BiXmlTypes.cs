/*
 * Data classes for the parsed schema: a file item owns categories, and a category owns attribute
 * items. Each attribute item keeps a back reference to its category, plus a description object
 * whose class depends on the attribute's data type.
 */
using System;
using System.Collections.Generic;

namespace BiThemeTool
{
    public class BiXmlAttrItemDescDef
    {
        protected string _strDesc;
        public virtual string strDesc { get { return _strDesc; } set { _strDesc = value; } }
    }

    public class BiXmlAttrItemDescEnum : BiXmlAttrItemDescDef
    {
        private Dictionary<string, string> _strEnums; // 暂存enum列表，第一个值为null

        /// <summary>
        /// Assigning rebuilds the lookup from scratch: key "-1" maps to the default style, then
        /// each ';' piece is keyed by its text before ':' and stored whole, so "0:None;1:Solid"
        /// gives "0" -&gt; "0:None" and "1" -&gt; "1:Solid".
        /// </summary>
        public override string strDesc  // overide
        {
            get { return _strDesc; }
            set
            {
                _strEnums = new Dictionary<string, string>();
                _strEnums.Add((-1).ToString(), BiAttrStyle.s_strDefStyle);  // 第一个值为空

                string[] parts = value.Split(new char[] { ';' });
                foreach (string ln in parts)
                {
                    string[] lnpair = ln.Split(new char[] { ':' });
                    // Add throws if two pieces share a key or one uses "-1".
                    _strEnums.Add(lnpair[0], ln);
                }
                _strDesc = value;
            }
        }

        public Dictionary<string, string> strEnums
        {
            get { return _strEnums; }
        }
    }

    public class BiXmlAttrItem // 属性项
    {
        private BiXmlCategoryItem _refCatItem;  // 引用类
        private string _strAttrName;            // 属性名称
        private BiType _dataType;               // 要求的属性值数据类型
        private BiXmlAttrItemDescDef _strDescVal;               // 描述当前属性项的字符串

        override public string ToString()
        {
            return _strAttrName;
        }

        public string strAttrName { get { return _strAttrName; } set { _strAttrName = value; } }
        public BiType dataType { get { return _dataType; } set { _dataType = value; } }
        public BiXmlCategoryItem refCatItem { get { return _refCatItem; } set { _refCatItem = value; } }
        public string strDesc
        {
            // Write-only; eEnum gets the enum-parsing class and every other type the plain one, so
            // dataType must be assigned first.
            set
            {
                switch (_dataType)
                {
                    case BiType.eEnum:
                        _strDescVal = new BiXmlAttrItemDescEnum();
                        break;
                    default:
                        _strDescVal = new BiXmlAttrItemDescDef();
                        break;
                }
                _strDescVal.strDesc = value;
            }
        }
        /// <summary>
        /// Null until strDesc has been assigned.
        /// </summary>
        public BiXmlAttrItemDescDef strDescVal { get { return _strDescVal; } }
    }

    public class BiXmlCategoryItem
    {
        public string _strCategoryname;
        public BiXmlAttrItemList _items;
        public bool _bRepeat;
        override public string ToString() { return _strCategoryname; }
    }

    public class BiXmlFileItem
    {
        public string _strExt;
        public BiXmlCategoryItemList _xmlCategoryItemList = new BiXmlCategoryItemList();

        override public string ToString() { return _strExt; }
    }
}
