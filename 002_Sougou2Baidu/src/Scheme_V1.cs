/*
 * Five plain string auto-properties with no logic, named like those in Scheme_H1.
 */
namespace Sougou2Baidu
{
    class Scheme_V1
    {

       public string pic { get; set; }

       public string layout_horizontal { get; set; }

       public string layout_vertical { get; set; }

       public string pinyin_marge { get; set; }

      public  string zhongwen_marge { get; set; } 
    }
}
