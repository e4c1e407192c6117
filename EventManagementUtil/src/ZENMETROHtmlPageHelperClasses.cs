/*
 * Plain settings objects for a layout. They cover grid and screen dimensions, colours, background
 * music and scrolling text for the whole layout, text for a given row, the list of row settings,
 * and a cell font. Each one is a serializable property bag that implements IDNBLayoutInterface.
 * The general layout class can also hold a music file as base64 text. ToBase64String fills that
 * text from disk and ToMusicFile writes it back out, so both calls must go to the same instance,
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EventManagementUtil
{
    [Serializable]
    public class ZENMETROGeneralLayoutProperties : IDNBLayoutInterface
    {
        /// <summary>
        /// A new layout starts with no rows or columns, a pixel grid scale, a 1024 by 768 screen,
        /// and no border, music or scrolling text.
        /// </summary>
        private int m_NoOfRows = 0;
        public int NoOfRows
        {
            get { return m_NoOfRows; }
            set { m_NoOfRows = value; }
        }

        private int m_NoOfColumns = 0;
        public int NoOfColumns
        {
            get { return m_NoOfColumns; }
            set { m_NoOfColumns = value; }
        }

        private bool m_GridCellScaleInPixels = true;
        public bool GridCellScaleInPixels
        {
            get { return m_GridCellScaleInPixels; }
            set { m_GridCellScaleInPixels = value; }
        }

        private int m_ZENMETROScreenWidth = 1024;
        public int ZENMETROScreenWidth
        {
            get { return m_ZENMETROScreenWidth; }
            set { m_ZENMETROScreenWidth = value; }
        }

        private int m_ZENMETROScreenHeight = 768;
        public int ZENMETROScreenHeight
        {
            get { return m_ZENMETROScreenHeight; }
            set { m_ZENMETROScreenHeight = value; }
        }

        private int m_BkgColor = 0;
        public int BkgColor
        {
            get { return m_BkgColor; }
            set { m_BkgColor = value; }
        }

        /// <summary>
        /// EnableBkgMusic and BkgMusicFilePath are kept separately from the base64 music copy
        /// below, and nothing in this class links them.
        /// </summary>
        private bool m_EnableBkgMusic = false;
        public bool EnableBkgMusic
        {
            get { return m_EnableBkgMusic; }
            set { m_EnableBkgMusic = value; }
        }

        private string m_BkgMusicFilePath = "";
        public string BkgMusicFilePath
        {
            get { return m_BkgMusicFilePath; }
            set { m_BkgMusicFilePath = value; }
        }

        private bool m_DrawCellBorder = false;
        public bool DrawCellBorder
        {
            get { return m_DrawCellBorder; }
            set { m_DrawCellBorder = value; }
        }

        private int m_BorderThickness = 0;
        public int BorderThickness
        {
            get { return m_BorderThickness; }
            set { m_BorderThickness = value; }
        }

        private bool m_EnableScrollingText = false;
        public bool EnableScrollingText
        {
            get { return m_EnableScrollingText; }
            set { m_EnableScrollingText = value; }
        }

        private string m_ScrollingText = "";
        public string ScrollingText
        {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }

        private int m_ScrollingTextPossition = 2;
        public int ScrollingTextPossition
        {
            get { return m_ScrollingTextPossition; }
            set { m_ScrollingTextPossition = value; }
        }

        /// <summary>
        /// Base64 copy of the music file, filled by ToBase64String. It has no public property, so
        /// XmlSerializer does not write it.
        /// </summary>
        private string m_strBase64MusicFile;
        public string GenerateHTMLContent()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// A layout size kept apart from the screen size above. Both values start at 0.
        /// </summary>
        int m_iLayoutWidth;
        public int LayoutWidth
        {
            get { return m_iLayoutWidth; }
            set { m_iLayoutWidth = value; }
        }

        int m_iLayoutHeight;
        public int LayoutHeight
        {
            get { return m_iLayoutHeight; }
            set { m_iLayoutHeight = value; }
        }


        /// <summary>
        /// Reads the whole file into memory and keeps it as base64. Any failure, such as a missing
        /// file, is rethrown wrapped with the original as the inner exception, and the previous
        /// value stays because the field is assigned only after the conversion succeeds.
        /// </summary>
        public void ToBase64String(string strMusicFilePath)
        {
            try
            {
                m_strBase64MusicFile = Convert.ToBase64String(System.IO.File.ReadAllBytes(strMusicFilePath));
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while music file to base64 string", e);
            }
        }

        /// <summary>
        /// Restores the music captured by ToBase64String to strUrlPath, replacing any existing file.
        /// If nothing was loaded, FromBase64String receives null and the error is rethrown
        /// wrapped, before the existing file is touched.
        /// </summary>
        public void ToMusicFile(string strUrlPath)
        {
            try
            {
                byte[] musicBytes = Convert.FromBase64String(m_strBase64MusicFile);
                if (System.IO.File.Exists(strUrlPath))
                {
                    System.IO.File.Delete(strUrlPath);
                }

                // WriteAllBytes creates the file but not its folder, so the target folder must
                // already exist. ZENMETROPath.GetBackGroundMusicFilePath creates one such folder.
                System.IO.File.WriteAllBytes(strUrlPath, musicBytes);
            }
            catch (Exception e)
            {
                throw new Exception("An error occured while saving  base64 music string to file", e);
            }
        }
    }




    /// <summary>
    /// Text for one grid row, identified by RowNo, together with that row's own column count.
    /// </summary>
    [Serializable]
    public class ZENMETROSpecificRowProperties : IDNBLayoutInterface
    {
        private string m_SpecificRowText;
        public string SpecificRowText
        {
            get { return m_SpecificRowText; }
            set { m_SpecificRowText = value; }
        }

        private int m_RowNo;
        public int RowNo
        {
            get { return m_RowNo; }
            set { m_RowNo = value; }
        }

        private int m_NoOfColumns;
        public int NoOfColumns
        {
            get { return m_NoOfColumns; }
            set { m_NoOfColumns = value; }
        }

        public string GenerateHTMLContent()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }




    [Serializable]
    public class ZENMETROSpecificLayoutProperties : IDNBLayoutInterface
    {
        /// <summary>
        /// The list starts empty rather than null, so callers can add rows straight away. The
        /// setter can still replace it with null.
        /// </summary>
        private List<ZENMETROSpecificRowProperties> m_SpecificRowPropertiesArray = new List<ZENMETROSpecificRowProperties>();
        public List<ZENMETROSpecificRowProperties> SpecificRowPropertyArray
        {
            get { return m_SpecificRowPropertiesArray; }
            set { m_SpecificRowPropertiesArray = value; }
        }


        public string GenerateHTMLContent()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }




    /// <summary>
    /// Font settings for a cell: name, size (12 by default) and colour as an int for
    /// ZENMETROColor.ToHtmlColor.
    /// </summary>
    [Serializable]
    public class ZENMETROFontInfo : IDNBLayoutInterface
    {
        /// <summary>
        /// Arial is the default name. The base cell's HTML takes its family and size from the
        /// FontInfo string instead and uses only FontColor from this class.
        /// </summary>
        private string m_FontName = "Arial";
        public string FontName
        {
            get { return m_FontName; }
            set { m_FontName = value; }
        }

        private int m_FontSize = 12;
        public int FontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        private int m_FontProperty = 0;
        public int FontProperty
        {
            get { return m_FontProperty; }
            set { m_FontProperty = value; }
        }

        private int m_FontColor = 0;
        public int FontColor
        {
            get { return m_FontColor; }
            set { m_FontColor = value; }
        }

        public string GenerateHTMLContent()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
