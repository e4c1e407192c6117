/*
 * Turns an image item into one table cell holding an img tag. GenerateHTMLContent picks a format
 * by measurement mode and resolves ItemPathOrURL through ZENMETROPath.GetRelativePath. It fills
 * the placeholders with size, border thickness, background colour and column span, then appends
 * GetEmptyCelltags(ColSpan).
 */
using System;
using EventManagementUtil.EMException;

namespace EventManagementUtil
{
    /// <summary>
    /// An image item. On failure it throws EventManagementException with code 100.
    /// </summary>
    public class ZENMETROImageCell : ZENMETROEventItemCell
    {
        const int ERROR_CODE = 100;
        string m_strBase64File;

        public ZENMETROImageCell()
        {
            CellType        = ZENMETROCellType.ZENMETROImageCell;
            m_strBase64File = string.Empty;
        }

        /// <summary>
        /// This constructor also sets ItemPathOrURL, the path GenerateHTMLContent resolves.
        /// </summary>
        public ZENMETROImageCell(string strBase64File, string strPathOrUrl)
        {
            CellType        = ZENMETROCellType.ZENMETROImageCell;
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
            try
            {
                string strWidth  = this.Width.ToString();
                string strHeight = this.Height.ToString();
                string strFormat = string.Empty;

                // In percentage mode the image fills its cell; in pixel mode it takes the cell's
                // exact pixel size.
                if(false == IsMeasurementInPixel)
                {
                    strWidth  = this.Width.ToString() + "%";
                    strHeight = this.Height.ToString() + "%";
                    strFormat = "<td width=\"{0}\" height=\"{1}\" style=\" border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                    "<img border=\"0\" src=\"{6}\"  width=\"100%\" height=\"100%\" /></td>";
                }
                else
                {
                    // Placeholders {0} and {1} are reused, so a Width of 300 gives width="300" on
                    // both the td and the img.
                    strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                    "<img border=\"0\" src=\"{6}\"  width=\"{0}\" height=\"{1}\" /></td>";
                }

                // Every path goes through GetRelativePath, with no check for a web address as in
                // the page cell.
                string strFilePath = ZENMETROPath.GetRelativePath(ItemPathOrURL);

                string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                                ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, strFilePath);
                // Padding for the column span follows this cell's closing td.
                strTags += GetEmptyCelltags(ColSpan);

                return strTags;
            }
            catch (Exception Ex)
            {
                // The caught exception stays as the inner exception, and its message is appended
                // to the text.
                throw new EventManagementException(ERROR_CODE, "An error occured while generating html from image item cell. Deatils " + Ex.Message, Ex);
            }
        }
    }
}
