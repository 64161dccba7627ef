using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// 属性值: the raw text of one attribute, checked against its schema data type. A value that
    /// is unset or was rejected holds s_strINVALID.
    /// </summary>
    public class BiAttrType
    {
        public static string s_strINVALID = "NULL";

        protected string _strVal = s_strINVALID;
        private BiXmlAttrItem _typeInfo;
        private BiBelongTo _belongTo = BiBelongTo.eDefualt;
        // 绑定的表格单元
        public DataGridViewCell refCell;

        public BiAttrType(BiXmlAttrItem typeInfo)
        {
            _typeInfo = typeInfo;
        }

        public static BiAttrType CreateAttr(BiXmlAttrItem item, Dictionary<string, string> styleList)
        {
            switch (item.dataType)
            {
                case BiType.eRect:
                    return new BiAttrRect(item);
                case BiType.ePoint:
                    return new BiAttrPoint(item);
                case BiType.eExternal:
                    return new BiAttrExternal(item);
                case BiType.eStyle:
                    return new BiAttrStyle(item, styleList);
                default:
                    return new BiAttrType(item);
            }
        }

        /// <summary>
        /// Text that contains the invalid marker is kept as it is. Any other text must fit the data
        /// type, or ArgumentException is thrown and the old value stays.
        /// </summary>
        public string Value
        {
            get { return _strVal; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                string str = value.Trim();
                if (!str.Contains(s_strINVALID) && !IsValid(str))
                {
                    throw new ArgumentException(_typeInfo.strAttrName + "的值无效: " + value);
                }
                _strVal = str;
            }
        }

        public virtual string DefaultValue()
        {
            return s_strINVALID;
        }

        public string ToRawString()
        {
            return _strVal;
        }

        protected virtual bool IsValid(string str)
        {
            int i;
            switch (_typeInfo.dataType)
            {
                case BiType.eInt:
                    return int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
                case BiType.eColor:
                    // RRGGBB or AARRGGBB, as the colour readers parse it.
                    return (str.Length == 6 || str.Length == 8) && int.TryParse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out i);
                case BiType.eScale:
                    double d;
                    return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d >= 0;
                case BiType.eEnum:
                    BiXmlAttrItemDescEnum desc = _typeInfo.strDescVal as BiXmlAttrItemDescEnum;
                    return desc == null || desc.strEnums.ContainsKey(str);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Splits "a,b,..." into exactly count integers, or gives null.
        /// </summary>
        protected static int[] ParseInts(string str, int count)
        {
            string[] parts = str.Split(',');
            if (parts.Length != count)
            {
                return null;
            }
            int[] values = new int[count];
            for (int i = 0; i < count; i++)
            {
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
                {
                    return null;
                }
            }
            return values;
        }

        public BiXmlAttrItem typeInfo
        {
            get { return _typeInfo; }
        }

        public BiBelongTo belongTo
        {
            get { return _belongTo; }
            set { _belongTo = value; }
        }
    }

    /// <summary>
    /// 风格属性: a style id of the style list ("-1" is the default style).
    /// </summary>
    public class BiAttrStyle : BiAttrType
    {
        public static string s_strDefStyle = "默认";

        private Dictionary<string, string> _styleList;

        public BiAttrStyle(BiXmlAttrItem typeInfo, Dictionary<string, string> styleList)
            : base(typeInfo)
        {
            _styleList = styleList;
        }

        protected override bool IsValid(string str)
        {
            return _styleList != null && _styleList.ContainsKey(str);
        }
    }

    /// <summary>
    /// 矩形属性: "x,y,width,height".
    /// </summary>
    public class BiAttrRect : BiAttrType
    {
        public BiAttrRect(BiXmlAttrItem typeInfo)
            : base(typeInfo)
        {
        }

        protected override bool IsValid(string str)
        {
            return ParseInts(str, 4) != null;
        }

        /// <summary>
        /// An invalid value gives an empty rectangle.
        /// </summary>
        public Rectangle ToRect()
        {
            int[] v = ParseInts(_strVal, 4);
            if (v == null)
            {
                return Rectangle.Empty;
            }
            return new Rectangle(v[0], v[1], v[2], v[3]);
        }
    }

    /// <summary>
    /// 点属性: "x,y".
    /// </summary>
    public class BiAttrPoint : BiAttrType
    {
        public BiAttrPoint(BiXmlAttrItem typeInfo)
            : base(typeInfo)
        {
        }

        protected override bool IsValid(string str)
        {
            return ParseInts(str, 2) != null;
        }

        /// <summary>
        /// An invalid value gives Point.Empty.
        /// </summary>
        public Point ToPoint()
        {
            int[] v = ParseInts(_strVal, 2);
            if (v == null)
            {
                return Point.Empty;
            }
            return new Point(v[0], v[1]);
        }
    }

    /// <summary>
    /// 外部文件属性: the name of another file, which sits beside this one with the suffix given by
    /// the schema's description.
    /// </summary>
    public class BiAttrExternal : BiAttrType
    {
        public BiAttrExternal(BiXmlAttrItem typeInfo)
            : base(typeInfo)
        {
        }

        protected override bool IsValid(string str)
        {
            return str.Length > 0 && str.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
