/*
 * Names a list type holding parsed file schema entries, in the order added.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    public class BiXmlFileList : List<BiXmlFileItem>
    {
    }
}
