/*
 * PANEL, BAR and CAND store every setting as a raw string property, with no parsing, checks or
 * defaults beyond null.
 */
using ICSharpCode.SharpZipLib.Zip;

namespace Sougou2Baidu
{
    class PANEL
    {
        public string SCALE { get; set; }
        public string BACK_NM { get; set; }
        public string INNER_RECT { get; set; }
    }
    /// <summary>
    /// BAR repeats the SCALE, INNER_RECT and BACK_NM names from PANEL, but the two classes share no
    /// base type, so values must be copied one property at a time.
    /// </summary>
    class BAR
    {
        public string SCALE { get; set; }
        public string USE_ALPHA { get; set; }
        public string INNER_RECT { get; set; }
        public string PADDING { get; set; }
        public string BACK_TT { get; set; }
        public string BACK_NM { get; set; }
    }
    class CAND
    {
        public string BACK_NM { get; set; }
        public string BACK_HL { get; set; }
        public string FONT_NM { get; set; }
        public string FONT_HL { get; set; }
        public string FIRST_FORE { get; set; }
        public string FIRST_BACK { get; set; }
    }
}
