/*
 * Holds the viewer-related settings of an XML settings section as a plain property bag for
 * XmlSerializer. Each private field is paired with one public property whose getter and setter
 * only read or store it, so values pass through unchanged in both directions. The public
 * properties carry no naming attribute except AllowedIPAddresses, so XmlSerializer names their
 * elements after the properties. With [XmlElement] on that list, each address is written as its
 * own AllowedIPAddresses element directly inside the parent, with no wrapping list element. No
 * constructor is declared, so every field starts at its type default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// Structure for automatic section of settings.xml file.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "SettingsInfo")]
    public class SettingsInfo
    {
        #region Private Fields
        /// <summary>
        /// Backs ViewerPort below; a new instance holds 0 here.
        /// </summary>
        [XmlElement("Viewer Port", ElementName = "Viewer Port", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private int m_iViewerPort;
        /// <summary>
        /// Backs StartStreamingOnStartup; the element label here reads differently from the
        /// property name, and the flag stays false until a caller or the serializer sets it.
        /// </summary>
        [XmlElement("Start Viewer On System Start Up", ElementName = "Start Viewer On System Start Up", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "bool")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool m_bStartStreamingOnStartup;
        /// <summary>
        /// Backs Viewer; it is null on a new instance, so readers must treat a missing value as
        /// unset rather than empty.
        /// </summary>
        [XmlElement("Viewer Name", ElementName = "Viewer Name", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strViewer;
        /// <summary>
        /// Backs RegistrationName; it holds whatever text is assigned and is null until then.
        /// </summary>
        [XmlElement("Registration Name", ElementName = "Registration Name", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strRegistrationName;
        /// <summary>
        /// Backs ViewerUrl, the one string field here named without the m_str prefix; it is stored
        /// as raw text and is not parsed as a Uri.
        /// </summary>
        [XmlElement("Viewer Default URL", ElementName = "Viewer Default URL", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_viewerUrl;
        /// <summary>
        /// Backs WindowsUserName; it is null until set.
        /// </summary>
        [XmlElement("Windows Uaer Name", ElementName = "Windows Uaer Name", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strWindowsUserName;
        /// <summary>
        /// Backs LastViewedMonitorID; like Destination.MonitorId it is a string, so monitor ids are
        /// stored and compared as text, not as numbers.
        /// </summary>
        [XmlElement("Last Viewed Monitor ID", ElementName = "Last Viewed Monitor ID", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strLastViewedMonitorID;
        /// <summary>
        /// Backs LastViewedLayoutID; like DefaultLayoutID at the end of the class, it holds a
        /// layout id as text.
        /// </summary>
        [XmlElement("Last Viewed Layout ID", ElementName = "Last Viewed Layout ID", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strLastViewedLayoutID;
        /// <summary>
        /// Backs ShowViewerForThisUser, a user name held as text; it is null until set.
        /// </summary>
        [XmlElement("User for whom viewer is shown", ElementName = "User for whom viewer is shown", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strShowViewerForThisUser;
        /// <summary>
        /// Backs DisableUserForViewer; it is false on a new instance, so the default state is not
        /// disabled.
        /// </summary>
        [XmlElement("Disable Viewer", ElementName = "Disable Viewer", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "bool")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool m_bDisableUserForViewer;                
        /// <summary>
        /// Backs DefaultMonitor, a monitor id held as text in the same way as LastViewedMonitorID.
        /// </summary>
        [XmlElement("Default Monitor", ElementName = "Default Monitor", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strDefaultMonitor;        
        /// <summary>
        /// Backs LayoutPath; the string is stored as given, with no check that the path exists or
        /// is well formed.
        /// </summary>
        [XmlElement("Layout Path", ElementName = "Layout Path", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strLayoutPath;
        /// <summary>
        /// Backs StartMonitoringViewer; it is false until set and is a separate flag from
        /// StartStreamingOnStartup.
        /// </summary>
        [XmlElement("Monitoring viewer on system Startup", ElementName = "Monitoring viewer on system Startup", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "bool")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool m_bStartMonitoringViewer;
        /// <summary>
        /// Backs AllowedIPAddresses. Unlike the other fields, this one is a reference to a list,
        /// and it starts null because no constructor creates it, so callers must check for null
        /// before adding or reading addresses.
        /// </summary>
        [XmlElement("Allowed IP Addresses", ElementName = "Allowed IP Addresses", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private List<string> m_strAllowedIPAddresses;
        /// <summary>
        /// Backs DefaultLayoutID; it is read and written only through the single-line property at
        /// the end of the class.
        /// </summary>
        [XmlElement("Default Layout", ElementName = "Default Layout", IsNullable = false, Form = XmlSchemaForm.Qualified, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private string m_strDefaultLayoutID;
        #endregion Private Fields

        #region Public Properties
        ///<summary>
        /// Gets/Sets the Port in which viewer communicated bye viewer.
        ///</summary>  
        public int ViewerPort
        {
            get
            {
                return m_iViewerPort;
            }
            // Any int is accepted, including 0 and negative values; deciding what counts as a
            // usable port is left to callers.
            set
            {
                m_iViewerPort = value;
            }
        }
        ///<summary>
        /// Gets/Sets to start viewer whenever user log in computer.
        ///</summary>  
        public bool StartStreamingOnStartup
        {
            get
            {
                return m_bStartStreamingOnStartup;
            }
            set
            {
                m_bStartStreamingOnStartup = value;
            }
        }
        ///<summary>
        /// Gets/Sets the viewer exe name.
        ///</summary>  
        public string Viewer
        {
            get
            {
                return m_strViewer;
            }
            set
            {
                m_strViewer = value;
            }
        }
        ///<summary>
        /// Gets/Sets the registered name for web browser in viewer application.
        ///</summary>  
        public string RegistrationName
        {
            get
            {
                return m_strRegistrationName;
            }
            set
            {
                m_strRegistrationName = value;
            }
        }
        ///<summary>
        /// Gets/Sets the Url for viewer.
        ///</summary>  
        public string ViewerUrl
        {
            get { return m_viewerUrl; }
            set { m_viewerUrl = value; }
        }
        ///<summary>
        /// Gets/Sets the Windows User Name.
        ///</summary>  
        public string WindowsUserName
        {
            get
            {
                return m_strWindowsUserName;
            }
            set
            {
                m_strWindowsUserName = value;
            }
        }
        ///<summary>
        /// Gets/Sets the last viewed Monitor ID.
        ///</summary>  
        public string LastViewedMonitorID
        {
            get
            {
                return m_strLastViewedMonitorID;
            }
            set { m_strLastViewedMonitorID = value; }
        }
        ///<summary>
        /// Gets/Sets the last viewed Layout ID.
        ///</summary>  
        public string LastViewedLayoutID
        {
            get
            {
                return m_strLastViewedLayoutID;
            }
            set
            {
                m_strLastViewedLayoutID = value;
            }
        }
        ///<summary>
        /// Gets/Sets the Monitoring viewer for the user.
        ///</summary>  
        public string ShowViewerForThisUser
        {
            get
            {
                return m_strShowViewerForThisUser;
            }
            set
            {
                m_strShowViewerForThisUser = value;
            }
        }
        ///<summary>
        /// Gets/Sets the DisableUserForViewer.
        ///</summary>  
        public bool DisableUserForViewer
        {
            get
            {
                return m_bDisableUserForViewer;
            }
            set
            {
                m_bDisableUserForViewer = value;
            }
        }
        ///<summary>
        /// Gets/Sets the default monitor.
        ///</summary>  
        public string DefaultMonitor
        {
            get
            {
                return m_strDefaultMonitor;
            }
            set
            {
                m_strDefaultMonitor = value;
            }
        }
        ///<summary>
        /// Gets/Sets the layout Path.
        ///</summary>  
        public string LayoutPath
        {
            get
            {
                return m_strLayoutPath;
            }
            set
            {
                m_strLayoutPath = value;
            }
        }
        ///<summary>
        /// Gets/Sets the start flag of the monitoring viewer.
        ///</summary>  
        public bool StartMonitoringViewer
        {
            get
            {
                return m_bStartMonitoringViewer;
            }
            set
            {
                m_bStartMonitoringViewer = value;
            }
        }
        ///<summary>
        /// Gets/Sets the Allowed IP Addresses.
        ///</summary>  
        [XmlElement]
        public List<string> AllowedIPAddresses
        {
            get
            {
                return m_strAllowedIPAddresses;
            }
            // The setter stores the caller's list reference itself rather than a copy, so later
            // changes made through that list show up here, and changes made here show up in the
            // caller's list.
            set
            {
                m_strAllowedIPAddresses = value;
            }
        }
        ///<summary>
        /// Gets/Sets the Default Layout ID.
        ///</summary>  
        public string DefaultLayoutID
        {
            get { return m_strDefaultLayoutID; }
            set { m_strDefaultLayoutID = value; }
        }
        #endregion Public Properties

    }
}
