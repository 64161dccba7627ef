/*
 * Static helpers for a theme folder and its previews. ZipDir packs a folder into a zip after
 * removing its demo1.png, ExtractZip and ExtractZipFile unpack an archive into a folder, and
 * ImgResize scales an image. GetMap renders a panel and its child controls into one bitmap sized
 * to the panel's scrollable area. ImageSeparation cuts one image into a candidate part at the top
 * and a keyboard part directly below it. The methods share no state, and each one works only from
 * its own arguments.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    class BackEdit
    {
        /// <summary>
        /// Win32 imports for window capture and device-context bitmap work; a device context from
        /// GetWindowDC goes back through ReleaseDC, and GDI objects are freed through DeleteObject.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, int nFlags);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, // handle to DC
            int nWidth,      // width of bitmap, in pixels
            int nHeight      // height of bitmap, in pixels
         );

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]

        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]

        private static extern bool DeleteObject(IntPtr hObject);


        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool ScreenToClient(IntPtr hWnd, ref LPPOINT lpPoint);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool ClientToScreen(IntPtr hWnd, ref LPPOINT lpPoint);


        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool BitBlt(
           IntPtr hdcDest, // handle to destination DC
            int nXDest,  // x-coord of destination upper-left corner
            int nYDest,  // y-coord of destination upper-left corner
            int nWidth,  // width of destination rectangle
            int nHeight, // height of destination rectangle
            IntPtr hdcSrc,  // handle to source DC
            int nXSrc,   // x-coordinate of source upper-left corner
            int nYSrc,   // y-coordinate of source upper-left corner
            int dwRop  // raster operation code
            );

        /// <summary>
        /// Removes src's demo1.png first so it stays out of the archive. A failure to delete it is
        /// swallowed and zipping goes on. The whole tree under src is packed recursively into dest,
        /// and CreateEmptyDirectories keeps folders that hold no files.
        /// </summary>
        public static void ZipDir(string src, string dest)
        {
            try
            {
                if (File.Exists(src + "//demo1.png"))
                {
                    File.Delete(src + "//demo1.png");
                }
            }
            catch (Exception)
            {
                
            }
            
            FastZip zip = new FastZip();
            zip.CreateEmptyDirectories = true;
            zip.CreateZip(dest, src, true, "");
        }

        /// <summary>
        /// Extracts with no password; the work is done by ExtractZipFile.
        /// </summary>
        public static void ExtractZip(string zipFileName, string targetDirectory)
        {
            ExtractZipFile(zipFileName, null, targetDirectory);
        }

        /// <summary>
        /// Writes every file entry of the archive under outFolder, or under the current folder when
        /// outFolder is null or empty, and recreates each entry's subfolders. File.Create replaces
        /// existing files of the same name, and the finally block closes the archive even when an
        /// entry fails.
        /// </summary>
        public static void ExtractZipFile(string archiveFilenameIn, string password, string outFolder)
        {
            ZipFile zf = null;
            try
            {
                // The base path is made absolute and given a trailing separator so the prefix test
                // below can't match a sibling folder. With base C:\out\, an entry resolving to
                // C:\outside\a.txt fails StartsWith; without the separator, C:\out would match it.
                string basePath = Path.GetFullPath(String.IsNullOrEmpty(outFolder) ? "." : outFolder);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                FileStream fs = File.OpenRead(archiveFilenameIn);
                zf = new ZipFile(fs);
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;     // AES encrypted entries are handled automatically
                }
                foreach (ZipEntry zipEntry in zf)
                {
                    // Directory entries are skipped, and folders are created below from each
                    // file's own path instead.
                    if (!zipEntry.IsDirectory)
                    {
                        String entryFileName = zipEntry.Name;

                        String fullZipToPath = Path.GetFullPath(Path.Combine(basePath, entryFileName));
                        // Entries whose resolved path lands outside the base folder are skipped
                        // without error. This covers names with .. segments and rooted names,
                        // which Path.Combine returns unchanged.
                        if (!fullZipToPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        byte[] buffer = new byte[4096];     // 4K is optimum
                        Stream zipStream = zf.GetInputStream(zipEntry);
                        string directoryName = Path.GetDirectoryName(fullZipToPath);
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(directoryName);

                        // Unzip file in buffered chunks. This is just as fast as unpacking
                        // to a buffer the full size of the file, but does not waste memory.
                        // The "using" will close the stream even if an exception occurs.
                        using (FileStream streamWriter = File.Create(fullZipToPath))
                        {
                            ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipStream, streamWriter, buffer);
                        }
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
        }


        /// <summary>
        /// Two 32-bit ints in x, y order, the layout of a Win32 POINT, passed by ref to
        /// ScreenToClient and ClientToScreen.
        /// </summary>
        public struct LPPOINT
        {
            public int x;
            public int y;
        }


        /// <summary>
        /// Scales iImage to exactly the given size without keeping the aspect ratio, so 200x100
        /// becomes 90x90. The result is copied into a second bitmap so the scaled intermediate can
        /// be disposed, and the caller owns the returned image. GDI+ errors, such as a zero size,
        /// reach the caller.
        /// </summary>
        public static Image ImgResize (Image iImage, Size size)
        {
            try
            {
                Bitmap b = new Bitmap(iImage, size.Width, size.Height);
                Image image = new Bitmap(b);
                b.Dispose();
                return image;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sizes the bitmap from the scroll state, then draws each direct child at its place in the
        /// full content. A visible scrollbar's Maximum gives the content length on that axis; the
        /// other axis uses the panel size minus the opposite bar's thickness. For example, a
        /// 300x200 panel with only a vertical bar and VerticalScroll.Maximum 800 gives width 300
        /// minus the bar width, and height 800.
        /// </summary>
        public static Image GetMap(Panel pnl)
        {
            int width;
            int height;
            if (pnl.VerticalScroll.Visible && pnl.HorizontalScroll.Visible)
            {
                width = pnl.HorizontalScroll.Maximum;
                height = pnl.VerticalScroll.Maximum;
            }
            else if (pnl.VerticalScroll.Visible && !pnl.HorizontalScroll.Visible)
            {
                width = pnl.Width - SystemInformation.VerticalScrollBarWidth;
                height = pnl.VerticalScroll.Maximum;
            }
            else if (!pnl.VerticalScroll.Visible && pnl.HorizontalScroll.Visible)
            {
                width = pnl.HorizontalScroll.Maximum;
                height = pnl.Height - SystemInformation.HorizontalScrollBarHeight;
            }
            else
            {
                width = pnl.Width;
                height = pnl.Height;
            }

            // The caller owns the returned bitmap, and areas no child covers keep pnl.BackColor.
            Image map = new Bitmap(width, height);

            Graphics g = Graphics.FromImage(map);
            g.Clear(pnl.BackColor);
            foreach (Control ctrl in pnl.Controls)
            {
                Bitmap ctrlImg = new Bitmap(ctrl.Width, ctrl.Height);
                ctrl.DrawToBitmap(ctrlImg, new Rectangle(new Point(0, 0), ctrl.Size));
                // Type.GetType("Mono.Runtime") resolves only when running on Mono.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    DrawChildren(ctrl, ctrlImg);
                }
                // A scrolled panel has moved its children by AutoScrollPosition, which is taken
                // back off so each one lands at its place in the whole panel.
                g.DrawImage(ctrlImg, ctrl.Left - pnl.AutoScrollPosition.X, ctrl.Top - pnl.AutoScrollPosition.Y);
                ctrlImg.Dispose();
            }
            g.Dispose();
            return map;
        }

        /// <summary>
        /// Mono's DrawToBitmap paints the control alone and never its children, which .NET
        /// Framework paints too, so under Mono the visible children are drawn over it at their
        /// offsets, bottom of the z-order first.
        /// </summary>
        private static void DrawChildren(Control ctrl, Bitmap ctrlImg)
        {
            using (Graphics g = Graphics.FromImage(ctrlImg))
            {
                for (int i = ctrl.Controls.Count - 1; i >= 0; i--)
                {
                    Control child = ctrl.Controls[i];
                    // Hidden children are skipped. So are children with zero width or height,
                    // because a Bitmap can't be created with a zero dimension.
                    if (child.Visible && child.Width > 0 && child.Height > 0)
                    {
                        using (Bitmap childImg = new Bitmap(child.Width, child.Height))
                        {
                            child.DrawToBitmap(childImg, new Rectangle(Point.Empty, child.Size));
                            // Recursing before placing the child puts the grandchildren onto the
                            // child's image in the child's own coordinates.
                            DrawChildren(child, childImg);
                            g.DrawImage(childImg, child.Location);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据图片分割参数，分割出候选区和键蝶区两部分图片
        /// </summary>
        /// <param name="input">输入的原始图片</param>
        /// <param name="CandImage">分割出来的候选区图片</param>
        /// <param name="KeyBoardImage">分割出来的键蝶区图片</param>
        public static bool ImageSeparation(Image input,
            Size CandRegion, Size KeyBoardRegion, 
            out Image CandImage, out Image KeyBoardImage)
        {
            // Both output bitmaps are created before the width check, so on a false return the out
            // parameters hold blank images of the requested sizes.
            CandImage = new Bitmap(CandRegion.Width, CandRegion.Height);
            KeyBoardImage = new Bitmap(KeyBoardRegion.Width, KeyBoardRegion.Height);

            // The two parts are stacked in one column of the source, so they must share a width; a
            // mismatch returns false and copies nothing.
            if (CandRegion.Width != KeyBoardRegion.Width)
            {
                return false;
            }
            else
            {
                Graphics cg = Graphics.FromImage(CandImage);
                Graphics kg = Graphics.FromImage(KeyBoardImage);
                
                // The candidate part is the top-left block of input with the size of CandRegion,
                // copied pixel for pixel without scaling.
                cg.DrawImage(input, new System.Drawing.Rectangle(0, 0, CandImage.Width, CandImage.Height),
                    new Rectangle(0, 0, CandImage.Width, CandImage.Height), GraphicsUnit.Pixel);
                cg.Save();
                cg.Dispose();

                // The keyboard part starts right below the candidate part. For input 300 wide with
                // CandRegion 300x100 and KeyBoardRegion 300x250, rows 0–99 go to the candidate
                // image and rows 100–349 to the keyboard image.
                kg.DrawImage(input, new System.Drawing.Rectangle(0, 0, KeyBoardImage.Width, KeyBoardImage.Height),
                    new Rectangle(0, CandImage.Height, KeyBoardImage.Width, KeyBoardImage.Height), GraphicsUnit.Pixel);

                kg.Save();
                kg.Dispose();
                return true;
            }
        }
    }
}
