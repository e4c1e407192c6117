namespace EventManagementUtil
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using EventManagementUtil.EMXMLSerializer;

    /// <summary>
    /// Serialised as an ASX media playlist. The element names come from the XmlElement attributes
    /// below, so renaming a property does not change the file format.
    /// </summary>
    [XmlRoot("ASX")]
    public class ZENMETROPlayList
    {
        private string m_strTitle;
        private string m_strAuthor;
        private ZENMETROPlayListItems m_PlayListItems;

        /// <summary>
        /// Represents a title
        /// </summary>
        [XmlElement("title")]
        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; }
        }

        /// <summary>
        /// Represents a author
        /// </summary>
        [XmlElement("author")]
        public string Author
        {
            get { return m_strAuthor; }
            set { m_strAuthor = value; }
        }

        /// <summary>
        /// Represents a playlist entry items
        /// </summary>
        [XmlElement("entry")]
        public ZENMETROPlayListItems PlayListItems
        {
            get { return m_PlayListItems; }
            set { m_PlayListItems = value; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ZENMETROPlayList()
        {
            // Defaults keep the title and author elements non-null, so the serialiser always
            // writes them.
            m_strTitle = "title";
            m_strAuthor = "author";
            m_PlayListItems = new ZENMETROPlayListItems();
        }

        /// <summary>
        /// To create playlist file from this playlist
        /// </summary>
        /// <param name="strPlaylistFileName">Playlist file name</param>
        public void CreatePlaylistFile(string strPlaylistFileName)
        {
            try
            {
                EventManagementXMLSerializer objManipulator = new EventManagementXMLSerializer(); 
                string strPlayListdata = objManipulator.SerializeEMXMLObject(this);

                // Replaces the serialiser's declaration and namespace header with a bare ASX
                // version tag. This works only if the serialised text starts with exactly this
                // string, including the utf-8 encoding, the attribute order and having no
                // whitespace between the parts; otherwise the header is left unchanged.
                strPlayListdata = strPlayListdata.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?><ASX xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<ASX Version=\"3.0\">");

                // Overwrites any existing file at this path.
                System.IO.File.WriteAllText(strPlaylistFileName, strPlayListdata);
            }
            catch(Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }
        }

        //To deserialize the playlist from the input xml string.
        public static ZENMETROPlayList FromString(string strXmlString)
        {
            try
            {

                EventManagementXMLSerializer objManipulator = new EventManagementXMLSerializer(); 
                return (ZENMETROPlayList)objManipulator.DeSerializeEMXMLString(strXmlString,typeof(ZENMETROPlayList));
            }
            catch(Exception e)
            {
                throw e;
            }
        }
    }

    /// <summary>
    /// Each item is serialised as a repeated entry element.
    /// </summary>
    public class ZENMETROPlayListItems : System.Collections.CollectionBase
    {
        /// <summary>
        /// To retrieve the item values based on the index given
        /// </summary>
        /// <param name="iIndex">Index of the item</param>
        public ZENMETROPlayListItem this[int iIndex]
        {
            get { return (ZENMETROPlayListItem)this.List[iIndex]; }
        }

        /// <summary>
        /// To add playlist items to the collection
        /// </summary>
        /// <param name="Item">playlist item to be added to the collection</param>
        public void Add(ZENMETROPlayListItem Item)
        {
            this.List.Add(Item);
        }
    }

    /// <summary>
    /// To represent playlist items to be written into playlist file
    /// </summary>
    public class ZENMETROPlayListItem
    {
        private string m_strTitle;
        private string m_strAuthor;
        private ZENMETRORef m_RefPath; 

        /// <summary>
        /// To get and set the title element value
        /// </summary>
        [XmlElement("title")]
        public string Title
        { get { return m_strTitle; } set { m_strTitle = value; } }

        /// <summary>
        /// To get and set the author element value
        /// </summary>
        [XmlElement("author")]
        public string Author
        { get { return m_strAuthor; } set { m_strAuthor = value; } }

        /// <summary>
        /// To get and set the Ref element value
        /// </summary>
        [XmlElement("Ref")]
        public ZENMETRORef RefPath
        { get { return m_RefPath; } set { m_RefPath = value; } }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ZENMETROPlayListItem()
        {
            m_strTitle = "title";
            m_strAuthor = "author";
            m_RefPath = new ZENMETRORef();
        }

        /// <summary>
        /// Overridden constructor
        /// </summary>
        /// <param name="strTitle">title to be added in the file</param>
        /// <param name="strPath">file location to be added in the href attribute</param>

        public ZENMETROPlayListItem(string strTitle,string strPath)
        {
            // A null or empty title falls back to "title". The path is stored as given, even when
            // it is null.
            m_strTitle = string.IsNullOrEmpty(strTitle) ? "title" : strTitle;
            m_strAuthor = "author";
            m_RefPath = new ZENMETRORef(strPath);
        }
    }

    /// <summary>
    /// To represent Ref element in playlist entry node
    /// </summary>
    public class ZENMETRORef
    {
        private string m_strHref;

        /// <summary>
        /// To get and set HREF value
        /// </summary>
        [XmlAttribute("href")]
        public string Title
        {
            // The property is named Title but holds the href attribute value.
            get { return m_strHref; }
            set { m_strHref = value; }
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public ZENMETRORef()
        {
            m_strHref = string.Empty; 
        }
        /// <summary>
        /// Overridden constructor
        /// </summary>
        /// <param name="strHref">href value to be assigned</param>
        public ZENMETRORef(string strHref)
        {
            m_strHref = strHref; 
        }
    }
}
