/*
 * Seven string auto-properties: the pinyin_ group has pic and both layouts, and the zhongwen_
 * group also has zhongwen_marge.
 */
namespace Sougou2Baidu
{
    class Scheme_V2
    {
        public string pinyin_pic { get; set; }

        public string pinyin_layout_horizontal { get; set; }

        public string pinyin_layout_vertical { get; set; }


        public string zhongwen_pic { get; set; }

      public  string zhongwen_layout_horizontal { get; set; }

        public string zhongwen_layout_vertical { get; set; }

       public  string zhongwen_marge { get; set; }
    }
}
