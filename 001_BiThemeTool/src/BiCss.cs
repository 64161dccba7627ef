/*
 * Caches each screen orientation's stylesheet data: its path, the parsed styles, image slices,
 * images, a style-id list and the highest style number. Assigning ScreenType runs InitData, which
 * loads that screen through BiCssStyle.LoadStyles the first time and then merges in the template
 * resources. If port and land resolve to the same stylesheet, oneCss is set and both screens share
 * the same loaded lists and the port entry of the max table. SkinDir must be set before
 * ScreenType, and LoadTemplateRes must run first for templates to be merged. clearCache drops
 * everything except the template resources.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace BiThemeTool
{
	/// <summary>
	/// 保存当前风格所有数据
	/// </summary>
	class BiCss
	{
		/// <summary>
		/// The parameterless getters read this screen's data; it changes only through the
		/// ScreenType setter.
		/// </summary>
		ScreenType _screenType;
		string _skinDir;
		/// <summary>
		/// Set once port and land resolve to the same stylesheet path.
		/// </summary>
		public bool oneCss = false;

		Dictionary<ScreenType, string> _cssPath;
		Dictionary<ScreenType, List<BiCssStyle>> _cssStyles;
		Dictionary<ScreenType, Dictionary<string, List<BiImgSlice>>> _slices;//bpm,bmp
		Dictionary<ScreenType, Dictionary<string, Image>> _images;

		/// <summary>
		/// Per screen, maps each style id to its display text, with the "-1" default entry added
		/// first; UpdateStyle builds it.
		/// </summary>
		Dictionary<ScreenType, Dictionary<string, string>> _styleListDic;
		/// <summary>
		/// Per screen, the highest numeric style id seen so far; -1 means no numbered style.
		/// </summary>
		Dictionary<ScreenType, int> _maxStyleNameDic;

		Dictionary<string, List<BiImgSlice>> _templateImgSlices;
		Dictionary<string, Image> _templateImages;
		/// <summary>
		/// Port or land
		/// </summary>
		public ScreenType ScreenType
		{
			// Write-only: each assignment runs InitData, which loads the screen on first selection
			// and only reuses the cache after that.
			set
			{
				_screenType = value;
				InitData();
			}
		}

		public string SkinDir
		{
			get { return _skinDir; }
			set
			{
				_skinDir = value;
			}
		}


		public Dictionary<string, List<BiImgSlice>> TemplateImgSlices
		{
			get { return _templateImgSlices; }
			set { _templateImgSlices = value; }
		}
		public Dictionary<string, Image> TemplateImages
		{
			get { return _templateImages; }
			set { _templateImages = value; }
		}

		public BiCss()
		{
		}

		/// <summary>
		/// Throws KeyNotFoundException if no ScreenType was assigned after construction or
		/// clearCache, because InitMax has then created no entry.
		/// </summary>
		public int GetMax()
		{
			if(oneCss)
			{
				return _maxStyleNameDic[ScreenType.port];
			}
			else
			{
				return _maxStyleNameDic[_screenType];
			}
		}

		/// <summary>
		/// 获取所有style name index
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, string> GetStyleList()
		{
			if(_styleListDic == null)
			{
				_styleListDic = new Dictionary<ScreenType, Dictionary<string, string>>();
			}
			// The first call for a screen builds the list; later calls return the cached
			// dictionary until UpdateStyle runs again.
			if(!_styleListDic.ContainsKey(_screenType))
			{
				//更新stylelist
				UpdateStyle();
			}
			return _styleListDic[_screenType];
		}

		public void LoadTemplateRes(
			Dictionary<string, List<BiImgSlice>> tempSilce,
			Dictionary<string, Image> tempImg)
		{

			if(_templateImgSlices == null)
			{
				_templateImgSlices = new Dictionary<string, List<BiImgSlice>>();
			}
			if(_templateImages == null)
			{
				_templateImages = new Dictionary<string, Image>();
			}

			// A repeated key overwrites the earlier entry instead of failing.
			foreach(KeyValuePair<string, List<BiImgSlice>> kp in tempSilce)
			{
				_templateImgSlices[kp.Key] = kp.Value;
			}
			foreach(KeyValuePair<string, Image> kp in tempImg)
			{
				_templateImages[kp.Key] = kp.Value;
			}

		}

		public void MergeTemplateRes()
		{
			// Copies template slices and images into each loaded screen's tables, replacing
			// entries with matching keys; when both screens share dictionaries, each write reaches
			// both.
			if(_templateImages != null && _templateImgSlices != null)
			{
				bool inPort = false;
				if(_slices.ContainsKey(ScreenType.port))
				{
					inPort = true;
				}
				bool inLand = false;
				if(_images.ContainsKey(ScreenType.land))
				{
					inLand = true;
				}

				foreach(KeyValuePair<string, List<BiImgSlice>> kp in _templateImgSlices)
				{
					if(inPort)
					{
						_slices[ScreenType.port][kp.Key] = kp.Value;
					}
					if(inLand)
					{
						_slices[ScreenType.land][kp.Key] = kp.Value;
					}
				}
				foreach(KeyValuePair<string, Image> kp in _templateImages)
				{
					if(inPort)
					{
						_images[ScreenType.port][kp.Key] = kp.Value;
					}
					if(inLand)
					{
						_images[ScreenType.land][kp.Key] = kp.Value;
					}
				}

			}

		}

		/// <summary>
		/// check是否为空，为空则为"";不为空则返回它的文件目录（检查res是否存在，而有的有http的addWaterMarker.css下却没有res文件夹，又要检查res文件夹），返回css文件夹的位置
		/// </summary>
		/// <returns></returns>
		public string GetCss()
		{
			return GetCss(_screenType);
		}

		public string GetCss(ScreenType screenType)
		{
			if(_cssPath == null)
			{
				_cssPath = new Dictionary<ScreenType, string>();
			}
			// The result is cached per screen even when it is null, so a stylesheet added on disk
			// later is found only after clearCache.
			if(!_cssPath.ContainsKey(screenType))
			{
				string strConfDir = Path.Combine(_skinDir, screenType.ToString());
				_cssPath[screenType] = GetCssFilePath(strConfDir);
			}
			return _cssPath[screenType];
		}
		/// <summary>
		/// check是否为空，为空则为"";不为空则返回它的文件目录（检查res是否存在，而有的有http的addWaterMarker.css下却没有res文件夹，又要检查res文件夹），返回css文件夹的位置
		/// Return null if no css there.
		/// </summary>
		/// <param name="strConfDir"></param>
		/// <returns></returns>
		private string GetCssFilePath(string strConfDir)
		{
			string filepath = null;
			// Example: with skin dir C:\skin and port, the first candidate is C:\skin\port\res; if
			// that folder is missing, two trailing segments are cut and res is added again, giving
			// C:\skin\res.
			strConfDir += Path.DirectorySeparatorChar + "res";

			if(!Directory.Exists(strConfDir))//确实存在addWaterMarker.css时却出现不存在res文件夹的情况，返回上一层
			{
				strConfDir = strConfDir.Substring(0, strConfDir.LastIndexOf(Path.DirectorySeparatorChar));
				strConfDir = strConfDir.Substring(0, strConfDir.LastIndexOf(Path.DirectorySeparatorChar));
				strConfDir += Path.DirectorySeparatorChar + "res";
			}
			if(Directory.Exists(strConfDir))
			{
				string[] cssFiles = Directory.GetFiles(strConfDir, "*.css");
				//有多个不管，有0个返回null
				if(cssFiles.Length == 1)
				{
					filepath = cssFiles[0];
				}
			}
			return filepath;
		}

		/// <summary>
		/// 通过csHeads里细碎styles获取csStyle类（又通过里面的构造函数又细碎分成BiProperty, BiState）很多复杂的操作，每一行属性和内含块，总合在一起那就是一个大大的csstyles类！
		/// 这个大类设置好连接关系后，其它类比如csProperty需要定义使用这个大类时，传入引用去给他赋值（连接关系，例如颜色名字，以便它去寻找text里的colorname以改变颜色）
		/// </summary>
		/// <returns></returns>
		public List<BiCssStyle> GetCssStyle()
		{
			return GetCssStyle(_screenType);
		}

		public List<BiCssStyle> GetCssStyle(ScreenType screenType)
		{
			// Throws KeyNotFoundException for a screen not yet loaded through InitData.
			return _cssStyles[screenType];
		}

		/// <summary>
		/// 设置cssstyles
		/// </summary>
		/// <returns></returns>
		private void LoadStyle(ScreenType screenType)
		{
			string filepath = GetCss(screenType);

			string pPort = GetCss(ScreenType.port);
			string pLand = GetCss(ScreenType.land);
			// Paths are compared as strings, so two null results also count as equal.
			if(pPort == pLand)
			{
				oneCss = true;
			}

			if(oneCss)
			{
				// When the other screen is already loaded, its style list, slices and images are
				// reused by reference instead of parsing the file again.
				if(screenType == ScreenType.land && _cssStyles.ContainsKey(ScreenType.port))
				{
					_cssStyles[screenType] = _cssStyles[ScreenType.port];
					_slices[screenType] = _slices[ScreenType.port];
					_images[screenType] = _images[ScreenType.port];
					return;
				}
				else if(screenType == ScreenType.port && _cssStyles.ContainsKey(ScreenType.land))
				{
					_cssStyles[screenType] = _cssStyles[ScreenType.land];
					_slices[screenType] = _slices[ScreenType.land];
					_images[screenType] = _images[ScreenType.land];
					return;
				}
			}


			List<BiCssStyle> css;
			Dictionary<string, List<BiImgSlice>> imgslices;
			Dictionary<string, Image> imgs;
			// Parses the stylesheet into the styles, image slices and images stored below for this
			// screen.
			BiCssStyle.LoadStyles(filepath, true, out css, out imgslices, out imgs, "");
			{
				_cssStyles[screenType] = css;
				_slices[screenType] = imgslices;
				_images[screenType] = imgs;
			}
		}

		/// <summary>
		/// 获取_slices
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, List<BiImgSlice>> GetSlice()
		{
			return GetSlice(_screenType);
		}

		public Dictionary<string, List<BiImgSlice>> GetSlice(ScreenType screenType)
		{
			return _slices[screenType];
		}
		/// <summary>
		/// 获取_images
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, Image> GetImage()
		{
			return GetImage(_screenType);
		}

		public Dictionary<string, Image> GetImage(ScreenType screenType)
		{
			return _images[screenType];
		}

		private void InitData()
		{
			if(_cssStyles == null)
			{
				_cssStyles = new Dictionary<ScreenType, List<BiCssStyle>>();
			}
			if(_slices == null)
			{
				_slices = new Dictionary<ScreenType, Dictionary<string, List<BiImgSlice>>>();
			}
			if(_images == null)
			{
				_images = new Dictionary<ScreenType, Dictionary<string, Image>>();
			}
			// Loading and merging happen only the first time a screen is selected.
			if(!_cssStyles.ContainsKey(_screenType))
			{
				LoadStyle(_screenType);
				MergeTemplateRes();
			}
			InitMax();
			// Rechecked here so oneCss is also set when LoadStyle was skipped for a cached screen.
			if(GetCss(ScreenType.port) == GetCss(ScreenType.land))
			{
				oneCss = true;
			}
		}

		private void InitMax()
		{
			if(_maxStyleNameDic == null)
			{
				_maxStyleNameDic = new Dictionary<ScreenType, int>();
			}
			// With one shared sheet the port entry counts for both screens, as GetMax reads it.
			ScreenType key = oneCss ? ScreenType.port : _screenType;
			if(!_maxStyleNameDic.ContainsKey(key))
			{
				// UpdateStyle only ever raises this starting value.
				_maxStyleNameDic[key] = -1;
			}
		}

		/// <summary>
		/// 设置_styleListDic和_maxStyleNameDic(从所有csstyle中提取)
		/// </summary>
		public void UpdateStyle()
		{

			if(_styleListDic == null)
			{
				_styleListDic = new Dictionary<ScreenType, Dictionary<string, string>>();
			}
			if(!_styleListDic.ContainsKey(_screenType))
			{
				_styleListDic[_screenType] = new Dictionary<string, string>();
			}
			// The dictionary is rebuilt on each call; "-1" always maps to the default style name.
			_styleListDic[_screenType].Clear();
			_styleListDic[_screenType].Add((-1).ToString(), BiAttrStyle.s_strDefStyle);

			int max = -1;
			foreach(BiCssStyle style in GetCssStyle())
			{
				// Drops the first five characters and parses the rest, so a name such as style12
				// gives id 12; a non-numeric remainder makes int.Parse throw, and a repeated id
				// makes Add throw.
				string id = style.styleName.Substring(5);
				_styleListDic[_screenType].Add(id, id);
				//取得最大风格名称
				int n = int.Parse(id);
				if(n > max)
				{
					max = n;
				}
			}
			InitMax();
			ScreenType key = oneCss ? ScreenType.port : _screenType;
			// The stored maximum only grows: if 5 is stored and only styles 1 and 2 remain, it
			// stays 5.
			if(max > _maxStyleNameDic[key])
			{
				_maxStyleNameDic[key] = max;
			}
		}

		/// <summary>
		/// 清空缓存
		/// </summary>
		public void clearCache()
		{
			// The template resources are kept; the next ScreenType assignment reloads everything
			// else, oneCss included.
			_skinDir = null;
			// Reset here and recomputed on the next load, because it depends on the new skin's
			// paths.
			oneCss = false;
			_images = null;

			_cssPath = null;
			_cssStyles = null;
			_maxStyleNameDic = null;
			_styleListDic = null;
			_slices = null;
		}
	}
}
