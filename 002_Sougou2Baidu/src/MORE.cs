namespace Sougou2Baidu
{
	/// <summary>
	/// Colours for the "more" button, written as AARRGGBB hex strings.
	/// </summary>
	class MORE {

		/// <summary>
		/// 可见时的背景颜色
		/// FF 89 3C 2C
		/// </summary>
		public string BACK_NM{ get; set; }
		/// <summary>
		/// 选中时的背景颜色		
		/// FF8D4A23
		/// </summary>
		public string BACK_HL{ get; set; }
		/// <summary>
		/// 选中时的文字颜色		
		/// ffb4aea4
		/// </summary>
		public string FONT_HL{ get; set; }
		/// <summary>
		/// 可见时的文字颜色		
		/// FFffffff
		/// </summary>
		public string FONT_NM{ get; set; }
	}
}
