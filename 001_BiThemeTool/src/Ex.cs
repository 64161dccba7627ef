using System.Drawing;

namespace BiThemeTool
{
    public static class Ex
    {
        /// <summary>
        /// The colour as eight hex digits AARRGGBB, as ThemeLoader.StringToColor reads it back.
        /// </summary>
        public static string ToHexColor(this Color c)
        {
            return c.ToArgb().ToString("X8");
        }
    }
}
