using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 4)
    public class BiAttrType
    {
        public static string s_strINVALID = "@INVALID@";
        public BiXmlAttrItem typeInfo { get; protected set; }
        public BiBelongTo belongTo { get; set; }
        public DataGridViewCell refCell;
        public virtual string Value { get; set; }
        public virtual string DefaultValue() { throw new NotImplementedException(); }
        public virtual string ToRawString() { throw new NotImplementedException(); }
        public static BiAttrType CreateAttr(BiXmlAttrItem item, Dictionary<string, string> styleList) { throw new NotImplementedException(); }
    }
    public class BiAttrStyle : BiAttrType { public static string s_strDefStyle = "default"; }
    public class BiAttrRect : BiAttrType { public Rectangle ToRect() { throw new NotImplementedException(); } }
    public class BiAttrPoint : BiAttrType { public Point ToPoint() { throw new NotImplementedException(); } }
    public class BiAttrExternal : BiAttrType { }
}
