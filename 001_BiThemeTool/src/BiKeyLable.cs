/*
 * Paints one themed keyboard key as a transparent label and supplies static drawing helpers for
 * skin pieces: keys, key backgrounds, the panel backdrop, the bar and a candidate strip. A paint
 * reads the key's style names from the item stored in Tag and looks each name up in the style list
 * of the shared keyboard control. It then crops the referenced slice out of its sprite sheet,
 * optionally recolors it with a theme color, and stretches it over the target with nine-slice
 * scaling. The static helpers reach the keyboard control through a static field that each
 * constructor overwrites. At least one label must therefore exist before any helper runs, and
 * every label uses the control passed in last.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;

namespace BiThemeTool
{
	/// <summary>
	/// Hover state belongs to each label, but the keyboard control, the image maps and the last
	/// centered candidate rectangle are static and shared by every instance.
	/// </summary>
	public class BiKeyLable : Label
	{
		/// <summary>
		/// Static, so one sheet-name-to-image map is shared by every label; dictImages exposes it
		/// read-only.
		/// </summary>
		protected static Dictionary<string, Image> _dictImages;
		/// <summary>
		/// Static slice lists keyed by sheet name, shared by every label and exposed through
		/// dictImgSlices.
		/// </summary>
		protected static Dictionary<string ,List<BiImgSlice>> _dictImgSlices;
		protected static List<BiCssStyle> _listStyles;
		protected ThemeLoader _theme;
		/// <summary>
		/// Set while the pointer rests on the label and cleared when it leaves; DrawStyles reads it
		/// to choose the highlight or normal theme colors.
		/// </summary>
		private bool showHightLight;
		/// <summary>
		/// Written by DrawCandImage with the rectangle where an unsliced candidate image was
		/// centered.
		/// </summary>
		private static Rectangle rect ;
		/// <summary>
		/// Static and overwritten by every constructor, so the static draw methods use the control
		/// given to the most recently built label; it is null until the first label exists.
		/// </summary>
		private static BiKeyboardControl _biKeyboardControl;

		public Dictionary<string ,List<BiImgSlice>> dictImgSlices{
			get{return _dictImgSlices;}
		}
		
		public Dictionary<string ,Image> dictImages{
			get{return _dictImages;}
		}

		
		/// <summary>
		/// Setting Parent adds the label to the parent's Controls collection, and Tag must hold a
		/// BiConfCategoryItem for DrawStyles. The transparent back color lets the parent's painting
		/// show around the key image. Hover handlers are not attached here; InitEventHandlers does
		/// that.
		/// </summary>
		public BiKeyLable(Control parent, BiConfCategoryItem catItem,BiKeyboardControl biKeyboardControl)
		{
			_theme = biKeyboardControl.Proxy.ThemeLoader;
			this.Parent = parent;
			this.Tag = catItem;
			_biKeyboardControl = biKeyboardControl;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Font = BiFonts.KeyFont;
			
		}
		
		/// <summary>
		/// The base paints the label text first and the skin is drawn over it, so any Text set on
		/// the label can be covered by the key images.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			this.DrawStyles(e.Graphics);
		}
		
		/// <summary>
		/// MouseHover fires only after the pointer has rested on the control, so the highlight
		/// appears after a short delay rather than on entry. Refresh repaints at once instead of
		/// waiting for the next paint message.
		/// </summary>
		private void OnMouseHover(object sender, EventArgs arg)
		{
			this.showHightLight = true;
			this.Refresh();
		}
		
		private void OnMouseLeave(object sender, EventArgs arg)
		{
			this.showHightLight = false;
			this.Refresh();
		}
		
		/// <summary>
		/// Each call adds another subscription, so calling it twice makes every hover and leave
		/// refresh twice.
		/// </summary>
		public void InitEventHandlers()
		{
			this.MouseHover += new EventHandler(this.OnMouseHover);
			this.MouseLeave += new EventHandler(this.OnMouseLeave);
		}

		/// <summary>
		/// Assumes the parent is a BiKeyboardPanel; with any other parent the as cast yields null
		/// and reading proxy throws NullReferenceException.
		/// </summary>
		BiIniOPProxy proxy {
			get{
				return (this.Parent as BiKeyboardPanel).proxy;
			}
		}
		
		/// <summary>
		/// Draws the background first and the foreground on top of it; reversing the order would
		/// hide the key label under its background.
		/// </summary>
		public void DrawStyles(System.Drawing.Graphics g)
		{
			BiConfCategoryItem catItem = this.Tag as BiConfCategoryItem;
			string styleName = catItem.attrList["BACK_STYLE"].ToRawString();
			string CENTER = catItem.attrList["CENTER"].ToRawString();
			// Bounds is in the parent's coordinates while painting happens in the label's own, so
			// the origin is reset to cover the whole label.
			Rectangle r = this.Bounds;
			r.X = 0;
			r.Y = 0;
			DrawBackStyle(r,g,styleName,true,showHightLight,_theme);
			styleName = catItem.attrList["FORE_STYLE"].ToRawString();
			// For these three CENTER values a fixed glyph is drawn in the theme font color instead
			// of the fore style image; when that color is Empty the untinted fore style image is
			// used, as for other keys.
			if(CENTER == "F16")
			{
				// Centering on both axes within r puts the glyph in the middle of the key whatever
				// its size.
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				Color theme_color;
				if (showHightLight) {
					theme_color = this._theme.K_FONT_HL;
				} else {
					theme_color = this._theme.K_FONT_NM;
				}
				
				// Color.Empty marks a theme without a font color, which falls back to the style's
				// own image without tinting.
				if (theme_color.Equals(Color.Empty)) {
					DrawStyle(r, g, styleName, true);
				} else {
					using (Brush brush = new SolidBrush(theme_color)) {
						g.DrawString("中", BiFonts.KeyFont, brush, r, format);
					}
				}
			}
			else if(CENTER == "F1")
			{
				StringFormat format 		= new StringFormat();
				format.Alignment 			= StringAlignment.Center;
				format.LineAlignment 		= StringAlignment.Center;
				Color theme_color;
				if (showHightLight) {
					theme_color = this._theme.K_FONT_HL;
				} else {
					theme_color = this._theme.K_FONT_NM;
				}
				if (theme_color.Equals(Color.Empty)) {
					DrawStyle(r, g, styleName, true);
				} else {
					using (Brush brush = new SolidBrush(theme_color)) {
						g.DrawString("符", BiFonts.KeyFont, brush, r, format);
					}
				}
			}
			else if(CENTER == "F6")
			{
				StringFormat format 		= new StringFormat();
				format.Alignment 			= StringAlignment.Center;
				format.LineAlignment 		= StringAlignment.Center;
				Color theme_color;
				if (showHightLight) {
					theme_color = this._theme.K_FONT_HL;
				} else {
					theme_color = this._theme.K_FONT_NM;
				}
				if (theme_color.Equals(Color.Empty)) {
					DrawStyle(r, g, styleName, true);
				} else {
					using (Brush brush = new SolidBrush(theme_color)) {
						g.DrawString("数", BiFonts.KeyFont, brush, r, format);
					}
				}
			}
			else{
				// Other keys use the fore style image tinted with the theme font color, or
				// untinted when that color is Empty.
				if(showHightLight)
				{
					if(this._theme.K_FONT_HL.Equals(Color.Empty)){
						DrawStyle(r,g, styleName,true);
					}else{
						DrawForeStyle(r, g, styleName, true, this._theme.K_FONT_HL);
					}
				}
				else
				{
					if(this._theme.K_FONT_NM.Equals(Color.Empty)){
						DrawStyle(r,g, styleName,true);
					}else{
						DrawForeStyle(r, g, styleName, true, this._theme.K_FONT_NM);
					}
				}
			}
			
		}
		
		/// <summary>
		/// Uses the control's size in its own client coordinates, so the style fills the control
		/// from its top-left corner.
		/// </summary>
		public static void DrawStyle(Control ctrl,Graphics g,string styleName,bool bDrawColor)
		{
			
			Rectangle r = ctrl.Bounds;
			r.X = 0;
			r.Y = 0;
			DrawStyle(r, g, styleName, bDrawColor);
		}
		
		/// <summary>
		/// Looks up the style by name, then draws it tinted with the theme's highlight or normal
		/// back color. If the chosen theme color is Empty nothing is drawn, not even the style's
		/// plain color, and an unknown style name also draws nothing.
		/// </summary>
		public static void DrawBackStyle(Rectangle destRect, Graphics g, string styleName, bool bDrawColor, bool showHighLight, ThemeLoader theme){
			BiCssStyle style = null;
			foreach (BiCssStyle s in _biKeyboardControl.BiCss.GetCssStyle()) {
				// Style names carry a five-character prefix that is dropped before comparing; the
				// first match wins, and a name shorter than five characters makes Substring throw.
				string name = s.styleName.Substring(5);
				if (name == styleName) {
					style = s;
					break;
				}
			}

			if (showHighLight) {
				if (!theme.K_BACK_HL.Equals(Color.Empty)) {
					DrawBackHLStyle(destRect, g, style, bDrawColor, theme.K_BACK_HL);
				}
			} else {
				if (!theme.K_BACK_NM.Equals(Color.Empty)) {
					DrawBackStyle(destRect, g, style, bDrawColor, theme.K_BACK_NM);
				}
			}
		}
		
		/// <summary>
		/// Finds the named style the same way as DrawBackStyle and passes it to DrawKeyStyle, which
		/// can paint key letters itself instead of copying them from the sheet.
		/// </summary>
		public static void DrawForeStyle(Rectangle destRect, Graphics g, string styleName, bool bDrawColor, Color color)
		{
			BiCssStyle style=null;
			foreach(BiCssStyle s in _biKeyboardControl.BiCss.GetCssStyle())
			{
				string name = s.styleName.Substring(5);
				
				if(	name == styleName)
				{
					style = s;
					break;
				}
			}
			DrawKeyStyle(destRect, g, style, bDrawColor, color);
		}
		
		/// <summary>
		/// Untinted variant: the style's slice is drawn in its original colors, or its plain normal
		/// color when it has no slice and bDrawColor is set.
		/// </summary>
		public static void DrawStyle(Rectangle destRect, Graphics g, string styleName, bool bDrawColor)
		{
			BiCssStyle style=null;
			foreach(BiCssStyle s in _biKeyboardControl.BiCss.GetCssStyle())
			{
				string name = s.styleName.Substring(5);
				
				if(name == styleName)
				{
					style = s;
					break;
				}
			}
			DrawStyle(destRect, g, style, bDrawColor);
		}
		
		/// <summary>
		/// Draws the highlight slice and then the normal slice over the same rectangle, both
		/// recolored with theme_color by ChangeColor. The normal slice reference is read here
		/// without a null or -1 check, so it must be valid whenever a highlight slice is.
		/// </summary>
		public static void DrawBackHLStyle(Rectangle destRect, Graphics g, BiCssStyle style, bool bDrawColor, Color theme_color)
		{
			if (style != null)
			{
				// A null slice name or an index of -1 means the style has no highlight image.
				if (style.refSliceNameHighLight != null&& style.imgIndexHighLight!=-1)
				{
					BiCss css = _biKeyboardControl.BiCss;
					// Slice indexes are one-based, so index 1 reads the first entry of the sheet's
					// slice list.
					Rectangle srcRect = css.GetSlice()[style.refSliceNameHighLight][style.imgIndexHighLight - 1].srcRect;
					Rectangle innerRect = css.GetSlice()[style.refSliceNameHighLight][style.imgIndexHighLight - 1].innerRect;
					Image img_hl = GetPart(css.GetImage()[style.refSliceNameHighLight],
					                       0,0,
										   srcRect.Width, srcRect.Height,
										   srcRect.X, srcRect.Y);
					ImgColorChanger changer = new ImgColorChanger();
					Image img_change_hl = changer.ChangeColor(img_hl, theme_color);
					// innerRect is stored in sheet coordinates and is shifted by the slice origin
					// once the slice sits in its own bitmap. Example: srcRect at (40,100) and
					// innerRect at (46,106) give innerRect at (6,6). A width of 0 means no
					// stretchable center and is left alone so DrawStretchedImage centers the
					// image.
					if (innerRect.Width != 0) {
						innerRect.X -= srcRect.X;
						innerRect.Y -= srcRect.Y;
					}
					// The cropped bitmap starts at the origin, so the source rectangle is moved
					// there too.
					srcRect.X = 0;
					srcRect.Y = 0;
					
					DrawStretchedImage(destRect, g, srcRect, innerRect, img_change_hl);
					// GetPart and ChangeColor return new images owned by this method, so both are
					// disposed after drawing.
					img_hl.Dispose();
					img_change_hl.Dispose();
					Rectangle srcRect_normal = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].srcRect;
					Rectangle innerRect_normal = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].innerRect;
					Image img_normal = GetPart(css.GetImage()[style.refSliceNameNormal],
					                       0,0,
										   srcRect_normal.Width, srcRect_normal.Height,
										   srcRect_normal.X, srcRect_normal.Y);
					// The normal slice gets the same theme color, so both layers of a highlighted
					// key share one tint.
					Image img_change_normal = changer.ChangeColor(img_normal, theme_color);
					if (innerRect_normal.Width != 0) {
						innerRect_normal.X -= srcRect_normal.X;
						innerRect_normal.Y -= srcRect_normal.Y;
					}
					srcRect_normal.X = 0;
					srcRect_normal.Y = 0;
					DrawStretchedImage(destRect, g, srcRect_normal, innerRect_normal, img_change_normal);
					img_normal.Dispose();
					img_change_normal.Dispose();
				}
				else if (bDrawColor && style.colorHighLight != Color.Empty)
				{
					//else draw highlight color//
					Color color = style.colorHighLight;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, destRect);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Fills rect with a solid color using a brush created and disposed per call.
		/// </summary>
		public static void DrawColor(Rectangle rect, Graphics g, Color color)
		{
	        Brush brush = new SolidBrush(color);
			g.FillRectangle(brush, rect);
			brush.Dispose();
		}
		
		/// <summary>
		/// Key variant of DrawForeStyle: GetKeyPart may paint the key's letters in theme_color on a
		/// blank bitmap in place of copying the slice. The result is recolored with ChangeColor_A
		/// and then nine-slice stretched.
		/// </summary>
		public static void DrawKeyStyle(Rectangle destRect, Graphics g, BiCssStyle style, bool bDrawColor, Color theme_color)
		{
			if (style != null)
			{
				if (style.refSliceNameNormal != null && style.imgIndexNormal != -1)
				{
					BiCss css = _biKeyboardControl.BiCss;
					Rectangle srcRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].srcRect;
					Rectangle innerRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].innerRect;
					
					Image img = GetKeyPart(css.GetImage()[style.refSliceNameNormal], theme_color,
					                       0,0,
										   srcRect.Width, srcRect.Height,
										   srcRect.X, srcRect.Y);
					ImgColorChanger changer = new ImgColorChanger();
					Image img_change = changer.ChangeColor_A(img, theme_color);
					if (innerRect.Width != 0) 
					{
						innerRect.X -= srcRect.X;
						innerRect.Y -= srcRect.Y;
					}
					srcRect.X = 0;
					srcRect.Y = 0;
					
					DrawStretchedImage(destRect, g, srcRect, innerRect, img_change);
					img.Dispose();
					img_change.Dispose();
				}
				else if (bDrawColor && style.colorNormal != Color.Empty)
				{
					Color color = style.colorNormal;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, destRect);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Returns a new pPartWidth by pPartHeight bitmap for one slice. Slices whose size and
		/// sheet y offset match the tables below get text drawn in theme_color instead of pixels.
		/// Any other size or offset falls back to a pixel copy from originalImg, as in GetPart. The
		/// caller owns and disposes the returned bitmap.
		/// </summary>
		public static Bitmap GetKeyPart(Image originalImg, Color theme_color,
                    int pPartStartPointX, int pPartStartPointY, int pPartWidth, int pPartHeight,
                    int pOrigStartPointX, int pOrigStartPointY)
		{
            Bitmap imgPart = new Bitmap(pPartWidth, pPartHeight);
            Graphics gPart = Graphics.FromImage(imgPart);
			// Anti-aliased text gives smooth letter edges on the transparent bitmap.
			gPart.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
            Rectangle distRect = new Rectangle(new Point(pPartStartPointX, pPartStartPointY), new Size(pPartWidth, pPartHeight));
            Rectangle origRect = new Rectangle(new Point(pOrigStartPointX, pOrigStartPointY), new Size(pPartWidth, pPartHeight));
			
			// && binds tighter than ||, so this branch runs for a 24 by 46 slice or for any slice
			// 44 pixels high, whatever its width.
			if(pPartWidth==24 && pPartHeight==46 || pPartHeight == 44)
			{
				string letter = "";
				// The slice's y offset in the sheet selects the letter; an offset not listed
				// copies the slice pixels and returns early.
				switch(pOrigStartPointY)
				{
					case 680:
					{
						letter = "A"; 
					}break;
					case 726:{
						letter = "S"; 
					}break;
					case 772:{
						letter = "D"; 
					}break;
					case 818:{
						letter = "F"; 
					}break;
					case 864:{
						letter = "G"; 
					}break;
					case 910:{
						letter = "H"; 
					}break;
					case 954:{
						letter = "J"; 
					}break;
					case 1000:{
						letter = "K"; 
					}break;
					case 1046:{
						letter = "L"; 
					}break;
					case 1092:{
						letter = "Z"; 
					}break;
					case 1138:{
						letter = "X"; 
					}break;
					case 1184:{
						letter = "C"; 
					}break;
					case 1230:{
						letter = "V"; 
					}break;
					case 1276:{
						letter = "B"; 
					}break;
					case 1322:{
						letter = "N"; 
					}break;
					case 1368:{
						letter = "M"; 
					}break;
                    default: { gPart.DrawImage(originalImg, distRect, origRect, GraphicsUnit.Pixel); gPart.Dispose(); return imgPart; }
				}
				SizeF strSize = gPart.MeasureString(letter,BiFonts.KeyFont);
				float x = distRect.X;
				float y = distRect.Y;
				x = (pPartWidth-strSize.Width)/2;
				y = (pPartHeight-strSize.Height)/2;
				// The centered StringFormat alone positions the letter, centered in the whole
				// part.
				StringFormat format 		= new StringFormat();
				format.Alignment 			= StringAlignment.Center;
				format.LineAlignment 		= StringAlignment.Center;
				gPart.DrawString(letter,BiFonts.KeyFont,new SolidBrush(theme_color), distRect,format);
				gPart.Dispose();
				return imgPart;
			}
			
			// Widths 31 and 32 with height 68 are two-line keys: a smaller digit at the top and a
			// letter below. Other heights at these widths fall through to the later checks.
			if(pPartWidth==31 || pPartWidth == 32)
			{
				if(pPartHeight==68)
				{
					string firstRow="";
					string secondRow = "";
					// The listed offsets are 68 pixels apart, one slice height per step down the
					// sheet column.
					switch(pOrigStartPointY){
						case 0:{
							firstRow = "1";
							secondRow = "Q";
							
						}break;
						case 68:{
							firstRow = "2";
							secondRow = "W";
							
						}break;
						case 136:{
							firstRow = "3";
							secondRow = "E";
							
						}break;
						case 204:{
							firstRow = "4";
							secondRow = "R";
							
						}break;
						case 272:{
							firstRow = "5";
							secondRow = "T";
							
						}break;
						case 340:{
							firstRow = "6";
							secondRow = "Y";
							
						}break;
						case 408:{
							firstRow = "7";
							secondRow = "U";
							
						}break;
						case 476:{
							firstRow = "8";
							secondRow = "I";
							
						}break;
						case 544:{
							firstRow = "9";
							secondRow = "O";
							
						}break;
						case 612:{
							firstRow = "0";
							secondRow = "P";
							
						}break;
                        default: { gPart.DrawImage(originalImg, distRect, origRect, GraphicsUnit.Pixel); gPart.Dispose(); return imgPart; }
					}
					
					// The digit uses the key font six points smaller; this Font is created here
					// and disposed before returning.
					Font font = new Font(BiFonts.KeyFont.FontFamily,BiFonts.KeyFont.Size-6,BiFonts.KeyFont.Style);
					SizeF firstRowStrSize = gPart.MeasureString(firstRow, font);
					SizeF secondRowStrSize = gPart.MeasureString(secondRow, BiFonts.KeyFont);
					float x1 = 0;
					float x2 = 0;
					float y1 = 0;
					float y2 = 0;
					x1 = distRect.X + (pPartWidth-firstRowStrSize.Width)/2;
					y1 = distRect.Y;
					x2 = distRect.X + (pPartWidth-secondRowStrSize.Width)/2;
					// Places the letter in the space under the digit, pulled up 6 pixels. Example:
					// with a 68 high part, a 14 high digit and a 22 high letter, y2 = (68 - 14 -
					// 22) / 2 + 14 - 6 = 24.
					y2 = (pPartHeight-firstRowStrSize.Height-secondRowStrSize.Height)/2+firstRowStrSize.Height-6;
					gPart.DrawString(firstRow, font, new SolidBrush(theme_color), x1, y1);
					gPart.DrawString(secondRow, BiFonts.KeyFont, new SolidBrush(theme_color), x2, y2);
				
					gPart.Dispose();
					font.Dispose();
					return imgPart;
				}
				
			}
			// 56 by 68 slices are keypad keys: a small digit at the top and letters below it.
			if(pPartWidth==56 && pPartHeight == 68)
			{
				string secondRow="";
				string firstRow = "";
				Font font = new Font(BiFonts.KeyFont.FontFamily,BiFonts.KeyFont.Size-6,BiFonts.KeyFont.Style);
				// Most listed offsets only set the two strings and fall through to the shared
				// drawing after the switch; the cases 4882, 4678 and 4814 draw their own layout
				// and return directly.
				switch(pOrigStartPointY){
					case 4950:{
						firstRow = "1";
						secondRow = "分词";
						
					}break;
					case 4338:{
						firstRow = "2";
						secondRow = "ABC";
						
					}break;
					case 4406:{
						firstRow = "3";
						secondRow = "DEF";
						
					}break;
					case 4474:{
						firstRow = "4";
						secondRow = "GHI";
						
					}break;
					case 4542:{
						firstRow = "5";
						secondRow = "JKL";
						
					}break;
					case 4610:{
						firstRow = "6";
						secondRow = "MNO";
						
					}break;
					case 4746:{
						firstRow = "8";
						secondRow = "TUV";
						
					}break;
					case 4882:{
						firstRow = "0";
						SizeF firstRowStrSize = gPart.MeasureString(firstRow, font);
						float x1 = distRect.X + (pPartWidth-firstRowStrSize.Width)/2;
						float y1 = distRect.Y;
						
						gPart.DrawString(firstRow, font, new SolidBrush(theme_color), x1, y1);
						
						// Under the digit this key copies a fixed 42 by 34 region of the source
						// sheet, centered horizontally and scaled to half the part's height.
						Rectangle rectImg = new Rectangle(new Point(0, 5920), new Size(42, 34));
						Rectangle rectPart = new Rectangle();
						rectPart.Width = 42;
						rectPart.Height = distRect.Height/2;
						rectPart.X = distRect.X + (pPartWidth-42)/2;
						rectPart.Y = (int) firstRowStrSize.Height-5;
						
						gPart.DrawImage(originalImg, rectPart, rectImg, GraphicsUnit.Pixel);
						gPart.Dispose();
						font.Dispose();
						return imgPart;
						
					}
					case 4678:{
						firstRow = "7";

						SizeF firstRowStrSize = gPart.MeasureString(firstRow, font);
						float x1 = distRect.X + (pPartWidth-firstRowStrSize.Width)/2;
						float y1 = distRect.Y;
						String leftRow = "PQR";
						String rightRow = "S";
						SizeF leftRowStrSize = gPart.MeasureString(leftRow, BiFonts.KeyFont);
						SizeF rightRowStrSize = gPart.MeasureString(rightRow, BiFonts.KeyFont);
						float y = (pPartHeight-firstRowStrSize.Height)/2;
						float leftX = distRect.X + (pPartWidth-leftRowStrSize.Width)/2;
						float rightX = distRect.X + (pPartWidth-rightRowStrSize.Width)/2;
						// These keys split their letters over two lines: leftRow is centered 2
						// pixels above the middle, and rightRow sits halfway between leftRow and
						// the bottom, raised 4 pixels.
						float leftY = distRect.Y + (pPartHeight-leftRowStrSize.Height)/2-2;
						// Example: with distRect.Y 0, pPartHeight 68 and a leftY of 20, rightY =
						// (68 - 20) / 2 + 20 - 4 = 40.
						float rightY = ( pPartHeight + distRect.Y - leftY ) / 2 + leftY -4 ;
						gPart.DrawString(firstRow, font, new SolidBrush(theme_color), x1, y1);
						gPart.DrawString(leftRow, BiFonts.KeyFont, new SolidBrush(theme_color), leftX, leftY);
						gPart.DrawString(rightRow, BiFonts.KeyFont, new SolidBrush(theme_color), rightX, rightY);
						gPart.Dispose();
						font.Dispose();
						return imgPart;
						
					}
					case 4814:{
						
						firstRow = "9";
						SizeF firstRowStrSize = gPart.MeasureString(firstRow, font);
						float x1 = distRect.X + (pPartWidth-firstRowStrSize.Width)/2;
						float y1 = distRect.Y;
						String leftRow = "WXY";
						String rightRow = "Z";
						SizeF leftRowStrSize = gPart.MeasureString(leftRow, BiFonts.KeyFont);
						SizeF rightRowStrSize = gPart.MeasureString(rightRow, BiFonts.KeyFont);
						float leftX = distRect.X + (pPartWidth-leftRowStrSize.Width)/2;
						float rightX = distRect.X + (pPartWidth-rightRowStrSize.Width)/2;
						float leftY = distRect.Y + (pPartHeight-leftRowStrSize.Height)/2-2;
						float rightY = (pPartHeight + distRect.Y - leftY)/2+leftY - 4;
						gPart.DrawString(firstRow, font, new SolidBrush(theme_color), x1, y1);
						gPart.DrawString(leftRow, BiFonts.KeyFont, new SolidBrush(theme_color), leftX, leftY);
						gPart.DrawString(rightRow, BiFonts.KeyFont, new SolidBrush(theme_color), rightX, rightY);
						gPart.Dispose();
						font.Dispose();
						return imgPart;
						
					}
                    // Unlisted offsets copy the slice and also dispose the font created before the
                    // switch.
                    default: { gPart.DrawImage(originalImg, distRect, origRect, GraphicsUnit.Pixel); gPart.Dispose(); font.Dispose(); return imgPart; }
				}
				
				// Shared layout for the cases that fell through: digit at the top, letters
				// centered vertically in the whole part.
				SizeF firstRowStrSize1 = gPart.MeasureString(firstRow, font);
				SizeF secondRowStrSize = gPart.MeasureString(secondRow, BiFonts.KeyFont);
				float firstX = distRect.X + (pPartWidth-firstRowStrSize1.Width)/2;
				float firstY = distRect.Y;
				float secondX = distRect.X + (pPartWidth-secondRowStrSize.Width)/2;
				float secondY = distRect.Y + (pPartHeight-secondRowStrSize.Height)/2;
				gPart.DrawString(firstRow, font, new SolidBrush(theme_color), firstX, firstY);
				gPart.DrawString(secondRow, BiFonts.KeyFont, new SolidBrush(theme_color),secondX,secondY );
				
				gPart.Dispose();
				font.Dispose();
				return imgPart;
				
			}
			
			// 30 by 34 slices draw one fixed character, nudged 4 pixels right of center.
			if(pPartWidth==30 && pPartHeight == 34)
			{
				string row  = "＇";
				SizeF firstRowStrSize = gPart.MeasureString(row,BiFonts.KeyFont);
				float x = distRect.X + (pPartWidth-firstRowStrSize.Width)/2 + 4;
				float y = distRect.Y + (pPartHeight-firstRowStrSize.Height)/2;
		
				gPart.DrawString(row, BiFonts.KeyFont, new SolidBrush(theme_color), x, y);
				
				gPart.Dispose();
				return imgPart;
				
			}
			// Sizes not handled above get a plain pixel copy.
			gPart.DrawImage(originalImg, distRect, origRect, GraphicsUnit.Pixel);
			gPart.Dispose();
			return imgPart;
		}
		
		/// <summary>
		/// Like DrawKeyStyle but copies the slice with GetPart; the copy is recolored with
		/// ChangeColor_A before it is stretched over destRect.
		/// </summary>
		public static void DrawForeStyle(Rectangle destRect, Graphics g, BiCssStyle style, bool bDrawColor, Color theme_color)
		{
			if (style != null)
			{
				if (style.refSliceNameNormal != null && style.imgIndexNormal != -1)
				{
					BiCss css = _biKeyboardControl.BiCss;
					Rectangle srcRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].srcRect;
					Rectangle innerRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].innerRect;
					
					Image img = GetPart(css.GetImage()[style.refSliceNameNormal],
					                       0,0,
										   srcRect.Width, srcRect.Height,
										   srcRect.X, srcRect.Y);
					ImgColorChanger changer = new ImgColorChanger();
					Image img_change = changer.ChangeColor_A(img, theme_color);
					if (innerRect.Width != 0) {
						innerRect.X -= srcRect.X;
						innerRect.Y -= srcRect.Y;
					}
					srcRect.X = 0;
					srcRect.Y = 0;
					
					DrawStretchedImage(destRect, g, srcRect, innerRect, img_change);
					img.Dispose();
					img_change.Dispose();
				}
				else if (bDrawColor && style.colorNormal != Color.Empty)
				{
					Color color = style.colorNormal;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, destRect);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Background variant: recolors with ChangeColor rather than ChangeColor_A, and fills the
		/// style's plain normal color only when the style has no slice and bDrawColor is set.
		/// </summary>
		public static void DrawBackStyle(Rectangle destRect, Graphics g, BiCssStyle style, bool bDrawColor, Color theme_color)
		{
			if (style != null)
			{
				if (style.refSliceNameNormal != null && style.imgIndexNormal != -1)
				{
					BiCss css = _biKeyboardControl.BiCss;
					Rectangle srcRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].srcRect;
					Rectangle innerRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].innerRect;
					
					Image img = GetPart(css.GetImage()[style.refSliceNameNormal],
					                       0,0,
										   srcRect.Width, srcRect.Height,
										   srcRect.X, srcRect.Y);
					ImgColorChanger changer = new ImgColorChanger();
					Image img_change = changer.ChangeColor(img, theme_color);
					if (innerRect.Width != 0) {
						innerRect.X -= srcRect.X;
						innerRect.Y -= srcRect.Y;
					}
					srcRect.X = 0;
					srcRect.Y = 0;
					
					DrawStretchedImage(destRect, g, srcRect, innerRect, img_change);
					img.Dispose();
					img_change.Dispose();
				}
				else if (bDrawColor && style.colorNormal != Color.Empty)
				{
					Color color = style.colorNormal;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, destRect);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Draws the slice in its original colors; DrawStyles falls back to it when the theme has
		/// no font color.
		/// </summary>
		public static void DrawStyle(Rectangle destRect, Graphics g, BiCssStyle style, bool bDrawColor)
		{
			if (style != null)
			{
				if (style.refSliceNameNormal != null && style.imgIndexNormal != -1)
				{
					BiCss css = _biKeyboardControl.BiCss;
					Rectangle srcRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].srcRect;
					Rectangle innerRect = css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].innerRect;
					
					Image img = GetPart(css.GetImage()[style.refSliceNameNormal],
					                       0,0,
										   srcRect.Width, srcRect.Height,
										   srcRect.X, srcRect.Y);
					
					if (innerRect.Width != 0) {
						innerRect.X -= srcRect.X;
						innerRect.Y -= srcRect.Y;
					}
					srcRect.X = 0;
					srcRect.Y = 0;
					
					DrawStretchedImage(destRect, g, srcRect, innerRect, img);
					img.Dispose();
				}
				else if (bDrawColor && style.colorNormal != Color.Empty)
				{
					Color color = style.colorNormal;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, destRect);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Draws the panel background image according to P_SCALE, or fills P_BACK_NM when there is
		/// no image or P_SCALE is -1. Modes 2, 6, 7 and 8 draw nothing, as does any value not
		/// listed.
		/// </summary>
		public static void DrawPanelBackImg(Graphics g, Rectangle dest, ThemeLoader theme){
			BiPanel panel = theme.PANEL;
			if (panel.back != null && panel.P_SCALE != -1) {
				Image img = panel.back;
				switch (panel.P_SCALE) {
					// Mode 0 draws the image at its natural size at dest's top-left, not clipped
					// to dest.
					case 0:
						Rectangle rect = new Rectangle(dest.X, dest.Y, img.Width, img.Height);
						g.DrawImage(img, rect);
						break;
					// Mode 1 stretches the whole image over dest, ignoring its aspect ratio.
					case 1:
						g.DrawImage(img, new Rectangle(dest.X, dest.Y, dest.Width, dest.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
						break;
					case 2:
						break;
					case 3:
						DrawTileX_Y(img, dest, new Rectangle(0, 0, img.Width, img.Height), g);
						break;
					// Mode 4 stretches a top-left crop of the image that has dest's aspect ratio
					// over dest. Example: a 200 by 100 dest and a 100 by 100 image give scaleX 2
					// and scaleY 1, so the crop is 100 wide and 100 / 2 = 50 high.
					case 4:
						Rectangle rectSrc = new Rectangle();
						double scaleX = (double) dest.Width / img.Width;
						double scaleY = (double) dest.Height / img.Height;
						double aspect = (double) dest.Width / dest.Height;
						if (scaleX >= scaleY) {
							rectSrc.Width = img.Width;
							rectSrc.Height = (int) (rectSrc.Width / aspect);
						} else {
							rectSrc.Height = img.Height;
							rectSrc.Width = (int) (rectSrc.Height * aspect);
						}
						g.DrawImage(img, dest, rectSrc, GraphicsUnit.Pixel);
						break;
					// Mode 5 centers the image at natural size; an image larger than dest gets
					// negative offsets and spills past both sides.
					case 5:
						int x1 = (dest.Width - img.Width) / 2;
						int y1 = (dest.Height - img.Height) / 2;
						g.DrawImage(img, new Rectangle(dest.X + x1, dest.Y + y1, img.Width, img.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
						break;
					// Mode 9 nine-slices the whole image using the panel's inner rectangle.
					case 9:
						Rectangle pSrcRect = new Rectangle(0, 0, img.Width, img.Height);
						DrawStretchedImage(dest, g, pSrcRect, panel.P_INNER_RECT, panel.back);
						break;
					case 6:
						break;
					case 7:
						break;
					case 8:
						break;
				}
			} else {
				if (panel.P_BACK_NM != Color.Empty) {
					Color color = panel.P_BACK_NM;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, dest);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Draws bar_n across dest's full width at its own height, aligned to dest's bottom;
		/// bar.bar must also be non-null for this path to run. Otherwise the fallback color fills a
		/// candSize area.
		/// </summary>
		public static void DrawBarImg(Graphics g, Rectangle dest, ThemeLoader theme, Size candSize){
			BiBar bar = theme.BAR;
			if (bar.bar != null && bar.B_SCALE != -1 && bar.bar_n != null) {
				Image img = bar.bar_n;
				Rectangle rect = new Rectangle(dest.X, dest.Bottom - img.Height, dest.Width, img.Height);
				Rectangle innerRect = bar.B_INNER_n;
				switch (bar.B_SCALE) {
						case 0:
							break;
						case 1:
							g.DrawImage(img, rect, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
							break;
						case 2:
							break;
						case 3:
							// Mode 3 tiles the image: a nine-slice with a repeated center when an
							// inner rectangle is set, otherwise a texture brush repeats it across
							// the whole rect.
							if (innerRect.Width != 0) {
								Rectangle srcRect = new Rectangle(0, 0, img.Width, img.Height);
								Draw_9_tile_Image(rect, g, srcRect, innerRect, img);
							} else {
								using (Brush tbrush = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile, new Rectangle(0, 0, img.Width, img.Height)))
								{
									g.FillRectangle(tbrush, rect);
								}
							}
							break;
						case 5:
							int x1 = (rect.Width - img.Width) / 2;
							int y1 = (rect.Height - img.Height) / 2;
							g.DrawImage(img, new Rectangle(rect.X + x1, rect.Y + y1, img.Width, img.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
							break;
						case 9:
							Rectangle pSrcRect = new Rectangle(0, 0, img.Width, img.Height);
							DrawStretchedImage(rect, g, pSrcRect, innerRect, img);
							break;
						case 4:
							break;
						case 6:
							break;
						case 7:
							break;
						case 8:
							break;
				}
			} else {
				if (bar.B_BACK_NM != Color.Empty) {
					Color color = bar.B_BACK_NM;
					// The fallback fill covers only a candSize-sized area at dest's bottom-left.
					Rectangle candRectIn = new Rectangle(dest.X, dest.Bottom - candSize.Height, candSize.Width, candSize.Height);
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, candRectIn);
					brush.Dispose();
				}
			}
		}
		/// <summary>
		/// Nine-slice drawing in which the middle band of the center and bottom rows is repeated at
		/// native size by DrawTileX instead of being stretched. srcRect is expected at the image
		/// origin and innerRect in image coordinates.
		/// </summary>
		protected static void Draw_9_tile_Image(Rectangle destRect, Graphics g, Rectangle srcRect, Rectangle innerRect, Image img)
		{
			if (img == null || g == null) {
				return;
			}
			// Width 0 means no inner rectangle: the image is drawn unscaled and centered in
			// destRect.
			if (innerRect.Width == 0) {
				innerRect = srcRect;
				innerRect.X = destRect.X + (destRect.Width - srcRect.Width) / 2;
				innerRect.Y = destRect.Y + (destRect.Height - srcRect.Height) / 2;
				g.DrawImage(img, innerRect);
				return;
			}
			// An inner rectangle equal to the whole source leaves no fixed borders, so the image
			// is simply stretched over destRect.
			if (innerRect == srcRect) {
				g.DrawImage(img, destRect);
				return;
			}
			Pen pen = new Pen(Color.Red);
			Rectangle rectSrc = new Rectangle();
			Rectangle rectDest = new Rectangle();
			
			// x1 and y1 are the left and top margins, x2 and y2 the right and bottom ones.
			// Example: srcRect 0,0,30,20 and innerRect 10,5,10,10 give x1 = 10, x2 = 30 - 20 = 10,
			// y1 = 5 and y2 = 20 - 15 = 5.
			int x1 = innerRect.X;
			int x2 = srcRect.Right - innerRect.Right;
			int y1 = innerRect.Y;
			int y2 = srcRect.Bottom - innerRect.Bottom;
			
			// draw 1st row
			
			rectSrc.Width = x1;
			// Corners keep their source size; only the bands between them change with destRect.
			rectSrc.Height = y1;
			rectDest = rectSrc;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Y;
			DrawPiece(g, img, rectDest, rectSrc);

            rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			// The top band is stretched to destRect's width minus both side margins; with the
			// example above and a 100 wide destRect that is 100 - 10 - 10 = 80 pixels.
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = srcRect.Right - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			// draw 2nd row
			rectSrc.X = 0;
			rectSrc.Y = y1;
			rectSrc.Width = x1;
			rectSrc.Height = srcRect.Height - y1 - y2;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Y + y1;
			rectDest.Width = x1;
			// The middle row takes the height left after the top and bottom margins.
			rectDest.Height = destRect.Height - y1 - y2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			// DrawTileX repeats the center piece at its native width, and the last tile is not
			// clipped here, so it may extend past the band.
			DrawTileX(img, rectDest, rectSrc, g);
			
			rectSrc.X = srcRect.Width - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			// draw 3rd row
			rectSrc.X = 0;
			rectSrc.Y = srcRect.Height - y2;
			rectSrc.Width = x1;
			rectSrc.Height = y2;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Bottom - y2;
			rectDest.Width = x1;
			rectDest.Height = y2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			DrawTileX(img, rectDest, rectSrc, g);
			
			rectSrc.X = srcRect.Width - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			DrawPiece(g, img, rectDest, rectSrc);
			pen.Dispose();
		}
		
		/// <summary>
		/// Draws the src piece of img stretched over dest. libgdiplus draws
		/// DrawImage(img, dest, src, Pixel) unscaled when only one axis is stretched, so the piece
		/// is filled through a texture brush scaled onto dest, which both runtimes draw alike.
		/// </summary>
		private static void DrawPiece(Graphics g, Image img, Rectangle dest, Rectangle src)
		{
			// TextureBrush needs a non-empty source rectangle inside the image, so empty or
			// out-of-range pieces go through plain DrawImage instead.
			if (dest.Width <= 0 || dest.Height <= 0 || src.Width <= 0 || src.Height <= 0
			    || !new Rectangle(Point.Empty, img.Size).Contains(src)) {
				g.DrawImage(img, dest, src, GraphicsUnit.Pixel);
				return;
			}
			// Mirrored tiling means pixels sampled just past an edge of the piece come from that
			// same edge, not the opposite one, so no foreign color bleeds in along dest's borders.
			using (TextureBrush brush = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.TileFlipXY, src)) {
				// With the default prepend order the scale applies first and the translation
				// second, so the piece is sized to dest and then moved to dest's corner, covering
				// dest exactly once.
				brush.TranslateTransform(dest.X, dest.Y);
				brush.ScaleTransform((float)dest.Width / src.Width, (float)dest.Height / src.Height);
				g.FillRectangle(brush, dest);
			}
		}
		
		/// <summary>
		/// Repeats src from dest.X while a tile starts left of dest's right edge; the loop advances
		/// by src.Width, so that width must be positive for it to end.
		/// </summary>
		private static void DrawTileX(Image img, Rectangle dest, Rectangle src, Graphics g){
			Rectangle tempDest = new Rectangle(dest.X, dest.Y, src.Width, src.Height);
			int destRight = dest.X + dest.Width;
			while (tempDest.X < destRight) {
				g.DrawImage(img, tempDest, src, GraphicsUnit.Pixel);
				tempDest.X += src.Width;
			}
		}
		/// <summary>
		/// Fills dest row by row with unscaled copies of src, resetting X at the start of each row.
		/// Tiles at the right and bottom edges may extend beyond dest, and both src dimensions must
		/// be positive for the loops to end.
		/// </summary>
		private static void DrawTileX_Y(Image img, Rectangle dest, Rectangle src, Graphics g){
			int destBottom = dest.Y + dest.Height;
			Rectangle tempDest = new Rectangle(dest.X, dest.Y, src.Width, src.Height);
			while (tempDest.Y < destBottom) {
				int destRight = dest.X + dest.Width;
				while (tempDest.X < destRight) {
					g.DrawImage(img, tempDest, src, GraphicsUnit.Pixel);
					tempDest.X += src.Width;
				}
				tempDest.X = dest.X;
				tempDest.Y += src.Height;
			}
		}
		
		/// <summary>
		/// Candidate counterpart of DrawForeStyle: finds the style by its prefixed name and passes
		/// isDrawLine through, which decides whether the side pieces are drawn.
		/// </summary>
		public static void DrawCandImg(Rectangle destRect, Graphics g, string styleName, bool bDrawColor, Color color, bool isDrawLine)
		{
			BiCssStyle style=null;
			foreach(BiCssStyle s in _biKeyboardControl.BiCss.GetCssStyle())
			{
				string name = s.styleName.Substring(5);
				
				if(name == styleName)
				{
					style = s;
					break;
				}
			}
			DrawSpecImage(destRect, g, style, bDrawColor, color, isDrawLine);
		}
		
		/// <summary>
		/// Crops and recolors the slice as DrawForeStyle does, but hands the result to
		/// DrawCandImage, which draws a recolored icon row instead of a full nine-slice.
		/// </summary>
		public static void DrawSpecImage(Rectangle destRect, Graphics g, BiCssStyle style, bool bDrawColor, Color theme_color, bool isDrawLine)
		{
			if (style != null)
			{
				if (style.refSliceNameNormal != null && style.imgIndexNormal != -1)
				{
					BiCss css = _biKeyboardControl.BiCss;
					Rectangle srcRect =css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].srcRect;
					Rectangle innerRect =css.GetSlice()[style.refSliceNameNormal][style.imgIndexNormal - 1].innerRect;
					
					Image img = GetPart(css.GetImage()[style.refSliceNameNormal],
					                       0,0,
										   srcRect.Width, srcRect.Height,
										   srcRect.X, srcRect.Y);
					ImgColorChanger changer = new ImgColorChanger();
					Image img_change = changer.ChangeColor_A(img, theme_color);
					if (innerRect.Width != 0) {
						innerRect.X -= srcRect.X;
						innerRect.Y -= srcRect.Y;
					}
					srcRect.X = 0;
					srcRect.Y = 0;
					DrawCandImage(destRect, g, srcRect, innerRect, img_change, theme_color, isDrawLine);
					img.Dispose();
					img_change.Dispose();
				}
				else if (bDrawColor && style.colorNormal != Color.Empty)
				{
					Color color = style.colorNormal;
					Brush brush =  new SolidBrush(color);
					g.FillRectangle(brush, destRect);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Same early cases as DrawStretchedImage; only a proper inner rectangle reaches
		/// DrawListIconImage. The unsliced case also stores the centered rectangle in the static
		/// rect field.
		/// </summary>
		protected static void DrawCandImage(Rectangle destRect, Graphics g, Rectangle srcRect, Rectangle innerRect, Image img, Color theme_color, bool isDrawLine)
		{
			if (img == null || g == null) {
				return;
			}
			if (innerRect.Width == 0) {
				innerRect = srcRect;
				innerRect.X = destRect.X + (destRect.Width - srcRect.Width) / 2;
				innerRect.Y = destRect.Y + (destRect.Height - srcRect.Height) / 2;
				rect = innerRect;
				g.DrawImage(img, innerRect);
				return;
			}
			if (innerRect == srcRect) {
				g.DrawImage(img, destRect);
				return;
			}
			DrawListIconImage(destRect, g, srcRect, innerRect, img, theme_color, isDrawLine);
		}
		
		/// <summary>
		/// Draws only the middle row of the nine-slice: the center piece always, the left and right
		/// pieces only when isDrawLine is set. The four resource icons are then recolored and laid
		/// out in one row, centered vertically on the first icon's height.
		/// </summary>
		protected static void DrawListIconImage(Rectangle destRect, Graphics g, Rectangle srcRect, Rectangle innerRect, Image img, Color theme_color, bool isDrawLine)
		{
			Pen pen = new Pen(Color.Red);
			
			Rectangle rectSrc = new Rectangle();
			Rectangle rectDest = new Rectangle();
			
			int x1 = innerRect.X;
			int x2 = srcRect.Right - innerRect.Right;
			int y1 = innerRect.Y;
			int y2 = srcRect.Bottom - innerRect.Bottom;
			
			// first ruler
			rectSrc.X = 0;
			rectSrc.Y = y1;
			rectSrc.Width = x1;
			rectSrc.Height = srcRect.Height - y1 - y2;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Y + y1;
			rectDest.Width = x1;
			rectDest.Height = destRect.Height - y1 - y2;
			if (isDrawLine) {
				g.DrawImage(img, rectDest, rectSrc, GraphicsUnit.Pixel);
			}
			
			//second ruler
			rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			g.DrawImage(img, rectDest, rectSrc, GraphicsUnit.Pixel);
			
			//third ruler
			rectSrc.X = srcRect.Width - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			if (isDrawLine) {
				g.DrawImage(img, rectDest, rectSrc, GraphicsUnit.Pixel);
			}
			
			ImgColorChanger changer = new ImgColorChanger();
			
			Image imgFirst = BiThemeTool.Properties.Resources._01;
			Image imgSecond = BiThemeTool.Properties.Resources._02;
			Image imgThird = BiThemeTool.Properties.Resources._03;
			Image imgForth = BiThemeTool.Properties.Resources._04;
			int startYPos =(destRect.Height - imgFirst.Height) / 2;
			// The space left after the four icon widths is split into five equal gaps, before,
			// between and after the icons. Example: a 200 wide destRect and four 20 wide icons
			// give (200 - 80) / 5 = 24, so the icons start at X + 24, X + 68, X + 112 and X + 156.
			int paddingX = (destRect.Width- imgFirst.Width-imgSecond.Width-imgThird.Width- imgForth.Width) / 5;
			int startY = destRect.Y + startYPos;
			int startX1 = destRect.X+paddingX; 
			int startX2 = startX1+imgFirst.Width+paddingX; 
			int startX3 = startX2+imgSecond.Width+paddingX; 
			int startX4 = startX3+imgThird.Width+paddingX;
			
			// Positions are computed from the resource images before recoloring; each recolored
			// copy is then drawn at its point.
			imgFirst = changer.ChangeColor_A(imgFirst, theme_color);

			Point distPoint = new Point(startX1, startY);
			g.DrawImage(imgFirst, distPoint);
			
			imgSecond = changer.ChangeColor_A(imgSecond, theme_color);

			Point distPoint2 = new Point(startX2, startY);
			g.DrawImage(imgSecond, distPoint2);
			
			Point distPoint3 = new Point(startX3, startY);
			imgThird = changer.ChangeColor_A(imgThird, theme_color);
			g.DrawImage(imgThird, distPoint3);
			
			Point distPoint4 = new Point(startX4, startY);
			imgForth = changer.ChangeColor_A(imgForth, theme_color);
			g.DrawImage(imgForth, distPoint4);
			pen.Dispose();
		}
		
		/// <summary>
		/// Nine-slice stretching used by most draw paths: corners stay at source size, edge bands
		/// stretch along one axis and the center stretches both ways, each piece drawn through
		/// DrawPiece. srcRect is expected at the image origin, as the callers here set it.
		/// </summary>
		protected static void DrawStretchedImage(Rectangle destRect, Graphics g, Rectangle srcRect, Rectangle innerRect, Image img)
		{
			if (img == null || g == null) {
				return;
			}
			// Width 0 means the slice has no inner rectangle: it is drawn unscaled and centered,
			// and it can overflow a smaller destRect.
			if (innerRect.Width == 0) {
				innerRect = srcRect;
				innerRect.X = destRect.X + (destRect.Width - srcRect.Width) / 2;
				innerRect.Y = destRect.Y + (destRect.Height - srcRect.Height) / 2;
				g.DrawImage(img, innerRect);
				return;
			}
			if (innerRect == srcRect) {
				g.DrawImage(img, destRect);
				return;
			}
			Pen pen = new Pen(Color.Red);
			Rectangle rectSrc = new Rectangle();
			Rectangle rectDest = new Rectangle();
			
			int x1 = innerRect.X;
			int x2 = srcRect.Right - innerRect.Right;
			int y1 = innerRect.Y;
			int y2 = srcRect.Bottom - innerRect.Bottom;
			
			// draw 1st row
			rectSrc.Width = x1;
			rectSrc.Height = y1;
			rectDest = rectSrc;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Y;
			DrawPiece(g, img, rectDest, rectSrc);

            rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			// The right piece starts at the source's right edge minus its margin and sits flush
			// with destRect's right edge.
			rectSrc.X = srcRect.Right - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			// draw 2nd row
			rectSrc.X = 0;
			rectSrc.Y = y1;
			rectSrc.Width = x1;
			rectSrc.Height = srcRect.Height - y1 - y2;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Y + y1;
			rectDest.Width = x1;
			rectDest.Height = destRect.Height - y1 - y2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = srcRect.Width - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			// draw 3rd row
			rectSrc.X = 0;
			// The bottom row takes the last y2 source pixels and sits flush with destRect's
			// bottom.
			rectSrc.Y = srcRect.Height - y2;
			rectSrc.Width = x1;
			rectSrc.Height = y2;
			rectDest.X = destRect.X;
			rectDest.Y = destRect.Bottom - y2;
			rectDest.Width = x1;
			rectDest.Height = y2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = x1;
			rectSrc.Width = srcRect.Width - x1 - x2;
			rectDest.X = destRect.X + x1;
			rectDest.Width = destRect.Width - x1 - x2;
			DrawPiece(g, img, rectDest, rectSrc);
			
			rectSrc.X = srcRect.Width - x2;
			rectSrc.Width = x2;
			rectDest.X = destRect.Right - x2;
			rectDest.Width = x2;
			DrawPiece(g, img, rectDest, rectSrc);
			pen.Dispose();
		}
		
		/// <summary>
		/// Copies the pPartWidth by pPartHeight region at (pOrigStartPointX, pOrigStartPointY) of
		/// originalImg into a new bitmap at (pPartStartPointX, pPartStartPointY); the callers here
		/// pass 0,0, so the slice fills the bitmap. A zero width or height makes the Bitmap
		/// constructor throw ArgumentException. The caller owns the returned bitmap.
		/// </summary>
		internal static Bitmap GetPart(Image originalImg,
                    int pPartStartPointX, int pPartStartPointY, int pPartWidth, int pPartHeight,
                    int pOrigStartPointX, int pOrigStartPointY)
		{
			Bitmap imgPart = new Bitmap(pPartWidth, pPartHeight);
            Graphics gPart = Graphics.FromImage(imgPart);
			
            Rectangle distRect = new Rectangle(new Point(pPartStartPointX, pPartStartPointY), new Size(pPartWidth, pPartHeight));
            Rectangle origRect = new Rectangle(new Point(pOrigStartPointX, pOrigStartPointY), new Size(pPartWidth, pPartHeight));
			gPart.DrawImage(originalImg, distRect, origRect, GraphicsUnit.Pixel);
			
			gPart.Dispose();
			return imgPart;
		}
	}
}
