/*
 * Handles operations for .ini theme files. Adding or deleting a KEY, TIP or OFFSET row updates the
 * matching count attribute in PANEL through the base class, and KEY rows are also passed to the
 * keyboard control. AfterLoad fills in touch rectangles after a file loads. The properties hold
 * shared editor state such as the main tab, screen type, selected keys, theme loader and
 * load/export flags, which other parts of the editor set and read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BiThemeTool
{
	public class BiIniOPProxy : BiOperationProxy
    {
        BeautifyTab _main;
        BiKeyboardControl _biKeyboardControl;
        private ScreenType _screenType;
        BiConfCategoryItem _selectedKeyItem;
        List<BiConfCategoryItem> _selectedKeyItems;
        bool hasExport = false;
        bool hasLoad = false;
        private ThemeLoader _themeLoader;
        private bool _showCandLabel;
		public BiIniOPProxy():base()
		{
            // Each entry maps a repeated category to its owning category and the attribute that
            // counts its rows. For example, each KEY row added raises PANEL's KEY_NUM by one.
            _relateAttrs.Add("KEY",new KeyValuePair<string,string>("PANEL","KEY_NUM"));
            _relateAttrs.Add("TIP",new KeyValuePair<string,string>("PANEL","TIP_NUM"));
            _relateAttrs.Add("OFFSET",new KeyValuePair<string,string>("PANEL","OFFSET_NUM"));
		}
        /// <summary>
        /// 添加一行之后,重写父方法，需要刷新控件
        /// </summary>
        public override void OnUserAddedRow(BiConfCategoryItem catItem)
        {
            // The base call updates the PANEL counter first; then KEY rows are forwarded so the
            // keyboard preview adds the new key.
            base.OnUserAddedRow(catItem);
            if (catItem.xmlCategoryItem._strCategoryname == "KEY")
            {
                _biKeyboardControl.OnUserAddedRow(catItem);
            }

        }
        /// <summary>
        /// 删除一行之后，重写父方法，需要刷新控件
        /// </summary>
        public override void OnUserDeletedRow(BiConfCategoryItem catItem)
        {
            // Lowers the matching PANEL counter by one before the keyboard control is told.
            base.OnUserDeletedRow(catItem);
            if (catItem.xmlCategoryItem._strCategoryname == "KEY")
            {
                _biKeyboardControl.OnUserDeletedRow(catItem);
            }
        }
        /// <summary>
        /// 当文件加载完毕之后的回调函数
        /// </summary>
        public void AfterLoad(BiConfFileItem item )
        {
            // Every KEY whose TOUCH_RECT is marked invalid takes the raw text of its VIEW_RECT, so
            // a key without its own touch area uses its visible rectangle. Both attributes must
            // exist on each KEY, or the indexer throws KeyNotFoundException.
            foreach (BiConfCategoryItem key in item.GetCatItemList("KEY"))
            {
                BiAttrType attrTouchRect = key.attrList["TOUCH_RECT"];
                if (attrTouchRect.ToRawString().Contains(BiAttrType.s_strINVALID))
                {
                    attrTouchRect.Value = key.attrList["VIEW_RECT"].ToRawString();
                }
            }
        }
        /// <summary>
        /// Shows only categories that are not repeatable, the same rule as the base class.
        /// </summary>
        public override bool ShowOnCategoryList(BiConfCategoryItem pItem)
        {
            return pItem.xmlCategoryItem._bRepeat == false;
        }
        /// <summary>
        /// 当选择某个按键的列表时回调
        /// </summary>
        public void OnSelectKeys(List<BiConfCategoryItem> keys)
        {
            // Replaces the selection reference; the list is stored, not copied.
            SelectedKeyItems = keys;
        }
        public BeautifyTab Main
        {
            get
            {
                return _main;
            }
            set
            {
                _main = value;
            }
        }
        
        public ScreenType ScreenType
        {
            get
            {
                return _screenType;
            }
            set
            {
                _screenType = value;
            }
        }
        public List<BiConfCategoryItem> SelectedKeyItems
        {
            get
            {
                return _selectedKeyItems;
            }
            set
            {
                _selectedKeyItems = value;
            }
        }
        public bool HasExport
        {
            get
            {
                return hasExport;
            }
            set
            {
                hasExport = value;
            }
        }
        public bool HasLoad
        {
            get
            {
                return hasLoad;
            }
            set
            {
                hasLoad = value;
            }
        }
        public ThemeLoader ThemeLoader
        {
            get
            {
                return _themeLoader;
            }
            set
            {
                _themeLoader = value;
            }
        }

        public bool ShowCandLabel
        {
            get
            {
                return _showCandLabel;
            }
            set
            {
                _showCandLabel = value;
            }
        }

    }
}
