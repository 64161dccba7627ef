/*
 * Parses an INI-style text file into sections, each holding key/value attributes. Lines are read
 * in order while state carries across them: the current section's attribute list, its name, and
 * the latest ';' comment. That comment is attached to the next section header or attribute and
 * then cleared. Line errors are shown in a message box and the line is skipped rather than ending
 * the parse.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace BiThemeTool
{
    public class BiConfReader
    {
        public static BiConfMainKeyList Load(string strFile)
        {
            BiConfMainKeyList lMainKeys = new BiConfMainKeyList();
            using (StreamReader reader = new StreamReader(strFile)) 
            {
                BiConfAttrSubKeyList lCurSKeyList = null;
                string strRelatedDesc = null;
                string strMainKey = null;
                while (!reader.EndOfStream)
                {
                    string str = reader.ReadLine().Trim();
                    if (str.Trim() == "") continue;
                    // Only the last of several consecutive comment lines survives, because each
                    // one overwrites the previous.
                    if (str[0] == ';')   // desc
                    {
                        strRelatedDesc = str.Trim();
                        continue;
                    }

                    str = str.Trim();
                    if (str.StartsWith("[") && str.EndsWith("]"))
                    {
                        // Trim strips every leading and trailing bracket, so "[[a]]" becomes "a".
                        str = str.Trim("[]".ToCharArray()).Trim();
                        lCurSKeyList = new BiConfAttrSubKeyList();
                        lCurSKeyList.strDesc = strRelatedDesc;
                        strRelatedDesc = null;
                        try
                        {
                            strMainKey = str;
                            // An ArgumentException from Add is shown to the user, with the section
                            // name appended.
                            lMainKeys.Add(str, lCurSKeyList);
                        }
                        catch (ArgumentException aex)
                        {
                            string strASEx = aex.Message + "重复项是:" + str;
                            MessageBox.Show(strASEx);
                        }
                        continue;
                    }

                    // 一般情况下的属性行
                    try
                    {
                        int iIndexOfEqual = str.IndexOf('=');
                        // A result of -1 (no '=') or 0 (empty key, as in "=x") is rejected.
                        if (iIndexOfEqual <= 0)
                        {
                            MessageBox.Show("你是否在以下语句中使用了全角的 '='?\r\n[" + strMainKey + "]\r\n" + str);
                            continue;
                        }

                        BiRawAttr lAttr = new BiRawAttr();
                        string strKey = str.Substring(0, iIndexOfEqual).Trim();
                        // Splitting at the first '=' keeps later ones in the value: "a=b=c" gives
                        // key "a" and value "b=c".
                        lAttr.strVal = str.Substring(iIndexOfEqual + 1).Trim();
                        lAttr.strDesc = strRelatedDesc;
                        // Clearing here stops the comment from also attaching to later lines.
                        strRelatedDesc = null;
                        // A line before the first section header belongs to no section and is
                        // skipped.
                        if (lCurSKeyList != null)
                            lCurSKeyList.Add(strKey, lAttr);
                    }
                    catch (ArgumentException aex)
                    {
                        string strASEx = aex.Message + "\r\n重复项是:" + str;
                        MessageBox.Show(strASEx);
                    }
                }
                reader.Close();
            }
            return lMainKeys;
        }
    }
}
