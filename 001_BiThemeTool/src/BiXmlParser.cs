/*
 * Reads an XML schema file into a list of file entries, each holding named categories of typed
 * attribute definitions. Load builds one entry per 'file' element and passes it down through three
 * Parse overloads, one for each nesting level: file, category, attribute.
 */
using System;
using System.Xml;

using System.Windows.Forms;

namespace BiThemeTool
{
    class BiXmlParser
    {
        public BiXmlFileList Load(string strFile)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(System.IO.File.ReadAllText(strFile));
            }
            catch (XmlException e)
            {
                MessageBox.Show(e.Message + "\n无法加载" + strFile + "\n点击确定后程序将退出!");
                // Malformed XML ends the whole process; other errors, such as a missing file,
                // propagate to the caller.
                Environment.Exit(0);
            }

            BiXmlFileList xmlFileList = new BiXmlFileList();
            // Matches 'file' elements at any depth, in document order.
            XmlNodeList nodes = doc.GetElementsByTagName("file");
            foreach (XmlNode node in nodes)
            {
                BiXmlFileItem xmlFileItem = new BiXmlFileItem();
                xmlFileList.Add(xmlFileItem);
                Parse(node, xmlFileItem);
            }
            return xmlFileList;
        }

        protected void Parse(XmlNode node, BiXmlFileItem xmlFileItem)
        {
            // The 'ext' attribute is required, and every child node is read as a category,
            // replacing the list BiXmlFileItem set up.
            xmlFileItem._strExt = node.Attributes.GetNamedItem("ext").Value;
            xmlFileItem._xmlCategoryItemList = new BiXmlCategoryItemList();
            foreach (XmlNode cat in node.ChildNodes)
            {
                Parse(cat, xmlFileItem._xmlCategoryItemList);
            }
        }

        protected void Parse(XmlNode category, BiXmlCategoryItemList lst)
        {
            BiXmlCategoryItem catItem = new BiXmlCategoryItem();
            catItem._bRepeat = false;
            catItem._strCategoryname = category.Attributes.GetNamedItem("name").Value;
            lst[catItem._strCategoryname] = catItem;

            XmlNode nodeRepeat = category.Attributes.GetNamedItem("repeat");
            if (nodeRepeat != null)
            {
                // bool.Parse accepts only "true" or "false" in any letter case; without the
                // attribute the flag stays false.
                catItem._bRepeat = bool.Parse(nodeRepeat.Value);
            }

            catItem._items = new BiXmlAttrItemList();
            foreach (XmlNode attr in category.ChildNodes)
            {
                Parse(attr, catItem);
            }
        }

        protected void Parse(XmlNode attrs, BiXmlCategoryItem catItem)
        {
            BiXmlAttrItemList lst = catItem._items;

            BiXmlAttrItem item = new BiXmlAttrItem();
            item.refCatItem = catItem;
            XmlNodeList attrList = attrs.ChildNodes;

            // Children are read by position: first the attribute name, second its type word, and
            // an optional third its description.
            item.strAttrName = attrList.Item(0).InnerText;
            // Add throws on a repeated attribute name within one category.
            lst.Add(item.strAttrName, item);

            // The type must be set before strDesc, because that setter picks the description class
            // from the current type.
            item.dataType = GetTypeFromString(attrList.Item(1).InnerText);

            if (attrList.Count == 3)
            {
                item.strDesc = attrList.Item(2).InnerText;
            }
        }

        protected BiType GetTypeFromString(string str)
        {
            // Matching is case-sensitive, and any unlisted word, such as "Color", falls back to
            // eString.
            switch (str)
            {
                case "color":
                    return BiType.eColor;
                case "int":
                    return BiType.eInt;
                case "enum":
                    return BiType.eEnum;
                case "point":
                    return BiType.ePoint;
                case "rect":
                    return BiType.eRect;
                case "scale":
                    return BiType.eScale;
                case "external":
                    return BiType.eExternal;
                case "style":
                    return BiType.eStyle;
                default:
                    return BiType.eString;
            }
        }
    }
}
