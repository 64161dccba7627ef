/*
 * Adjusts editing behaviour to the type of configuration file chosen in the editor. CreateOpProxy
 * picks a subclass by file extension. OnFileSelectionChanged must give it the current file before
 * any rows are added or deleted. The proxy then keeps each owning category's count attribute in
 * step with its repeated rows and marks those counters and style attributes read-only.
 */
using System;
using System.Collections.Generic;


namespace BiThemeTool
{
	//ini cnd pop css部分功能的代理
	public class BiOperationProxy
	{
        /// <summary>
        /// Key: name of a repeated category. Value: the owning category and the name of the
        /// attribute counting its rows. Subclasses fill this in their constructors.
        /// </summary>
        protected Dictionary<string,KeyValuePair<string,string>> _relateAttrs = new Dictionary<string,KeyValuePair<string,string>>();

        protected BiOperationProxy()
        {
        }

        //当选择的文件改变的时候
        public virtual void OnFileSelectionChanged(BiConfFileItem fileItem)
        {
            _refFileItem = fileItem;
        }

        //当工程被卸载的时候
        public virtual void OnFileClean()
        {
            _refFileItem = null;
        }
		//跳转的代理事件
		public virtual void OnRowHeaderMouseClick(BiConfCategoryItem key)
		{
			
		}
		
		//当添加或者删除的时候，更新关联属性
        protected void ChangeReleateAttr(BiConfCategoryItem catItem,int iInc)
		{
            // Categories without an entry are left unchanged. For related ones, _refFileItem must
            // be set and must hold the owning category and attribute, or the lookups throw.
            if (_relateAttrs.ContainsKey(catItem.xmlCategoryItem._strCategoryname))
            {
                KeyValuePair<string, string> value = _relateAttrs[catItem.xmlCategoryItem._strCategoryname];
                BiAttrType attr = _refFileItem.categoryList[value.Key].attrList[value.Value];
                int iSum = 0;
                // An invalid counter counts as zero, so the first added row sets it to 1. A valid
                // count of 12 becomes 13 on add and 11 on delete.
                if (!attr.ToRawString().Contains(BiAttrType.s_strINVALID))
                {
                    iSum = int.Parse(attr.ToRawString());
                }
                iSum += iInc;
                attr.Value = iSum.ToString();
                // Marks both the counter and the row as belonging to the sub-file, so the change
                // is tied to it.
                attr.belongTo = BiBelongTo.eSubFile;
                catItem.belongTo = BiBelongTo.eSubFile;
                // Also writes the value to the linked grid cell, if one exists, so the display
                // shows the new count at once.
                if (attr.refCell != null)
                {
                    attr.refCell.Value = iSum.ToString();
                }
            }
		}
        /// <summary>
        /// user 已经完成添加一行
        /// </summary>
        public virtual void OnUserAddedRow(BiConfCategoryItem catItem)
        {
            catItem.belongTo = BiBelongTo.eSubFile;
            ChangeReleateAttr(catItem, 1);
        }
        /// <summary>
        /// user 已经完成删除一行
        /// </summary>
        public virtual void OnUserDeletedRow(BiConfCategoryItem catItem)
        {
            ChangeReleateAttr(catItem, -1);
        }

        public virtual bool ShowOnCategoryList(BiConfCategoryItem pItem)
        {
            
           return pItem.xmlCategoryItem._bRepeat==false;
        }
        protected BiConfFileItem _refFileItem;
        //不允许修改Style
        public bool IsReadOnly(BiConfCategoryItem catItem,BiAttrType attr)
        {
            if (attr.GetType().Name == "BiAttrStyle")
            {
                return true;
            }
            foreach(KeyValuePair<string,string> pair in _relateAttrs.Values)
            {
                if (catItem.xmlCategoryItem._strCategoryname == pair.Key&&attr.typeInfo.strAttrName==pair.Value)
                    return true;
            
            }
            return false;
        }
        public virtual void OnCellValueChanged(int iIndex, BiConfCategoryItem catItem, BiAttrType attr)
        { 
        }
        /// <summary>
        /// 工厂方法
        /// </summary>
        public static BiOperationProxy CreateOpProxy(string str)
        {
            BiOperationProxy proxy = null;
            // The match is exact and case-sensitive. Any other extension, ".INI" included, gets a
            // plain proxy with no related attributes.
            switch (str)
            {
                case ".ini":
                    proxy = new BiIniOPProxy();
                    break;
                case ".pop":
                    proxy = new BiPopOPProxy();
                    break;
                case ".cnd":
                    proxy = new BiCndOPProxy();
                    break;
                case ".css":
                   proxy = new BiCssOPProxy();
                   break;
                default:
                    proxy = new BiOperationProxy();
                    break;
            }
            return proxy;
        }

	}
}
