/*
 * An ordered list of BiConfFileItem entries with only a default constructor added.
 */
using System.Collections.Generic;

namespace BiThemeTool
{
    /// <summary>
    /// 配置文件列表
    /// </summary>
    public class BiConfigFileList : List<BiConfFileItem>
    {
        
        public BiConfigFileList()
            : base()
        { 
        }
    }
}
