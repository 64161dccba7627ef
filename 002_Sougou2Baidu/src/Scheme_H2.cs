/*
 * Eight string auto-properties in two groups, pinyin_ and zhongwen_, each having pic,
 * layout_horizontal, layout_vertical and marge.
 */
namespace Sougou2Baidu
{
    class Scheme_H2
    {
        public string pinyin_pic { get; set; }

        public string pinyin_layout_horizontal { get; set; }

        public string pinyin_layout_vertical { get; set; }

        public string pinyin_marge { get; set; }

      public  string zhongwen_pic { get; set; }

       public string zhongwen_layout_horizontal { get; set; }

       public string zhongwen_layout_vertical { get; set; }

      public  string zhongwen_marge { get; set; }
    }
}
