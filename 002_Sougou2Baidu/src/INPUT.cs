namespace Sougou2Baidu
{
	/// <summary>
	/// 每当一个主题需要缩放时，系统字体将会在水平方向压缩10%~20%.
	///（例如：高800*宽1280分辨率下，系统字体尺寸用默认的16，
	///不改变分辨率则字体水平方向压缩15%；改用17号字体，则压缩10%。）
	///因此需要将输入框、编码区的字体尺寸调小。
	/// </summary>
	class INPUT
	{
		/// <summary>
		/// 默认为 “auto”
		/// “yes”	整块左边框
		/// “auto”: "自动识别"…
		/// 如果自动识别什么都没看到，请仔细检查INPUT的左边框是否在RECT左边框外；
		/// 如果自动识别什么都没看到，请仔细检查INPUT的右边框，CAND的左边框是否在RECT右边框外；
		/// </summary>
		public string BORD_NM{ get; set; }
		/// <summary>
		/// 背景
		/// </summary>
		public string BACK_NM{ get; set; }
		/// <summary>
		/// 字体
		/// </summary>
		public string FONT_NM{ get; set; }

	}
}
