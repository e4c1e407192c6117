/*
 * Holds data types used when a cell item's file is sent in blocks. These are viewer URL settings
 * stored as XML attributes, a per-block record that pairs a cell item with one byte buffer and its
 * block numbering and end flag, and a typed list of those records. GetZENMETROItemStream turns the
 * cell item's stored path into an actual file path through ZENMETROPath.GetActualPath and opens
 * that file as a stream. The block fields are plain settable values that nothing here fills or
 * checks.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;

namespace EventManagementUtil.XMLLib.Objects
{
    #region Classes to handle ViewerUrlDetails
    /// <summary>
    /// Every property maps to an XML attribute, so a serialized instance is one element with no
    /// child content.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "EMViewerUrlSettings")]
    public class EMViewerUrlSettings
    {
        private int m_iDestinationId;
        private string m_strDisplayName;
        private string m_strIpAddress;
        private int m_iPort;
        private string m_strMonitorId;
        private string m_strViewerUrl;

        [XmlAttribute("DestinationId")]
        public int DestinationId
        {
            get { return m_iDestinationId; }
            set { m_iDestinationId = value; }
        }

        [XmlAttribute("DisplayName")]
        public string DisplayName
        {
            get { return m_strDisplayName; }
            set
            { m_strDisplayName = value; }
        }

        [XmlAttribute("IpAddress")]
        public string IpAddress
        {
            get { return m_strIpAddress; }
            set { m_strIpAddress = value; }
        }

        [XmlAttribute("Port")]
        public int Port
        {
            get { return m_iPort; }
            set { m_iPort = value; }
        }

        [XmlAttribute("MonitorId")]
        public string MonitorId
        {
            get { return m_strMonitorId; }
            set { m_strMonitorId = value; }
        }

        [XmlAttribute("ViewerUrl")]
        public string ViewerUrl
        {
            get { return m_strViewerUrl; }
            set { m_strViewerUrl = value; }
        }

    }
    #endregion

    #region ZENMETROCell Item Block Data to send block via IB
    [Serializable]
    [XmlType(TypeName = "ZENMETROCellItemBlockData")]
    public class ZENMETROCellItemBlockData
    {
        /// <summary>
        /// Both constructors start the total at zero. The block number, HasBlocks, the end flag and
        /// the buffer keep their defaults (0, false, false, null) until a caller sets them.
        /// </summary>
        private int m_iTotalNumberOfBlocks;
        private bool m_bHasBlocks;
        private int m_iFileBlockNo;
        private bool m_bEndOfData;
        private byte[] m_ItemFileBuff;
        private ZENMETROCellBase m_CellItem;

        /// <summary>
        /// Creates an empty cell base so that CellItemInfo is not null after default construction.
        /// </summary>
        public ZENMETROCellItemBlockData()
        {
            m_CellItem = new ZENMETROCellBase();
            m_iTotalNumberOfBlocks = 0;
        }

        public ZENMETROCellItemBlockData(ZENMETROCellBase cellItem)
        {
            // Unlike the default constructor, this stores whatever is passed, including null,
            // which makes GetZENMETROItemStream throw.
            m_CellItem = cellItem;
            m_iTotalNumberOfBlocks = 0;
        }

        public int TotalNumberOfBlocks
        {
            get { return m_iTotalNumberOfBlocks; }
            set { m_iTotalNumberOfBlocks = value; }
        }

        public int FileBlockNo
        {
            get { return m_iFileBlockNo; }
            set { m_iFileBlockNo = value; }
        }

        public bool EndOfData
        {
            get { return m_bEndOfData; }
            set { m_bEndOfData = value; }
        }

        public byte[] ItemFileBuff
        {
            get { return m_ItemFileBuff; }
            set { m_ItemFileBuff = value; }
        }

        public bool HasBlocks
        {
            get { return m_bHasBlocks; }
            set { m_bHasBlocks = value; }
        }

        public ZENMETROCellBase CellItemInfo
        {
            get { return m_CellItem; }
            set { m_CellItem = value; }
        }

        /// <summary>
        /// Opens the item's file. The caller owns the returned stream and must close it. Each
        /// failure surfaces as a plain Exception with its own message, and a failure to open keeps
        /// the underlying error as InnerException.
        /// </summary>
        public Stream GetZENMETROItemStream()
        {
            if (m_CellItem == null)
            {
                throw new Exception("An error occured while generatiing stream from ZENMETROCell ceellItem is null");
            }

            string strFilePath = ZENMETROPath.GetActualPath(m_CellItem.ItemPathOrURL);

            // The existence check comes first so that a missing file gets a distinct message. The
            // file can still disappear before the open, and the catch below handles that case.
            if (!File.Exists(strFilePath))
            {
                throw new Exception("Cannot find the file " + strFilePath);
            }

            try
            {
                return new FileStream(strFilePath, FileMode.Open);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to create stream for the file " + strFilePath + " Details " + ex.Message, ex);
            }
        }
    }
    #endregion

    #region Item Block Data cellection to send block via IB
    /// <summary>
    /// The indexer's cast assumes that every entry came in through Add, which accepts only
    /// ZENMETROCellItemBlockData. An object of another type added through the non-generic IList
    /// interface would make that cast throw.
    /// </summary>
    public class ZENMETROItemBlockDataCollection : CollectionBase
    {
        public ZENMETROCellItemBlockData this[int iIndex]
        {
            get { return (ZENMETROCellItemBlockData)List[iIndex]; }
        }

        public void Add(ZENMETROCellItemBlockData Item)
        {
            List.Add(Item);
        }

    }
    #endregion
}
