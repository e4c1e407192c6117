/*
 * Converts a packed ARGB integer to an HTML "#RRGGBB" string. ColorTranslator.ToHtml drops the
 * alpha byte.
 */
namespace EventManagementUtil
{
    using System;
    using System.Drawing;
    using System.Windows.Forms; 

    public class ZENMETROColor
    {
        public static string ToHtmlColor(Int32 iArgb)
        {
            Color objColor = Color.FromArgb(iArgb);

            return System.Drawing.ColorTranslator.ToHtml(objColor); 
        }
    }
}
