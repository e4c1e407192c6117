using System;

namespace EventManagementUtil
{
    /// <summary>
    /// Declares a non-virtual GenerateHTMLContent that hides the base one, so a call through a
    /// ZENMETROEventItemCell reference renders the base markup instead.
    /// </summary>
    public class ZENMETROFlashMovieCell : ZENMETROEventItemCell
    {
        string m_strBase64File;

        /// <summary>
        /// The implicit base() call runs first and sets CellType to ZENMETROEventItemCell, which
        /// this line then overwrites.
        /// </summary>
        public ZENMETROFlashMovieCell()
        {
            CellType         = ZENMETROCellType.ZENMETROFlashMovieCell;
            m_strBase64File  = string.Empty;
        }

        public ZENMETROFlashMovieCell(string strBase64File, string strPathOrUrl)
        {
            CellType        = ZENMETROCellType.ZENMETROFlashMovieCell;
            m_strBase64File = strBase64File;
            ItemPathOrURL   = strPathOrUrl;
        }

        public string Base64File
        {
            get
            {
                return m_strBase64File;
            }

            set
            {
                m_strBase64File = value;
            }
        }

        public string GenerateHTMLContent()
        {
            string strWidth  = this.Width.ToString();
            string strHeight = this.Height.ToString();
            string strFormat = string.Empty;

            if(false == IsMeasurementInPixel)
            {
                strWidth  = this.Width.ToString() + "%";
                strHeight = this.Height.ToString() + "%";

                // The object's width and height are literal 100% here, so {0} and {1} appear only
                // on the td.
                strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                Environment.NewLine +
                "<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\"" +
                " width=\"100%\"" +
                " height=\"100%\"" +
                " id=\"FlashID\">" +
                "<param name=\"movie\" value=\"{6}\" />" +
                "<param name=\"loop\" value=\"{7}\"/>" +
                "<param name=\"quality\" value=\"high\"/>" +
                "<param name=\"wmode\" value=\"opaque\" />" +
                "<param name=\"swfversion\" value=\"8.0.35.0\" />" +
                "</object></td>" +
                Environment.NewLine;

                // The path comes from this cell's own ItemPathOrURL, not from EventItemFile as in
                // the base class.
                string strFilePath = ZENMETROPath.GetRelativePath(ItemPathOrURL);

                string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                            ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, strFilePath, AutoRepeat);

                strTags += GetEmptyCelltags(ColSpan);

                return strTags;
            }
            else
            {
                // Pixel mode reuses {0} and {1} for the object size, so Width 400 and Height 300
                // give width="400" and height="300" on both the td and the object.
                strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                    Environment.NewLine +
                    "<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\"" +
                    " width=\"{0}\"" +
                    " height=\"{1}\"" +
                    " id=\"FlashID\"" +
                    " title=\"dfgdf\">" +
                    "<param name=\"movie\" value=\"file:///{6}\" />" +
                    "<param name=\"loop\" value=\"{7}\" />" +
                    "<param name=\"quality\" value=\"high\"/>" +
                    "<param name=\"wmode\" value=\"opaque\" />" +
                    "<param name=\"swfversion\" value=\"8.0.35.0\" />" +
                    "</object></td>" +
                    Environment.NewLine;

                    string strFilePath = ZENMETROPath.GetActualPath(ItemPathOrURL);

                    string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                                ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, strFilePath, AutoRepeat);
                    strTags += GetEmptyCelltags(ColSpan);

                    return strTags;
            }

        }
    }

}
