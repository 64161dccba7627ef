/*
 * Builds the [PANEL] section of a text configuration and, as a side effect of ToString, saves or
 * deletes back.png in the directory given at construction. SCALE and INNER_RECT lines are written
 * only when a back image is set, while BACK_NM does not depend on the image.
 */
namespace BiThemeTool
{
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;

    public class BiPanel
    {
        private string _dir;
        public Image back;
        public Color P_BACK_NM;
        public Rectangle P_INNER_RECT;
        /// <summary>
        /// -1 marks the scale as unset, so no SCALE line is written.
        /// </summary>
        public int P_SCALE = -1;

        public BiPanel(string dir)
        {
            this._dir = dir;
        }
        public override string ToString()
        {
            string conf = "[PANEL]\r\n";
            string backPath = Path.Combine(this._dir, "back.png");
            if (this.back != null)
            {
                this.back.Save(backPath);
                if (this.P_SCALE != -1)
                {
                    conf = conf + "SCALE=" + this.P_SCALE + "\r\n";
                }
                // A rectangle with zero width or height counts as unset; for example 0,0,10,0
                // writes no INNER_RECT line.
                if ((this.P_INNER_RECT.Width != 0) && (this.P_INNER_RECT.Height != 0))
                {
                    conf = conf + "INNER_RECT=" + this.P_INNER_RECT.X + "," + this.P_INNER_RECT.Y + "," + this.P_INNER_RECT.Width + "," + this.P_INNER_RECT.Height + "\r\n";
                }
            }
            else if (File.Exists(backPath))
            {
                // Without an image, a back.png already in the directory is removed so the files
                // match the written section.
                File.Delete(backPath);
            }
            // Color.Empty means no background colour was chosen; any other colour is written in
            // hex form.
            if (this.P_BACK_NM != Color.Empty)
            {
                conf = conf + "BACK_NM=" + Ex.ToHexColor(this.P_BACK_NM) + "\r\n";
            }
            return conf;
        }

    }
}
