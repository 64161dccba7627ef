/*
 * Ties ICON rows in .cnd files to the CAND category's ICON_NUM counter.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    public class BiCndOPProxy : BiOperationProxy
    {
        public BiCndOPProxy()
            : base()
        {
            _relateAttrs.Add("ICON", new KeyValuePair<string, string>("CAND", "ICON_NUM"));
        }
    }
}
