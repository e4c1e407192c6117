/*
 * Carries license and layout settings returned for a license request, serialized under the XML
 * type name RetrieveLicenseInfoResp, with RespData inherited from EMRespBase. The parameterless
 * constructor, which XmlSerializer needs, fills DestinationInfo and RequestDetails with new
 * objects. The constructor that takes a destination stores that reference and leaves
 * RequestDetails null. Other values keep their .NET defaults until set: null strings, false and
 * zero.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace EventManagementUtil.XMLLib.Response {

    [Serializable]
    [XmlType("RetrieveLicenseInfoResp")]
    public class RetrieveLicenseInfoResp : EMRespBase {
        private string m_strRegistrationKey;
        private bool m_bHasLicense;
        private string m_strRegistrationName;
        private DestinationInfo m_objDestinationInfo;

        /// <summary>
        /// Deserialization runs this constructor first, so DestinationInfo and RequestDetails are
        /// non-null unless the XML or a caller replaces them.
        /// </summary>
        public RetrieveLicenseInfoResp() {
            m_objDestinationInfo = new DestinationInfo();
            m_RequestDetails = new RetrieveLicenseInfoReq();
        }

        /// <summary>
        /// Stores the caller's object itself rather than a copy, so later changes to that object
        /// show through DestinationInfo; RequestDetails stays null on this path.
        /// </summary>
        public RetrieveLicenseInfoResp(DestinationInfo destination) {
            m_objDestinationInfo = destination;
        }

        public string RegistrationKey {
            get {
                return m_strRegistrationKey;
            }
            set {
                m_strRegistrationKey = value;
            }
        }
        public string RegistrationName {
            get {
                return m_strRegistrationName;
            }
            set {
                m_strRegistrationName = value;
            }
        }
        /// <summary>
        /// False by default, so a response whose XML leaves out this element reads as having no
        /// license.
        /// </summary>
        public bool HasLicense {
            get {
                return m_bHasLicense;
            }
            set {
                m_bHasLicense = value;
            }
        }
        public DestinationInfo DestinationInfo {
            get {
                return m_objDestinationInfo;
            }
            set {
                m_objDestinationInfo = value;
            }
        }

        #region To store layout fields

        /// <summary>
        /// Build and the integer settings below are 0 until assigned, so a zero in a deserialized
        /// response may mean the element was absent.
        /// </summary>
        private int m_iBuild;

        public int Build
        {
            get
            {
                return m_iBuild;
            }
            set
            {
                m_iBuild = value;
            }
        }
        private string m_strVersion;

        public string Version
        {
            get
            {
                return m_strVersion;
            }
            set
            {
                m_strVersion = value;
            }
        }
        private int m_iViewerSize;

        public int ViewerSize
        {
            get
            {
                return m_iViewerSize;
            }
            set
            {
                m_iViewerSize = value;
            }
        }
        private int m_iCommandPort;

        public int CommandPort
        {
            get
            {
                return m_iCommandPort;
            }
            set
            {
                m_iCommandPort = value;
            }
        }
        private int m_iEventPort;

        public int EventPort
        {
            get
            {
                return m_iEventPort;
            }
            set
            {
                m_iEventPort = value;
            }
        }
        private int m_iPowerPointPort;

        public int PowerPointPort
        {
            get
            {
                return m_iPowerPointPort;
            }
            set
            {
                m_iPowerPointPort = value;
            }
        }
        private int m_iRefreshRatio;

        public int RefreshRatio
        {
            get
            {
                return m_iRefreshRatio;
            }
            set
            {
                m_iRefreshRatio = value;
            }
        }
        private int m_iNumberLayouts;

        public int NumberLayouts
        {
            get
            {
                return m_iNumberLayouts;
            }
            set
            {
                m_iNumberLayouts = value;
            }
        }

        /// <summary>
        /// Kept as plain text; nothing in this class checks its format, and it stays null until
        /// set.
        /// </summary>
        private string m_strServerIP;

        public string ServerIP
        {
            get
            {
                return m_strServerIP;
            }
            set
            {
                m_strServerIP = value;
            }
        }

        private int m_iStreamingPort;

        public int StreamingPort
        {
            get
            {
                return m_iStreamingPort;
            }
            set
            {
                m_iStreamingPort = value;
            }
        }

        #endregion

        /// <summary>
        /// This private field is exposed by the public read/write RequestDetails property, which
        /// XmlSerializer includes, so the request object is written out with the response.
        /// </summary>
        RetrieveLicenseInfoReq m_RequestDetails;

        public RetrieveLicenseInfoReq RequestDetails
        {
            get
            {
                return m_RequestDetails;
            }
            set
            {
                m_RequestDetails = value;
            }
        }
    }
}
