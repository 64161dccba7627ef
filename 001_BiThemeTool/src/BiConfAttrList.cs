/*
 * A string-keyed dictionary of BiAttrType values with only a default constructor added.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    /// <summary>
    /// 配置属性列表
    /// </summary>
    public class BiConfAttrList : Dictionary<string, BiAttrType>
    {
        public BiConfAttrList()
            : base()
        { 
        }
    }
}
