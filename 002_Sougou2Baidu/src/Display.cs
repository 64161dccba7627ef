/*
 * Carries five string settings as public auto-properties; none is validated or given a default.
 */
namespace Sougou2Baidu
{
    class Display
    {

      public   string pinyin_color { get; set; }

     public   string zhongwen_first_color { get; set; }

        public string zhongwen_color { get; set; }

     public   string comphint_color { get; set; }

     public   string font_size { get; set; }
    }
}
