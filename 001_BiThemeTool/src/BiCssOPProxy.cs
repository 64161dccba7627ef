/*
 * A BiOperationProxy whose constructor adds one entry to _relateAttrs, mapping STYLE to the pair
 * GLOBAL and STYLE_NUM.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    /// <summary>
    /// Css规范的属性操作类
    /// </summary>
    public class BiCssOPProxy : BiOperationProxy
    {
        public BiCssOPProxy()
        {
            _relateAttrs.Add("STYLE", new KeyValuePair<string, string>("GLOBAL", "STYLE_NUM"));
        }
    }
}
