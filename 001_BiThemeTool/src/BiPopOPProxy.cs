/*
 * Ties ICON rows in .pop files to GLOBAL's ICON_NUM counter.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    public class BiPopOPProxy : BiOperationProxy
    {
        public BiPopOPProxy()
        {
            _relateAttrs.Add("ICON", new KeyValuePair<string, string>("GLOBAL", "ICON_NUM"));
        }
    }
}
