namespace Sougou2Baidu
{
	/// <summary>
	/// 候选词列表
	/// </summary>
	class LIST {
		/// <summary>
		/// 可见时的背景颜色
		/// </summary>
		public string BACK_NM{ get; set; }
		/// <summary>
		/// 选中时的背景颜色
		/// </summary>
		public string BACK_HL{ get; set; }
		/// <summary>
		/// 边框
		/// </summary>
		public string BORD_NM{ get; set; }
		/// <summary>
		/// 可见时的文字颜色
		/// </summary>
		public string FONT_NM{ get; set; }
		/// <summary>
		/// 选中时的文字颜色
		/// </summary>
		public string FONT_HL{ get; set; }
	}
}
