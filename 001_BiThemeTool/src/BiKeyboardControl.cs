/*
 * A WinForms user control that hosts a keyboard container and fills it from configuration files.
 * InitKeyboard loads the style sheet and the keyboard configurations, and takes the file item at
 * the given index as the reference. It then clears the key panel, resolves the candidate (CAND)
 * file that the reference points to, and asks the container to lay out the keys. Candidate items
 * are cached by screen type and layout name, so selecting the same layout again reuses the loaded
 * item and any edits made to it. cleanConf empties every cache, so the next InitKeyboard reloads
 * everything from disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace BiThemeTool
{
	public class BiKeyboardControl : System.Windows.Forms.UserControl
	{
		protected BiConfMgr _confMgr = new BiConfMgr();
		protected BiConfFileItem _refFileItem;           // UI树当前选项目对应的分组的指向自定义配置的引用文件
		protected BiConfFileItem _candFileItem;			// UI树当前选项目对应的当前FILE对应的CAND引用的自定义配置，DESKTOP下用
		private BiCss _biCss;
		private Dictionary<string, Dictionary<string, BiConfFileItem>> _candFileItems;   //   以屏字符串和CAND文件名为键为UI树当前选项目对应的分组的指向自定义配置文件（CAND类型）的集合，DESKTOP下用
		private BiIniOPProxy _proxy;
		private int _skinIndex;
		private System.ComponentModel.IContainer components;
		private BiKeyBoardCantainer biKeyBoardCantainer;

		public BiKeyboardControl(int index)
		{
			InitializeComponent();
			this.SizeChanged += new EventHandler(OnSizeChanged);
			_skinIndex = index;
		}

		/// <summary>
		/// Keeps the container at the origin, 5 pixels smaller than the control in each direction;
		/// for example, a 452x289 control gives a 447x284 container.
		/// </summary>
		private void OnSizeChanged(object sender, EventArgs e)
		{
			System.Drawing.Rectangle newRect = this.Bounds;
			newRect.X = newRect.Y = 0;
			newRect.Width = this.Bounds.Width - 5;
			newRect.Height = this.Bounds.Height - 5;
			biKeyBoardCantainer.Bounds = newRect;
		}

		/// <summary>
		/// Skins are read from res/bds under the application's base directory. A null proxy is
		/// stored but nothing is loaded.
		/// </summary>
		public void InitKeyboard(BiIniOPProxy proxy)
		{
			_proxy = proxy;
			string skinDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res", "bds");
			if (_proxy != null)
			{
				InitKeyboard(_proxy, skinDir, _skinIndex, _proxy.ScreenType);
			}
		}

		/// <summary>
		/// Reloads with the stored proxy, index and current screen type. It does nothing until a
		/// proxy has been set.
		/// </summary>
		public void InitKeyboard()
		{
			if(_proxy != null)
			{
				string skinDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res", "bds");
				InitKeyboard(_proxy, skinDir, _skinIndex,_proxy.ScreenType);
			}
		}
		// 装载样式文件
		public void InitKeyboard(BiIniOPProxy proxy, string skinDir, int iIndex, ScreenType screenType)
		{
			// The proxy, style sheet and skin directory are filled only on the first call, and
			// later calls keep those values. The screen type is replaced on every call.
			if (_proxy == null)
				_proxy = proxy;
			if (_biCss == null)
				_biCss = new BiCss();
			if (_biCss.SkinDir == null)
				_biCss.SkinDir = skinDir;
			_biCss.ScreenType = screenType;
			string portDir = Path.Combine(skinDir, "port");
			string extension = ".ini";
			_refFileItem = new BiConfFileItem(_biCss.GetStyleList(), BiConfMgr.SkinCHs);
			_confMgr.LoadKeyboardConfs(portDir, extension, _biCss.GetStyleList(), screenType);
			// An index of -1 leaves _refFileItem null, which the check below turns into an empty
			// keyboard.
			UpdateInfo(iIndex, out _refFileItem);
			biKeyBoardCantainer.keyPan.Clean();
			// With no selection there is no file to lay out, so the keyboard stays empty.
			if (_refFileItem == null)
				return;
			InitCandFileItem(screenType);
			biKeyBoardCantainer.InitKeyboard(proxy, _refFileItem, this);
		}
		/// <summary>
		/// 更新哪些分组的参考文件不为空
		/// </summary>
		/// <param name="panelType"></param>
		/// <param name="iIndex"></param>
		/// <param name="styleName"></param>
		/// <param name="styleType"></param>
		public void UpdateConfFileList(string panelType, int iIndex, string styleName, string styleType)
		{
			_confMgr.UpdateConfFileList(panelType, iIndex, styleName, styleType);
			var fileItemOut = _confMgr.confFileList[iIndex];
		}

		/// <summary>
		/// 更新默认的配置列表FILE中的filename 及其categoryList，并加载其uiList和uiLine
		/// </summary>
		/// <param name="iIndex"></param>
		/// <returns></returns>
		public void UpdateInfo(int iIndex, out BiConfFileItem fileItemOut)
		{
			// An index of -1 means no selection and yields null; any other index must exist in
			// confFileList. The category list is loaded only once per item, but AddGenConf runs on
			// every call.
			fileItemOut = null;
			if (iIndex != -1)
			{
				fileItemOut = _confMgr.confFileList[iIndex];
				if (fileItemOut.categoryList == null)
				{
					fileItemOut.LoadConfFile();
				}
				fileItemOut.AddGenConf();
			}
		}
		/// <summary>
		/// 在移屏需要更新FILE文件的CAND,将源文件的样式应用到公用的CAND文件库的字典里的对应的CAND文件
		/// </summary>
		/// <param name="styleName"></param>
		public void UpdateCandFileItem(string styleName)
		{
			// Needs _candFileItem to have been resolved by InitCandFileItem. Only the in-memory
			// BACK_STYLE changes here; SaveCandFile writes it to disk later.
			BiConfCategoryItem catItem = _candFileItem.categoryList["CAND"];
			BiAttrType attrType = catItem.attrList["BACK_STYLE"];
			attrType.Value = styleName;
		}

		// 将字典中的候选文件集写入文件，在保存激活配置的时候调用
		public void SaveAllCand(BiIniOPProxy proxy)
		{
			// Before any candidate has been resolved, or after cleanCandFileItem, the cache is
			// null and nothing is written.
			if (_candFileItems != null)
			{
				foreach (var screenFiles in _candFileItems)
				{
					foreach (var candFile in screenFiles.Value)
					{
						SaveCandFile(candFile.Value);
					}
				}
			}
		}

		// 保存候选配置文件
		public void SaveCandFile(BiConfFileItem candFileItem)
		{
			if (candFileItem == null)
				return;
			// Only the CAND/BACK_STYLE key is set on the ini before it is written.
			BiConfCategoryItem catItem = candFileItem.categoryList["CAND"];
			string styleName = catItem.attrList["BACK_STYLE"].ToRawString();
			BiIni ini = new BiIni(candFileItem.fileName);
			ini.SetKeyValue("CAND", "BACK_STYLE", styleName);
			ini.Write();
		}

		// 这个是为了在桌面下初始化UI树当前选项对应的分组的指向自定义配置文件的集合，这个地方处理比较复杂看起来。
		public void InitCandFileItem(ScreenType screenType)
		{
			// Resolution requires a CAND category with a LAYOUT_NAME attribute; otherwise
			// _candFileItem stays null. The cache is checked before the invalid-name test and
			// before any file access.
			_candFileItem = null;
			if (_candFileItems == null)
			{
				_candFileItems = new Dictionary<string, Dictionary<string, BiConfFileItem>>();
			}
			if (_refFileItem.categoryList.ContainsKey("CAND"))
			{
				BiConfCategoryItem catItem = _refFileItem.categoryList["CAND"];
				if (catItem.attrList.ContainsKey("LAYOUT_NAME"))
				{
					BiAttrExternal attrExal = catItem.attrList["LAYOUT_NAME"] as BiAttrExternal;
					Dictionary<string, BiConfFileItem> candFileItems = null;
					// 判断之前有没有打开的文件，有则调用
					if (_candFileItems.ContainsKey(screenType.ToString()))
					{
						candFileItems = _candFileItems[screenType.ToString()];
						if (candFileItems.ContainsKey(attrExal.ToRawString()))
						{
							_candFileItem = candFileItems[attrExal.ToRawString()];
							return;
						}
					}
					if (attrExal.ToRawString().Contains(BiAttrType.s_strINVALID))  //  <!--NULL候选样式不需要处理-->
						return;
					// 根据FILE文件路径和CAND文件名获取对应的候选文件文件名
					string candFilePath = attrExal.ToRawString();
					// The path is the reference file's directory joined with the raw layout name
					// plus the suffix taken from the attribute's type description.
					candFilePath = Path.Combine(Path.GetDirectoryName(_refFileItem.fileName), candFilePath + attrExal.typeInfo.strDescVal.strDesc);
					// A missing file shows a message and leaves _candFileItem null, and nothing is
					// cached, so the next call checks the disk again.
					if (!File.Exists(candFilePath))
					{
						MessageBox.Show(candFilePath + "不存在");
						return;
					}
					_candFileItem = new BiConfFileItem(_biCss.GetStyleList(), BiConfMgr.SkinCHs);
					_candFileItem.fileName = candFilePath;
					_candFileItem.LoadConfFile();
					// The item is cached only after it loads, so later calls for the same screen
					// type and layout name return this same instance.
					if (!_candFileItems.ContainsKey(screenType.ToString()))
					{
						_candFileItems[screenType.ToString()] = new Dictionary<string, BiConfFileItem>();
					}
					Dictionary<string, BiConfFileItem> refCandFileItems = _candFileItems[screenType.ToString()];
					refCandFileItems[attrExal.ToRawString()] = _candFileItem;
				}
			}
		}

		#region 公有属性
		public BiConfFileItem refFileItem
		{
			get { return _refFileItem; }
			set { _refFileItem = value; }
		}

		public BiConfFileItem candFileItem
		{
			get { return _candFileItem; }
			set { _candFileItem = value; }
		}

		public BiConfMgr confMgr
		{
			get { return _confMgr; }
			set { _confMgr = value; }
		}
		/// <summary>
		/// 清除控件用到的资源存储，避免重复加载代码冗余
		/// </summary>
		public void cleanConf()
		{
			// _biCss exists only after InitKeyboard has run, hence the null check.
			if (_biCss != null)
			{
				_biCss.clearCache();
			}
			_confMgr.cleanConf();
			// BiConfFileItem里有静态成员,用于存储在LAYOUT=1情况下才需要加载的配置
			BiConfFileItem.CleanGenConf();
			cleanCandFileItem();
		}

		// 删除候选配置文件相关资源
		public void cleanCandFileItem()
		{
			_candFileItem = null;
			_candFileItems = null;
		}
		#endregion

		#region 属性更新

		/// <summary>
		/// Adding or deleting a row rebuilds the whole keyboard from the current reference file.
		/// </summary>
		public void OnUserAddedRow(BiConfCategoryItem catItem)
		{
			OnFileSelectionChanged(_refFileItem);
		}

		public void OnUserDeletedRow(BiConfCategoryItem catItem)
		{
			// 可能表格变了，需要刷新
			OnFileSelectionChanged(_refFileItem);
		}

		// 选择了新的文件项
		public void OnFileSelectionChanged(BiConfFileItem fileItem)
		{
			// Ignored until a proxy is set; a null item keeps the current keyboard unchanged.
			if (_proxy != null && fileItem != null)
			{
			     biKeyBoardCantainer.keyPan.Clean();
				_refFileItem = fileItem;
				InitCandFileItem(_proxy.ScreenType);
				biKeyBoardCantainer.InitKeyboard(_proxy, _refFileItem, this);
			}
		}

		public void AddCurrentStyle(BiCssStyle style)
		{
			// Needs _biCss, which is created by InitKeyboard. The new style is appended and the
			// sheet refreshed immediately.
			_biCss.GetCssStyle().Add(style);
			_biCss.UpdateStyle();
		}
		#endregion

		internal BiCss BiCss
		{
			get { return _biCss; }
			set { _biCss = value; }
		}

		public BiIniOPProxy Proxy
		{
			get { return _proxy; }
			set { _proxy = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The container's location and size set here hold only until the first SizeChanged, which
		/// moves it to the origin and sizes it to the control.
		/// </summary>
		private void InitializeComponent()
		{
			biKeyBoardCantainer = new BiKeyBoardCantainer();
			this.SuspendLayout();
			biKeyBoardCantainer.AutoScroll = true;
			biKeyBoardCantainer.Location = new System.Drawing.Point(55, 41);
			biKeyBoardCantainer.Name = "biKeyBoardCantainer";
			biKeyBoardCantainer.Size = new System.Drawing.Size(200, 108);
			biKeyBoardCantainer.TabIndex = 0;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(biKeyBoardCantainer);
			this.Name = "BiKeyboardControl";
			this.Size = new System.Drawing.Size(452, 289);
			this.ResumeLayout(false);
		}

		public BiKeyBoardCantainer BiKeyBoardCantainer
		{
			get { return biKeyBoardCantainer; }
			set { biKeyBoardCantainer = value; }
		}
	}
}
