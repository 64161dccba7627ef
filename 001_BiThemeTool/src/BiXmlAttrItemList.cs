/*
 * Names a dictionary type mapping attribute names to their schema definitions.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    public class BiXmlAttrItemList : Dictionary<string, BiXmlAttrItem>
    {
    }
}
