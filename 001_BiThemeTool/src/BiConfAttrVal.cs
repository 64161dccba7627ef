/*
 * Three levels of string-keyed settings: main keys map to sub-key tables, each sub key maps to a
 * BiRawAttr holding a value and a description, and each sub-key table carries its own description.
 */
using System.Collections.Generic;


namespace BiThemeTool
{
    public class BiRawAttr
    {
        public string strVal;
        public string strDesc;

        public BiRawAttr()
        {

        }
    }
    
    public class BiConfAttrSubKeyList : Dictionary<string, BiRawAttr>
    {
        public string strDesc;
        
        public BiConfAttrSubKeyList()
        {
            
        }
    }

    public class BiConfMainKeyList : Dictionary<string, BiConfAttrSubKeyList>
    {
        public BiConfMainKeyList()
        {
            
        }
    }
}
