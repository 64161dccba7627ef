namespace Sougou2Baidu
{
	/// <summary>
	/// 手写区键盘
	/// </summary>
	class KEY {
		/// <summary>
		/// default:#FFFFFFFF
		/// 可见时的背景颜色 
		/// </summary>
		public string BACK_NM{ get; set; }
		/// <summary>
		/// default:#FFE6E6E6
		/// 选中时的背景颜色 
		/// </summary>
		public string BACK_HL{ get; set; }
		/// <summary>
		/// default:#FF000000
		/// 可见时的文字颜色 
		/// </summary>
		public string FONT_NM{ get; set; }
		/// <summary>
		/// default:#FF000000
		/// 选中时的文字颜色
		/// </summary>
		public string FONT_HL{ get; set; }
	}
}
