/*
 * Shared enums and constant tables for the theme tool: property kinds, screen orientations, folder
 * and template stylesheet paths, image mode codes, tab captions, color swatch size, color choices
 * and screenshot groups. The ScreenType member names also serve as folder names, because BiCss
 * builds each screen's skin subdirectory from them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

namespace BiThemeTool
{
	/// <summary>
	/// csProperty类型
	/// </summary>
	public enum BiType
	{
		eString,
		eColor,
		eInt,
		eEnum,
		ePoint,
		eRect,
		eScale,
		eExternal,
		eStyle,
	}


	/// <summary>
	/// 动态风格截图所属文件类型（这里其实混进去了背景图片，属于复合属性.bg 但其实是background:{url(cand.bpm),}
	/// </summary>
	public enum BiBelongTo
	{
		eDefualt,
		eGen,
		eSubFile,
	}

	/// <summary>
	/// BiCss turns each member into a folder name with ToString(), so renaming port or land changes
	/// which skin subfolder is read; the Description text is display wording only.
	/// </summary>
	public enum ScreenType
	{
		[DescriptionAttribute("port screen")]
		port,
		[DescriptionAttribute("land screen")]
		land,
	}

	public struct BiConst
	{
		/// <summary>
		/// Each path begins with a backslash, so appending it to a base directory string joins the
		/// two; Path.Combine would instead treat it as rooted and drop the base.
		/// </summary>
		public const string BackupFile = "\\work\\backup\\backup.zip";
		public const string BackupFolder = "\\work\\backup\\backup";
		public const string TemplateFolder = "\\res\\skin";
		public const string WorkingFolder = "\\work\\CurrentProject";
		public const string Bds_Folder = "\\res\\bds";
		public const string Template = "\\res\\template";
		public const string DefaultCssBak = ("default.css.bak");
		//template plan
		public const string Prefix = "template";

		public const int IMGMODE_NORMAL = 0;
		public const int IMGMODE_FIT = 1;
		public const int IMGMODE_TILE = 3;
		public const int IMGMODE_SCALE = 4;
		public const int IMGMODE_CENTER = 5;
		public const int IMGMODE_NPATCH = 9;
		public const int IMGMODE_COLOR = 10;
	}
	public struct TabMenu
	{
		public const string Info = "信息";
		public const string Bar = "候选条";
		public const string Panel = "面板";
		public const string Key = "按键";
		public const string List = "列表";
		public const string Cand = "候选字";
	}

	public struct TemplateCss
	{
		/// <summary>
		/// These files all sit in the same folder as BiConst.Template.
		/// </summary>
		public const string backGroud = "\\res\\template\\backGroud.css";
		public const string btnBack = "\\res\\template\\btnBack.css";
		public const string cand = "\\res\\template\\cand.css";
		public const string list = "\\res\\template\\list.css";
		public const string btnFore = "\\res\\template\\btnFore.css";
		public const string btnClick = "\\res\\template\\btnClick.css";
		public const string keyPanel = "\\res\\template\\keyPanel.css";
	}

	public struct ColorRect
	{
		/// <summary>
		/// 宽度, 50
		/// </summary>
		public const int WIDTH = 50;
		/// <summary>
		/// 高度, 20
		/// </summary>
		public const int HEIGHT = 20;
	}

	public enum MyColors
	{
		/// <summary>
		/// Black is fixed at 1 and the rest count up from it, so DarkGray is 2 and Khaki is 24; 0
		/// is not a member.
		/// </summary>
		Black = 1,
		DarkGray,
		DarkRed,
		Red,
		Orange,
		Yellow,
		White,
		LightGray,
		Brown,
		Pink,
		Gold,
		LightYellow,
		Green,
		Blue,
		Indigo,
		Purple,
		Violet,
		GoldEnrod,
		Lime,
		LightBlue,
		MediumSlateBlue,
		DeepPink,
		Lavender,
		Khaki
	}

	/// <summary>
	/// 当前风格动态截图组
	/// </summary>
	public enum GroupPanels
	{
		backGroud,
		keyPanel,
		cand,
		list,
		buttonBack,
		buttonFore,
		buttonClick,
	}
}
