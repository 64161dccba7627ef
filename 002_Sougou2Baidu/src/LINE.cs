namespace Sougou2Baidu
{
	/// <summary>
	/// Colour of the separator line text.
	/// </summary>
	class LINE {
		/// <summary>
		/// 字体颜色
		/// </summary>
		public string FONT_NM{ get; set; }
	}
}
