/*
 * Turns one layout grid cell into HTML table markup. ZENMETROCellBase holds the cell's position,
 * size, colours, font string and scrolling options as public properties that XmlSerializer saves
 * and restores. Its GenerateHTMLContent emits a <td> with inline style, can wrap the text in a
 * marquee, and can shrink the font to fit the cell. GetEmptyCelltags pads each generated cell with
 * blank <td> elements, one fewer than its span. ZENMETRODateCell reuses the base layout fields but
 * emits an embedded object element whose source comes from ItemPathOrURL through
 * ZENMETROPath.GetRelativePath.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace EventManagementUtil
{
    /// <summary>
    /// Each XmlInclude lets XmlSerializer write and read that derived type through a ZENMETROCellBase
    /// reference. A new cell subclass needs its own entry here, or serialization fails.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ZENMETROLayoutSettings))]
    [XmlInclude(typeof(ZENMETROEventProgramCell))]
    [XmlInclude(typeof(ZENMETROHtmlPageCell))]
    [XmlInclude(typeof(ZENMETRODateCell))]
    [XmlInclude(typeof(ZENMETROEventCell))]
    [XmlInclude(typeof(DNBPPTCell))]
    [XmlInclude(typeof(ZENMETROEventItemCell))]
    [XmlInclude(typeof(DNBWMVMovieCell))]
    [XmlInclude(typeof(ZENMETROFlashMovieCell))]
    [XmlInclude(typeof(ZENMETROImageCell))]
    public class ZENMETROCellBase : IDNBLayoutInterface
    {
        # region Member Variables
        private int     m_RowNo;        
        private int     m_ColNo;        
        private int     m_MaxRowNo;     
        private int     m_MaxColNo;      
        private string  m_CellText;     
        /// <summary>
        /// Colours are kept as plain ints and only become HTML colour text through
        /// ZENMETROColor.ToHtmlColor when markup is built.
        /// </summary>
        private int     m_CellBkgColor; 
        private string  m_ItemPathOrURL;
        /// <summary>
        /// Number of grid columns the cell covers. It goes into the colspan attribute and also sets
        /// how many blank cells follow the cell: 0 or 1 adds none, and 3 adds two.
        /// </summary>
        private int     m_iColSpan;     
        private ZENMETROCellType m_CellType;   
        private ZENMETROFontInfo m_ZENMETROFontInfo;
        private bool    m_bScrolable;       
        
        /// <summary>
        /// Width and Height are read as pixels when IsMeasurementInPixel is true and as percentages
        /// otherwise, as the date cell's markup shows. The base cell writes Width into the width
        /// attribute with no unit either way and uses Height as the marquee height.
        /// </summary>
        private int     m_iWidth;       
        private int     m_iHeight;
        private bool    m_bIsMeasurementInPixel;
        private int     m_iCellBorderColor;
        private int     m_iCellBorderThickness;
        private ZENMETROScrollType   m_ScrollType;
        private ZENMETROScrollSpeed  m_ScrollSpeed;

        /// <summary>
        /// A font description in the form FontConverter parses, such as a name and a point size. In
        /// the base cell's HTML this string, not ZENMETROFontInfo, decides the font family and
        /// size.
        /// </summary>
        private string  m_strFontInfo;
        private ZENMETROAlignments m_Align;
        private string m_strMonitorID;
        private bool m_bAutoRepeat;
        private bool m_bFitTextToCell;
        /// <summary>
        /// Runtime-only payload set through SetTag and read through GetTag. It has no public
        /// property, so XmlSerializer leaves it out.
        /// </summary>
        private object  m_tag;
        /// <summary>
        /// Marquee scrollamount used by GenerateHTMLContent. The ScrollSpeed property reads and
        /// writes this int, not the ZENMETROScrollSpeed field.
        /// </summary>
        private int m_iScrollSpeed;

        public int RowNo
        {
            get { return m_RowNo; }
            set { m_RowNo = value; }
        }

        public int ColNo
        {
            get { return m_ColNo; }
            set { m_ColNo = value; }
        }

        public int MaxRowNo
        {
            get { return m_MaxRowNo; }
            set { m_MaxRowNo = value; }
        }

        public int MaxColNo
        {
            get { return m_MaxColNo; }
            set { m_MaxColNo = value; }
        }

        public ZENMETROCellType CellType
        {
            get { return m_CellType; }
            set { m_CellType = value; }
        }

        public string CellText
        {
            get { return m_CellText; }
            set { m_CellText = value; }
        }

        public ZENMETROFontInfo ZENMETROFontInfo
        {
            get { return m_ZENMETROFontInfo; }
            set { m_ZENMETROFontInfo = value; }
        }

        public int CellBkgColor
        {
            get { return m_CellBkgColor; }
            set { m_CellBkgColor = value; }
        }

        public string ItemPathOrURL
        {
            get { return m_ItemPathOrURL; }
            set { m_ItemPathOrURL = value; }
        }

        public int ColSpan
        {
            get { return m_iColSpan; }
            set { m_iColSpan = value; }
        }

        public int Width
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }

        public int Height
        {
            get { return m_iHeight; }
            set { m_iHeight = value; }
        }

        public bool IsMeasurementInPixel
        {
            get { return m_bIsMeasurementInPixel; }
            set { m_bIsMeasurementInPixel = value; }
        }

        public int CellBorderColor
        {
            get { return m_iCellBorderColor; }
            set { m_iCellBorderColor = value; }
        }


        public int CellBorderThickness
        {
            get { return m_iCellBorderThickness; }
            set { m_iCellBorderThickness = value; }
        }

        public ZENMETROScrollType ScrollType
        {
            get { return m_ScrollType; }
            set { m_ScrollType = value; }
        }

        public string FontInfo
        {
            get { return m_strFontInfo; }
            set { m_strFontInfo = value; }
        }

        public ZENMETROAlignments Align
        {
            get { return m_Align; }
            set { m_Align = value; }
        }

        public bool Scrolable
        {
            get { return m_bScrolable; }
            set { m_bScrolable = value; }
        }

        public string MonitorID
        {
            get { return m_strMonitorID; }
            set { m_strMonitorID = value; }
        }

        public bool AutoRepeat
        {
            get { return m_bAutoRepeat; }
            set { m_bAutoRepeat = value; }
        }

        public int ScrollSpeed
        {
            get { return m_iScrollSpeed; }
            set { m_iScrollSpeed = value; }
        }

        public bool FitTextToCell
        {
            get { return m_bFitTextToCell; }
            set { m_bFitTextToCell = value; }
        }

        #endregion

        #region Member Functions
        /// <summary>
        /// These defaults describe a plain, non-scrolling, left-aligned text cell with an empty
        /// font string, so GenerateHTMLContent falls back to the default font and a scroll speed of
        /// 10.
        /// </summary>
        public ZENMETROCellBase()
        {
            m_RowNo         = 0;
            m_ColNo         = 0;
            m_MaxRowNo      = 0;
            m_MaxColNo      = 0;
            m_CellText      = string.Empty;
            m_CellBkgColor  = 0;
            m_ItemPathOrURL = string.Empty;
            m_iColSpan      = 0;
            m_CellType      = ZENMETROCellType.ZENMETROTextCell;
            m_ZENMETROFontInfo   = new ZENMETROFontInfo();
            m_bScrolable    = false;
            m_ScrollType    = ZENMETROScrollType.NONE;
            m_ScrollSpeed   = ZENMETROScrollSpeed.MEDIUM;
            m_bIsMeasurementInPixel = false;
            m_iCellBorderColor      = 0;
            m_iCellBorderThickness = 0;
            m_strFontInfo = string.Empty;
            m_Align = ZENMETROAlignments.LEFT;
            m_bAutoRepeat = false;
            m_strMonitorID = "0";
            m_iScrollSpeed = 10;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves Align, AutoRepeat, MonitorID and
        /// the integer ScrollSpeed at their type defaults. MonitorID is therefore null, and a later
        /// marquee gets scrollamount 0 unless ScrollSpeed is set.
        /// </summary>
        public ZENMETROCellBase(string strText,  ZENMETROScrollType ScrollType, ZENMETROScrollSpeed ScrollSpeed)
        {
            m_RowNo         = 0;
            m_ColNo         = 0;
            m_MaxRowNo      = 0;
            m_MaxColNo      = 0;
            m_CellText      = strText;
            m_CellBkgColor  = 0;
            m_ItemPathOrURL = string.Empty;
            m_iColSpan      = 0;
            m_CellType      = ZENMETROCellType.ZENMETROTextCell;
            m_ZENMETROFontInfo   = new ZENMETROFontInfo();
            m_bScrolable    = false;
            // ScrollType only takes effect once Scrolable is also set to true.
            m_ScrollType    = ScrollType;
            m_ScrollSpeed   = ScrollSpeed;
            m_bIsMeasurementInPixel = false;
            m_iCellBorderColor = 0;
            m_iCellBorderThickness = 0;
            m_strFontInfo = string.Empty;
        }

        /// <summary>
        /// Returns Count - 1 copies of "&lt;td&gt;&lt;/td&gt;", the placeholders that follow a
        /// spanned cell. Any Count of 1 or less, including 0 and negatives, gives an empty string.
        /// </summary>
        public static string GetEmptyCelltags(int Count)
        {
            string strContent = string.Empty;
            for (int iCounter = 0; iCounter < Count - 1; iCounter++)
            {
                strContent = strContent + "<td></td>";
            }

            return strContent;
        }        

        public void SetTag(object value)
        {
            m_tag = value;
        }

        public object GetTag()
        {
            return m_tag;
        }

        /// <summary>
        /// Builds one table cell for this cell's text, followed by ColSpan - 1 empty cells. The
        /// font name and size come from parsing FontInfo, and the colour comes from
        /// ZENMETROFontInfo.FontColor.
        /// </summary>
        public string GenerateHTMLContent()
        {
            // Slots: {0} background, {1} font family, {2} font size in px, {3} text colour, {4}
            // align, {5} colspan, {6} width, {7} cell content, which is either the raw text or the
            // marquee markup.
            string strTemplate = "<td align=\"{4}\" style=\"background-color:{0};font-family:{1};font-size:{2}px;color:{3};\" colspan=\"{5}\" width=\"{6}\">{7}</td>" + Environment.NewLine;

            string strContent = string.Empty;
            string strAlign = string.Empty;
            // Without scrolling, the text goes into the cell as is, so any HTML in it, such as
            // <br>, stays markup.
            string strCellText = m_CellText;

            if(Scrolable)
            {
                // Formatting happens in three passes. The first pass fills in the direction,
                // height and a marker for the text, and writes "{0}" and "{1}" back in as
                // placeholders. The second fills the style and turns the speed slot into "{0}"
                // again. The last fills the speed. The text replaces the marker only then, so
                // braces in it are never read as format items.
                string strTextMarker = "\u0001";
                strCellText = strTextMarker;
                string strScrollTemplate = "<marquee behavior=\"scroll\" direction=\"{0}\"  scrollamount=\"{1}\" height=\"{2}\" style=\"{3}\" >{4}</marquee>" + Environment.NewLine;
                switch(ScrollType)
                {
                    case ZENMETROScrollType.LEFT_2_RIGHT:
                        // Example: RIGHT_2_LEFT with Height 40 gives direction="left"
                        // scrollamount="{0}" height="40" style="{1}". The align pass below fills
                        // style, and the speed pass turns scrollamount into 10 by default.
                        strCellText = String.Format(strScrollTemplate, "right", "{0}", m_iHeight, "{1}", strTextMarker);
                        break;
                    case ZENMETROScrollType.RIGHT_2_LEFT:
                        strCellText = String.Format(strScrollTemplate, "left", "{0}", m_iHeight, "{1}", strTextMarker);
                        break;
                    case ZENMETROScrollType.TOP_2_BOTTOM:
                        strCellText = String.Format(strScrollTemplate, "down", "{0}", m_iHeight, "{1}", strTextMarker);
                        break;
                    case ZENMETROScrollType.BOTTOM_2_TOP:
                        strCellText = String.Format(strScrollTemplate, "up", "{0}", m_iHeight, "{1}", strTextMarker);
                        break;
                }

                switch(Align)
                {
                    case ZENMETROAlignments.LEFT:
                        strCellText = string.Format(strCellText, "{0}", "text-align: left");
                        break;
                    case ZENMETROAlignments.RIGHT:
                        strCellText = string.Format(strCellText, "{0}", "text-align: right");
                        break;
                    case ZENMETROAlignments.MIDDLE:
                        strCellText = string.Format(strCellText, "{0}", "text-align: center");
                        break;
                }

                // With a ScrollType of NONE, the text is never wrapped and stands alone.
                strCellText = string.Format(strCellText, m_iScrollSpeed);
                strCellText = strCellText.Replace(strTextMarker, m_CellText);
            }

            // This second Align switch sets the td align attribute for both scrolling and plain
            // cells. An Align value outside these three cases leaves it empty.
            switch(Align)
            {
                case ZENMETROAlignments.LEFT:
                    strAlign = "left";
                    break;
                case ZENMETROAlignments.RIGHT:
                    strAlign = "right";
                    break;
                case ZENMETROAlignments.MIDDLE:
                    strAlign = "center";
                    break;
            }

            //Since we need font nake, size in content, using "FontConverter" here
            System.Drawing.FontConverter fc = new System.Drawing.FontConverter();
            // An empty FontInfo does not yield a Font, so the default font is used.
            System.Drawing.Font ft = (fc.ConvertFromString(m_strFontInfo) as System.Drawing.Font) ?? System.Windows.Forms.Control.DefaultFont;

            // Fitting runs only for pixel-measured cells, because ResizeFontToFitCell compares
            // against Width and Height as pixel counts. The font it returns is in pixel units.
            if (m_bFitTextToCell && m_bIsMeasurementInPixel) ft = ResizeFontToFitCell(ft);
            
            // Example: a FontInfo size of 12pt is written as 12 * 96 / 72 = 16px, and 9pt as 12px.
            strContent = string.Format(strTemplate,
                                        ZENMETROColor.ToHtmlColor(m_CellBkgColor),
                                        ft.Name,
                                        // FontInfo sizes are in points, fitted fonts in pixels; the
                                        // page takes pixels, 96 to the inch.
                                        ft.Unit == GraphicsUnit.Point ? ft.Size * 96 / 72 : ft.Size,
                                        ZENMETROColor.ToHtmlColor(m_ZENMETROFontInfo.FontColor),
                                        strAlign,
                                        ColSpan,
                                        m_iWidth,
                                        strCellText
                                        );

            strContent = strContent +  ZENMETROCellBase.GetEmptyCelltags(ColSpan);

            return strContent;
        }

        /// <summary>
        /// Splits the text at "&lt;br&gt;" into lines. It starts with a pixel height of Height /
        /// line count and steps down by 1 until the longest line fits both the width and the
        /// per-line height. For example, Height 100 with 4 lines starts at 25px. Only the longest
        /// line by character count is measured, and each discarded try is disposed. The size stops
        /// at 1px.
        /// </summary>
        private Font ResizeFontToFitCell(Font currentFont)
        {
            // Only the exact lowercase "<br>" splits lines. Empty pieces, such as those from
            // "<br><br>", are dropped, so they neither add a line nor lower the per-line height.
            string[] strsCellStrings = m_CellText.Split(new string[] { "<br>" }, StringSplitOptions.RemoveEmptyEntries);
            int iNoCellStrings = strsCellStrings.Length;
            // Empty text returns the font passed in, so the caller keeps the font parsed from
            // FontInfo.
            if (iNoCellStrings == 0) return currentFont;

            string strLongestCellString=string.Empty;
            foreach (string strCellString in strsCellStrings)
            {
                // The strict > keeps the first of several equally long lines.
                strLongestCellString = (strCellString.Length > strLongestCellString.Length) ? strCellString : strLongestCellString;
            }

            int iTextWidth = 0;
            int iTextHeight = 0;

            // When Height is smaller than the line count, this is 0; the Font constructor needs a
            // positive size, so the tries start at 1 at least and end there.
            int iExpectedCellHeight = m_iHeight / iNoCellStrings;
            int iFontHeightToTry = Math.Max(1, iExpectedCellHeight);
            int iExpectedCellWidth = m_iWidth;
            Font fontNew = currentFont;

            // Example: Height 90, Width 200 and three lines. The tries start at 30px and step down
            // through 29, 28 and so on until the longest line measures at most 200 wide and 30
            // high, or until the 1px try is done.
            do
            {
                // Each earlier try is disposed before the next one is made. currentFont is never
                // disposed here, since the caller owns it.
                if (fontNew != currentFont) fontNew.Dispose();
                fontNew = new Font(currentFont.FontFamily, iFontHeightToTry, GraphicsUnit.Pixel);
                Size neededSize = TextRenderer.MeasureText(strLongestCellString, fontNew);

                iTextWidth = neededSize.Width;
                iTextHeight = neededSize.Height;
                iFontHeightToTry--;
            }while (((iTextWidth > iExpectedCellWidth) || (iTextHeight > iExpectedCellHeight)) && iFontHeightToTry > 0);


            return fontNew;
        }

        #endregion 
    }

    /// <summary>
    /// A cell type whose markup is an embedded object. Alongside the base cell fields, it keeps a
    /// base64 copy of a file and an item name.
    /// </summary>
    [Serializable]
    public class ZENMETRODateCell : ZENMETROCellBase
    {
        private string m_strBase64StringFile;
        private string m_strItemName;

        public string ItemName
        {
            get { return m_strItemName; }
            set { m_strItemName = value; }
        }

        public string Base64StringFile
        {
            get { return m_strBase64StringFile; }
            set { m_strBase64StringFile = value; }
        }

        public ZENMETRODateCell()
        {
            // The base constructor runs first and sets a text cell type, which this line
            // overwrites.
            this.CellType = ZENMETROCellType.ZENMETRODateCell;
            m_strBase64StringFile = string.Empty;
            m_strItemName = string.Empty;
        }

        /// <summary>
        /// This uses "new", not override, so calls made through a ZENMETROCellBase reference run the
        /// base text-cell version instead.
        /// </summary>
        public new string GenerateHTMLContent()
        {
            string width = this.Width.ToString();
            string height = this.Height.ToString();
            string strTemplate = string.Empty;
            // Percent mode sizes the td by percentages and lets the object fill it at 100%. Pixel
            // mode gives the td and the object the same bare numbers.
            if (!this.IsMeasurementInPixel)
            {
                width = this.Width.ToString() + "%";
                height = this.Height.ToString() + "%";
                strTemplate = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" + Environment.NewLine +
                "<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" width=\"100%\" height=\"100%\" id=\"FlashID\" title=\"dfgdf\"><param name=\"movie\" value=\"{6}\" /><param name=\"quality\" value=\"high\"/><param name=\"wmode\" value=\"opaque\" /><param name=\"swfversion\" value=\"8.0.35.0\" /></object></td>" + Environment.NewLine;
            }
            else
            {
                strTemplate = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" + Environment.NewLine +
                "<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" width=\"{0}\" height=\"{1}\" id=\"FlashID\" title=\"dfgdf\"><param name=\"movie\" value=\"{6}\" /><param name=\"quality\" value=\"high\"/><param name=\"wmode\" value=\"opaque\" /><param name=\"swfversion\" value=\"8.0.35.0\" /></object></td>" + Environment.NewLine;
            }

            // GetRelativePath keeps the path from its sixth backslash-separated segment on, so
            // \Files\Layouts\L1\Monitors\M1\EventItems\x.swf becomes EventItems\x.swf. A path with
            // fewer than six segments throws IndexOutOfRangeException.
            string strflashMovieRelativePath = ZENMETROPath.GetRelativePath(this.ItemPathOrURL);

            // Slot {3}, the border colour, and slot {4}, the background, both take CellBkgColor.
            // Slot {6} is the relative movie path.
            string flsahMovieString = String.Format(strTemplate,
                                                  width,
                                                  height,
                                                  CellBorderThickness,
                                                  ZENMETROColor.ToHtmlColor(CellBkgColor),
                                                  ZENMETROColor.ToHtmlColor(CellBkgColor),
                                                  ColSpan,
                                                  strflashMovieRelativePath);

            flsahMovieString = flsahMovieString + ZENMETROCellBase.GetEmptyCelltags(ColSpan);

            return flsahMovieString;

        }//End of method
    }
}
