/*
 * ICON keeps three settings as raw strings, with no conversion or checks.
 */
namespace Sougou2Baidu.BaiduType
{
    class ICON
    {
        public string POS { get; set; }
        public string USE_ALPHA { get; set; }
        public string ANCHOR_TYPE { get; set; }
    }
}
