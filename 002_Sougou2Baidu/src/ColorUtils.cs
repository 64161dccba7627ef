/*
 * Turns a six-digit hex color written as BGR into RGB order and puts an "ff" alpha pair in front.
 */
using System;

namespace Sougou2Baidu
{
    class ColorUtils
    {
        public static string BGR2RGB(string hexColor)
        {
            //ffffff

            if (hexColor != string.Empty)
            {
                hexColor = hexColor.Trim();

                // Only the first six characters after trimming are read; a shorter string makes
                // Substring throw.
                string p1 = hexColor.Substring(0, 2);
                string p2 = hexColor.Substring(2, 2);
                string p3 = hexColor.Substring(4, 2);

                // For example, "0a1b2c" is split into 0a, 1b and 2c and comes back as "ff2c1b0a".
                return "ff" + p3 + p2 + p1;
            }
            // Only an empty string reaches this line.
            return null;
        }
    }
}
