/*
 * Represents a layout cell that embeds a file in an HTML table through a media player object. Both
 * constructors set CellType so that the layout's renderer picks this class when it switches on the
 * cell type. GenerateHTMLContent reads the inherited size, border, colour and span settings. It
 * returns one filled table cell followed by the empty cells that its column span covers.
 */
namespace EventManagementUtil
{
    /// <summary>
    /// PPT file cell implementation
    /// </summary>
    public class DNBPPTCell : ZENMETROEventItemCell
    {
        /// <summary>
        /// Encoded base64 string
        /// </summary>
        private string m_strBase64File;
        /// <summary>
        /// Base64 encoded string
        /// </summary>
        public string Base64File
        {
            get { return m_strBase64File; }
            set { m_strBase64File = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DNBPPTCell()
        {
            // The layout's renderer casts to DNBPPTCell only when it finds this type value, so the
            // cell is not rendered as this class without it.
            CellType = ZENMETROCellType.DNBPPTCell;

            // The string starts out empty rather than null.
            m_strBase64File = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strBase64File">Encoded Base64 string</param>
        /// <param name="strPathOrUrl">Path of ppt cell</param>
        public DNBPPTCell(string strBase64File,string strPathOrUrl)
        {
            CellType = ZENMETROCellType.DNBPPTCell;

            m_strBase64File=strBase64File;
            // The path is stored as given and is only made relative when the HTML is generated.
            ItemPathOrURL=strPathOrUrl;
        }

        /// <summary>
        /// Generates html content for ppt file cell
        /// </summary>
        /// <returns>Html content as string</returns>
        public string GenerateHTMLContent()
        {
            // In pixel mode the sizes stay bare numbers. For example, a Width of 50 gives
            // width="50".
            string strWidth = Width.ToString();
            string strHeight = Height.ToString();
            if (IsMeasurementInPixel == false)
            {
                // In percent mode a "%" is appended, so a Width of 50 becomes width="50%".
                strWidth = Width.ToString() + "%";
                strHeight = Height.ToString() + "%";
            }

            // Placeholder {6} appears twice, so the OBJECT FileName parameter and the EMBED source
            // always get the same relative path.
            const string strWMVMovieHTMLTag = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\"><OBJECT ID=\"MediaPlayer\" WIDTH=\"100%\" HEIGHT=\"100%\" CLASSID=\"CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95\" STANDBY=\"Loading Windows Media Player components...\" TYPE=\"application/x-oleobject\"><PARAM NAME=\"FileName\" VALUE=\"{6}\"><PARAM NAME=\"loop\" VALUE=\"{7}\"><PARAM name=\"ShowControls\" VALUE=\"false\"><param name=\"ShowStatusBar\" value=\"false\"><PARAM name=\"ShowDisplay\" VALUE=\"false\"><PARAM name=\"autostart\" VALUE=\"true\"><EMBED TYPE=\"application/x-mplayer2\" SRC=\"{6}\" NAME=\"MediaPlayer\"WIDTH=\"100%\" HEIGHT=\"100%\" ShowControls=\"0\" ShowStatusBar=\"0\" ShowDisplay=\"0\" autostart=\"1\"> </EMBED></OBJECT></td>";
            // The arguments fill placeholders {0} to {7} by position. A placeholder index with no
            // matching argument makes string.Format throw a FormatException.
            string strHTMLContent = string.Format(strWMVMovieHTMLTag,
                                                  strWidth,
                                                  strHeight,
                                                  CellBorderThickness,
                                                  ZENMETROColor.ToHtmlColor(CellBorderColor),
                                                  ZENMETROColor.ToHtmlColor(CellBkgColor),
                                                  ColSpan, ZENMETROPath.GetRelativePath(ItemPathOrURL),
                                                  ItemName);


            //After generating HTML content for actual cell, generate the empty cells it spans
            strHTMLContent += GetEmptyCelltags(ColSpan);

            return strHTMLContent;
        }
    }
}
