/*
 * A string-keyed dictionary of BiConfCategoryItem entries with only a default constructor added.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    /// <summary>
    /// 类别列表
    /// </summary>
    public class BiConfCategoryList : Dictionary<string, BiConfCategoryItem>
    {
        public BiConfCategoryList()
            : base()
        { 
        }
    }
}
