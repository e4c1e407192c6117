using System;
using System.Xml.Serialization;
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
        /// The parameterless constructor gives DestinationInfo a fresh instance, so a freshly built
        /// response never holds a null destination.
        /// </summary>
        public RetrieveLicenseInfoResp() {
            m_objDestinationInfo = new DestinationInfo();
        }

        /// <summary>
        /// Stores the given instance as is, so a null argument leaves DestinationInfo null and
        /// changes to the caller's object show up here.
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
    }
}
