using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.EMXMLSerializer;

namespace EventManagementUtil
{
    /// <summary>
    /// Class for Layout properties
    /// </summary>
    public class ZENMETROLayoutSettings : IDNBLayoutInterface
    {
        /// <summary>
        /// Variable to get and set layout name
        /// </summary>
        private string m_ZENMETROLayoutName;

        /// <summary>
        /// Variable to get and set general layout properties 
        /// </summary>
        private ZENMETROGeneralLayoutProperties m_GeneralLayoutProperties =
            new ZENMETROGeneralLayoutProperties();

        /// <summary>
        /// Variable to get and set specific layout properties
        /// </summary>
        private ZENMETROSpecificLayoutProperties m_SpecificLayoutProperties =
            new ZENMETROSpecificLayoutProperties();

        /// <summary>
        /// Variable to get and set Cell array
        /// </summary>
        private List<ZENMETROCellBase> m_ZENMETROCellArray = new List<ZENMETROCellBase>();

        /// <summary>
        /// Digital Notice Board layout Id
        /// </summary>
        private int m_iLayoutID;
         /// <summary>
        /// Get and set layout ID
        /// </summary>
        public int LayoutID 
        {
            get {return m_iLayoutID;}
            set { this.m_iLayoutID = value; }
        }

        /// <summary>
        /// Monitor Info
        /// </summary>
        private EMMonitorInfo m_MonitorInfo;
        /// <summary>
        /// Get and set layout name
        /// </summary>
        public string ZENMETROLayoutName
        {
            get { return m_ZENMETROLayoutName; }
            set { this.m_ZENMETROLayoutName = value; }
        }
        /// <summary>
        /// Get and set general layout properties
        /// </summary>
        public ZENMETROGeneralLayoutProperties GeneralLayoutProperties
        {
            get { return m_GeneralLayoutProperties; }
            set { m_GeneralLayoutProperties = value; }
        }

        /// <summary>
        /// Get and set specific layout properties
        /// </summary>
        public ZENMETROSpecificLayoutProperties SpecificLayoutProperties
        {
            get { return m_SpecificLayoutProperties; }
            set { m_SpecificLayoutProperties = value; }
        }

        /// <summary>
        /// Get and set Cell array
        /// </summary>
        [XmlElement]
        public List<ZENMETROCellBase> ZENMETROCellArray
        {
            get { return m_ZENMETROCellArray; }
            set { m_ZENMETROCellArray = value; }
        }

        /// <summary>
        /// Get and set Monitor info
        /// </summary>
        public EMMonitorInfo MonitorInfo
        {
            get { return m_MonitorInfo; }
            set { m_MonitorInfo = value; }
        }


        /// <summary>
        /// Varibale to hold the boolean value indicating whether layout is marked as default display on the monitor
        /// </summary>
        private bool m_bSetAsDefaultDisplayLayout;

        /// <summary>
        /// Digital Notice Board Layout Constructor
        /// </summary>
        public ZENMETROLayoutSettings()
        {
            // MonitorInfo is created here so MonitorID can be read during HTML generation without
            // a null check.
            m_MonitorInfo = new EMMonitorInfo();
            m_bSetAsDefaultDisplayLayout = false;
            m_strDirectXVideoSource = string.Empty;
        }//End of Constructor

        /// <summary>
        /// Property to identifying whether layout is selected as defalt display
        /// </summary>
        public bool SetAsDefaultDisplayLayout
        {
            get { return m_bSetAsDefaultDisplayLayout; }
            set { m_bSetAsDefaultDisplayLayout = value; }
        }

        /// <summary>
        /// Get desired cell
        /// </summary>
        /// <param name="Row">Row number</param>
        /// <param name="Col">Column number</param>
        /// <returns>Cell base</returns>
        public ZENMETROCellBase GetZENMETROCell(int Row, int Col)
        {
            // Returns the first match by row and column only; if several cells share a position,
            // later ones are never returned.
            for (int i = 0; i < m_ZENMETROCellArray.Count; i++)
            {
                if (m_ZENMETROCellArray[i].RowNo == Row && m_ZENMETROCellArray[i].ColNo == Col)
                {
                    return m_ZENMETROCellArray[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Get cell at specified row and col with matching maxcol and maxrow.
        /// </summary>
        /// <param name="Row">Row number</param>
        /// <param name="Col">Column number</param>
        /// <param name="MaxRow">Max row number</param>
        /// <param name="MaxCol">Max column number</param>
        /// <returns>Cell base</returns>
        public ZENMETROCellBase GetZENMETROCell(int Row, int Col, int MaxRow, int MaxCol)
        {
            for (int i = 0; i < m_ZENMETROCellArray.Count; i++)
            {
                if (m_ZENMETROCellArray[i].RowNo == Row && m_ZENMETROCellArray[i].ColNo == Col && m_ZENMETROCellArray[i].MaxRowNo == MaxRow && m_ZENMETROCellArray[i].MaxColNo == MaxCol)
                {
                    return m_ZENMETROCellArray[i];
                }
            }

            return null;
        }//end of GetZENMETROCell

        /// <summary>
        /// Sets desired cell and will replace existing, if any.
        /// </summary>
        /// <param name="Row">Row number</param>
        /// <param name="Col">Column number</param>
        /// <param name="pCell">Cell base</param>
        public void SetZENMETROCell(int Row, int Col, ZENMETROCellBase pCell)
        {
            bool bFound = false;
            for (int i = 0; i < m_ZENMETROCellArray.Count; i++)
            {
                // Every cell at the position is replaced, not just the first, so duplicate entries
                // all become the same object.
                if (m_ZENMETROCellArray[i].RowNo == Row && m_ZENMETROCellArray[i].ColNo == Col)
                {
                    m_ZENMETROCellArray[i] = pCell;
                    bFound = true;
                }
            }
            if (!bFound)
            {
                m_ZENMETROCellArray.Add(pCell);
            }
        }//End of SetZENMETROCell

        /// <summary>
        /// Sets desired cell and will replace existing, if any with matching MaxRow and MaxCol.
        /// </summary>
        /// <param name="Row">Row number</param>
        /// <param name="Col">Column number</param>
        /// <param name="MaxRow">Max row number</param>
        /// <param name="MaxCol">Max column number</param>
        /// <param name="pCell">Cell base</param>
        public void SetZENMETROCell(int Row, int Col, int MaxRow, int MaxCol, ZENMETROCellBase pCell)
        {
            bool bFound = false;
            for (int i = 0; i < m_ZENMETROCellArray.Count; i++)
            {
                // Matches on all four coordinates, so a cell at the same row and column with a
                // different span is added alongside, not replaced.
                if (m_ZENMETROCellArray[i].RowNo == Row && m_ZENMETROCellArray[i].ColNo == Col && m_ZENMETROCellArray[i].MaxRowNo == MaxRow && m_ZENMETROCellArray[i].MaxColNo == MaxCol)
                {
                    m_ZENMETROCellArray[i] = pCell;
                    bFound = true;
                }
            }
            if (!bFound)
            {
                m_ZENMETROCellArray.Add(pCell);
            }
        }//End of SetZENMETROCell

        /// <summary>
        /// Identifys maximum column count
        /// </summary>
        /// <returns>Return column index</returns>
        public int GetMaxColCount()
        {
            int iColIndex = 0;
            for (int i = 0; i < m_ZENMETROCellArray.Count; i++)
            {
                // Returns the highest ColNo in use, not a count of cells; an empty layout gives 0.
                iColIndex = m_ZENMETROCellArray[i].ColNo > iColIndex ? m_ZENMETROCellArray[i].ColNo : iColIndex;
            }
            return iColIndex;
        }

        /// <summary>
        /// Identifys Maximum row count
        /// </summary>
        /// <returns>Row count</returns>
        public int GetMaxRowCount()
        {
            int iMaxRowCount = 0;
            m_ZENMETROCellArray.ForEach
                (
                    delegate(ZENMETROCellBase Item)
                    {
                        iMaxRowCount = Item.RowNo > iMaxRowCount ? Item.RowNo : iMaxRowCount;
                    }
                );
            return iMaxRowCount;
        }

        /// <summary>
        /// Identifys number of columns in specified row
        /// </summary>
        /// <param name="iRowNo">Row number</param>
        /// <returns>Column count</returns>
        private int GetNoOfColsInRow(int iRowNo)
        {
            // Counts the cells stored for the row, which with column spans can differ from the
            // configured column count.
            int iColCount = 0;
            m_ZENMETROCellArray.ForEach
                (
                    delegate(ZENMETROCellBase Item)
                    {
                        if (Item.RowNo == iRowNo)
                        {
                            iColCount++;
                        }
                    }
                );
            return iColCount;
        }

        /// <summary>
        /// Identifys number of cols in a specified row
        /// </summary>
        /// <param name="iRowNumber">Row number</param>
        /// <returns>Column number</returns>
        public int GetNoOfCols(int iRowNumber)
        {
            // A row-specific setting wins; otherwise the layout-wide column count is used.
            foreach (ZENMETROSpecificRowProperties Item in SpecificLayoutProperties.SpecificRowPropertyArray)
            {
                if (Item.RowNo == iRowNumber)
                {
                    return Item.NoOfColumns;
                }
            }

            return GeneralLayoutProperties.NoOfColumns;
        }

        /// <summary>
        /// Identifys maximum number of columns in a layout
        /// </summary>
        /// <returns>Column number</returns>
        private int GetColCountOfRowHavingLargestNoOfCols()
        {
            int iColCount = 0;
            for (int i = 1; i <= GetMaxRowCount(); i++)
            {
                iColCount = GetNoOfColsInRow(i) > iColCount ? GetNoOfColsInRow(i) : iColCount;
            }
            return iColCount;
        }


        public string ToXmlString()
        {
            try
            {
                EventManagementXMLSerializer objEventManagementXMLSerializer = new EventManagementXMLSerializer();
                return objEventManagementXMLSerializer.SerializeEMXMLObject(this);
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Format("An errorr occured while serializing ZENMETROLayout Settings Details:{0}", ex.Message);
                // Wraps the failure with context while keeping the original as the inner
                // exception.
                throw new Exception(strExceptionMessage, ex);
            }

        }//End of ToXmlString()

        /// <summary>
        /// Identify whether a cell exist or not which containing specified path.
        /// </summary>
        /// <param name="strPathOrUrl">Path to get check for existance.</param>
        /// <returns>True or false</returns>
        public bool IsExist(string strPathOrUrl)
        {
            foreach (ZENMETROCellBase Cell in m_ZENMETROCellArray)
            {
                // Plain ordinal comparison, so paths differing only in case or slashes count as
                // different.
                if (Cell.ItemPathOrURL == strPathOrUrl )
                {
                    return true;
                }
            }

            return false;
        }//End of IsExist

        /// <summary>
        /// Parses Xml string to ZENMETROLayout Object
        /// </summary>
        /// <param name="strXmlString">xml string</param>
        /// <returns>ZENMETROLayoutSettings object</returns>
        public static ZENMETROLayoutSettings FromXmlString(String strXmlString)
        {
            try
            {
                EventManagementXMLSerializer objEventManagementXMLSerializer = new EventManagementXMLSerializer();
                return (ZENMETROLayoutSettings)objEventManagementXMLSerializer.DeSerializeEMXMLString(strXmlString, typeof(ZENMETROLayoutSettings));
            }
            catch (Exception ex)
            {
                string strExceptionMessage = string.Format("An errorr occured while desrializing ZENMETROLayout Settings Details:{0}", ex.Message);
                throw new Exception(strExceptionMessage, ex);
            }
        }//End of FromXmlString


        /// <summary>
        /// Compares the layout with another layout by name.
        /// </summary>
        /// <param name="obj">An Object</param>
        /// <returns>True or false</returns>
        /// <remarks>
        /// This method returns true if both layout names are equal ignoring case, other wise returns false.
        /// </remarks>
        public override bool Equals(object obj)
        {
            ZENMETROLayoutSettings layout = obj as ZENMETROLayoutSettings;
            if (layout == null)
            {
                return false;
            }
            else if (String.Compare(this.ZENMETROLayoutName, layout.ZENMETROLayoutName, true) == 0)
            {
                return true;
            }
            return false;
        }//End of Equals

        /// <summary>
        /// Property to get and set tag
        /// </summary>
        private object m_tag;
        [XmlIgnore]
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// Identifies whether a DirectX Video source is contained or not 
        /// </summary>
        /// <returns>True or false</returns>
        public bool IsLayoutContainsAnyDirectXVideoSource()
        {
            DNBWMVMovieCell wmvMovieCell ;
            foreach (ZENMETROCellBase cellInLayout in this.m_ZENMETROCellArray)
            {
                if (cellInLayout.CellType == ZENMETROCellType.DNBWMVMovieCell)
                {
                    // The CellType check comes first so the cast is expected to succeed; a cell
                    // whose CellType does not match its class would give null here.
                    wmvMovieCell = cellInLayout as DNBWMVMovieCell;
                    if (wmvMovieCell.MediaSource == DNBMEDIA_SOURCE.DIRECTX_VIDEO_SOURCE)
                    {
                        return true;
                    }
                }
            }
            return false;
        }// End of IsLayoutContainsAnyDirectXVideoSource

        /// <summary>
        /// Property to obtain and change DirectXVideoSource
        /// </summary>
        private string m_strDirectXVideoSource;
        [XmlIgnore]
        public string DirectXVideoSource
        {
            get { return m_strDirectXVideoSource; }
            set { m_strDirectXVideoSource = value; }
        }

        /// <summary>
        /// Property to return preview mode indication
        /// </summary>
        private bool m_bIsPreviewMode;
        [XmlIgnore]
        public bool IsPreviewMode
        {
            get { return m_bIsPreviewMode; }
            set { m_bIsPreviewMode = value; }
        }

        /// <summary>
        /// Identifys the HTML content
        /// </summary>
        /// <returns>Html string</returns>
        public string GenerateHTMLContent()
        {
            // Builds one full HTML page: a fixed head with the player scripts, then a body holding
            // one table per layout row in row order.
            string strBodyHTMLTemplate = string.Empty;
            string strTableTemplate = string.Empty;
            System.Drawing.Color bkColor = System.Drawing.Color.FromArgb(m_GeneralLayoutProperties.BkgColor);
            string strHeadHTMLTemplate = "<html><head><title></title><meta content='text/html; charset=UTF-8' http-equiv='Content-Type'/><meta http-equiv=\"X-UA-Compatible\" content=\"IE=9\" > <script type=\"text/javascript\">function ReloadCellItem(playerID,playListFile){try{var players = new Array();var players=document.getElementsByTagName('object');for (i=0;i<players.length;i++){if(players[i].id==playerID){players[i].filename=playListFile;players[i].play();}}return 'ok';}catch(err){return err.message;}}function StartVideoFromDirectXSource(){try{var players = new Array();var players=document.getElementsByTagName('object');for (i=0;i<players.length;i++){if(players[i].id=='LocalVideoSource'){players[i].VideoSource=players[i].localSource;}}return 'ok';}catch(err){return err.message;}}</script></head>";
            strBodyHTMLTemplate = "<body style=\"background-color:{0}\" onload=\"StartVideoFromDirectXSource()\">" + GetBackGroundMusicFileIfNeeded() + "{1}</body></html>";
            // The background colour fills {0} now, and "{0}" is passed back in for {1} so the body
            // can be formatted once more with the row tables at the end.
            strBodyHTMLTemplate = string.Format(strBodyHTMLTemplate, System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(m_GeneralLayoutProperties.BkgColor)), "{0}");


            string strBody = string.Empty;
            int iMaxColCount = GetMaxColCount();
            int iCellHeight = 0;
            int decreaseHeight = 0;
            int iScreenWidth = m_GeneralLayoutProperties.ZENMETROScreenWidth;
            if (!GeneralLayoutProperties.GridCellScaleInPixels)
            {
                // In percent mode this page takes the screen as 100 wide, so table widths come
                // out as "100%"; the stored screen size stays as it is.
                iScreenWidth = 100;
            }

            // Rows are numbered from 1 to the highest RowNo present; a missing row number still
            // gives an empty table.
            for (int iRow = 1; iRow <= GetMaxRowCount(); iRow++)
            {
                string strRow = string.Empty;
                if (GeneralLayoutProperties.GridCellScaleInPixels)
                {
                    const string strTableTemplate_hardCoded = "<table style=\"position: absolute;top: {4}px; left: 0px;\" width=\"{0}\" height=\"{1}\" cellspacing=\"{2}\"><tr>{3}</tr></table>";
                    // Two-stage formatting: width and spacing are filled now, while {0} height,
                    // {1} cells and {2} top offset are kept as placeholders for after the row's
                    // cells are known.
                    strTableTemplate = string.Format(strTableTemplate_hardCoded, iScreenWidth, "{0}", GetBorderThicknessIfNeeded(), "{1}", "{2}");
                }
                else
                {
                    const string strTableTemplate_hardCoded = "<table width=\"{0}%\" height=\"{1}%\" cellspacing=\"{2}\"><tr>{3}</tr></table>";
                    strTableTemplate = string.Format(strTableTemplate_hardCoded, iScreenWidth, "{0}", GetBorderThicknessIfNeeded(), "{1}");
                }


                for (int iCol = 1; iCol <= GetMaxColCount(); iCol++)
                {
                    // Lookup is by position only, so a grid slot with no cell is skipped and
                    // leaves no td.
                    ZENMETROCellBase pCell = GetZENMETROCell(iRow, iCol);
                    if (pCell == null)
                    {
                        continue;
                    }

                    // The table height is taken from the last cell found in the row, so all cells
                    // in a row are expected to share one height.
                    iCellHeight = pCell.Height;
                    // The monitor ID is copied onto every cell before rendering because event
                    // playlist paths depend on it.
                    pCell.MonitorID = MonitorInfo.MonitorID;

                    switch (pCell.CellType)
                    {
                        case ZENMETROCellType.ZENMETROTextCell:
                            strRow += pCell.GenerateHTMLContent();
                            break;

                        case ZENMETROCellType.ZENMETRODateCell:
                            {
                                ZENMETRODateCell pDateCell = (ZENMETRODateCell)pCell;
                                strRow += pDateCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.ZENMETROEventCell:
                            {
                                ZENMETROEventCell pEventCell = (ZENMETROEventCell)pCell;
                                string strPlaylistFilename = "EventPlaylist" + pEventCell.EventId.ToString() + ".asx";
                                string strPlaylistFilePath = ZENMETROPath.GetPlaylistFilePath(MonitorInfo.MonitorID, LayoutID) + "\\" + strPlaylistFilename;
                                // The cell keeps only the file name while the file is written to
                                // the full monitor/layout path, e.g. event 7 gives
                                // "EventPlaylist7.asx".
                                pEventCell.PlaylistFilePath = strPlaylistFilename;
                                pEventCell.CreateItemsAndPlaylist(strPlaylistFilePath);
                                strRow += pEventCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.ZENMETROEventProgramCell:
                            {
                                ZENMETROEventProgramCell pEventProgramCell = (ZENMETROEventProgramCell)pCell;
                                string strPlaylistFilename = "ProgramPlaylist" + pEventProgramCell.ProgramID.ToString() + ".asx";
                                string strPlaylistFilePath = ZENMETROPath.GetPlaylistFilePath(MonitorInfo.MonitorID, LayoutID) + "\\" + strPlaylistFilename;
                                pEventProgramCell.PlaylistFilePath = strPlaylistFilename;
                                pEventProgramCell.CreatePlaylist(strPlaylistFilePath);
                                strRow += pEventProgramCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.ZENMETROEventItemCell:
                            {
                                ZENMETROEventItemCell pItemCell = (ZENMETROEventItemCell)pCell;
                                strRow += pItemCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.DNBWMVMovieCell:
                            {
                                DNBWMVMovieCell pMovieCell = (DNBWMVMovieCell)pCell;
                                pMovieCell.IsPreviewMode = m_bIsPreviewMode;
                                pMovieCell.DirectXVideoSource = m_strDirectXVideoSource;
                                strRow += pMovieCell.GenerateHTMLContent();
                                if (DNBMEDIA_SOURCE.HTML5_VIDEO_FILE == pMovieCell.MediaSource)
                                {
                                    // Once set, decreaseHeight is never cleared, so every later
                                    // row's table is also made one unit shorter.
                                    decreaseHeight = 1;
                                }
                                break;
                            }

                        case ZENMETROCellType.ZENMETROFlashMovieCell:
                            {
                                ZENMETROFlashMovieCell pFlashCell = (ZENMETROFlashMovieCell)pCell;
                                strRow += pFlashCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.ZENMETROImageCell:
                            {
                                ZENMETROImageCell pImageCell = (ZENMETROImageCell)pCell;
                                strRow += pImageCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.ZENMETROHtmlPageCell:
                            {
                                ZENMETROHtmlPageCell pHtmlPageCell = (ZENMETROHtmlPageCell)pCell;
                                strRow += pHtmlPageCell.GenerateHTMLContent();
                                break;
                            }

                        case ZENMETROCellType.DNBPPTCell:
                            {
                                DNBPPTCell pPPTCell = (DNBPPTCell)pCell;
                                strRow += pPPTCell.GenerateHTMLContent();
                            }
                            break;
                    }
                }
                //Decrease table height to take into account vertically stacked HTML5 video
                iCellHeight = iCellHeight - decreaseHeight;
                if (GeneralLayoutProperties.GridCellScaleInPixels)
                {
                    // In pixel mode each row table is absolutely positioned below the sum of the
                    // earlier row heights.
                    int iTotalHeightOfTablesInPreviousRows = GetTotalHeightOfTablesInPreviousRows(iRow);
                    strTableTemplate = string.Format(strTableTemplate, iCellHeight, "{0}", iTotalHeightOfTablesInPreviousRows);
                }
                else
                {
                    strTableTemplate = string.Format(strTableTemplate, iCellHeight, "{0}");
                }

                // The last formatting stage puts the row's td cells into the table's {0}.
                strBody += string.Format(strTableTemplate, strRow);
            }

            string strOuterHTMLCode = strHeadHTMLTemplate + string.Format(strBodyHTMLTemplate, strBody);

            return strOuterHTMLCode;

        }//End of GenerateHTMLContent()

        /// <summary>
        /// Gets the total height of tables/rows for a given row index
        /// </summary>
        /// <param name="iCurrentRowIndex">Row number</param>
        /// <returns>Height of tables in previuos rows</returns>
        private int GetTotalHeightOfTablesInPreviousRows(int iCurrentRowIndex)
        {
            int iTotalHeightOfTablesInPreviousRows = 0;

            for (int iRowNumber = 1; iRowNumber < iCurrentRowIndex; iRowNumber++)
            {
                // Takes the height from the row's first cell; a row with no cell adds nothing.
                ZENMETROCellBase pCell = null;
                for (int iCol = 1; pCell == null && iCol <= GetMaxColCount(); iCol++)
                {
                    pCell = GetZENMETROCell(iRowNumber, iCol);
                }
                if (pCell == null)
                {
                    continue;
                }
                // Each earlier row adds its height plus the border thickness when borders are
                // drawn; e.g. rows of 200 and 150 with border 2 put row 3 at top 354px.
                iTotalHeightOfTablesInPreviousRows = iTotalHeightOfTablesInPreviousRows + pCell.Height + (m_GeneralLayoutProperties.DrawCellBorder ? m_GeneralLayoutProperties.BorderThickness : 0);
            }
            return iTotalHeightOfTablesInPreviousRows;
        }//End of GetTotalHeightOfTablesInPreviousRows

        /// <summary>
        /// Decreases the cell call
        /// </summary>
        /// <param name="iAmountToDecrease">Decrement amount</param>
        private void DecreaseCell(int iAmountToDecrease)
        {
            for (int iRow = 1; iRow <= GetMaxRowCount(); iRow++)
            {
                for (int iCol = 1; iCol <= GetMaxColCount(); iCol++)
                {
                    ZENMETROCellBase cell = GetZENMETROCell(iRow, iCol);
                    cell.Width = cell.Width - iAmountToDecrease;
                    cell.Height = cell.Height - iAmountToDecrease;
                    SetZENMETROCell(iRow, iCol, cell);
                }
            }
        }//End of DecreaseCell

        /// <summary>
        /// Identifys border thickness
        /// </summary>
        /// <returns>Thickness</returns>
        private int GetBorderThicknessIfNeeded()
        {
            if (m_GeneralLayoutProperties.DrawCellBorder)
            {
                return m_GeneralLayoutProperties.BorderThickness;
            }

            return 0;
        }//End of GetBorderThicknessIfNeeded

        /// <summary>
        /// Identifys music file based on layout
        /// </summary>
        /// <returns>Media file path</returns>
        private string GetBackGroundMusicFileIfNeeded()
        {
            try
            {
                if (this.GeneralLayoutProperties.EnableBkgMusic == true)
                {
                    string strMediaFileWithPath = ZENMETROPath.GetBackGroundMusicFilePath(LayoutID.ToString(), this.MonitorInfo.MonitorID);
                    // A zero-size player with AutoStart plays the layout's background music
                    // without taking up screen space.
                    return string.Format("<OBJECT ID=\"Player\" width=\"0\" height=\"0\" CLASSID=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\"><PARAM name=\"URL\" value=\"{0}\"><PARAM name = \"AutoStart\" value=\"True\"></OBJECT>", strMediaFileWithPath);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw ex;
            }
        }//End of GetBackGroundMusicFileIfNeeded
    }
}
