/*
 * Names a dictionary type mapping category names to their category definitions.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    public class BiXmlCategoryItemList : Dictionary<string, BiXmlCategoryItem>
    {
    }
}
