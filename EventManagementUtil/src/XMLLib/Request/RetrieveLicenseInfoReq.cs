/*
 * Request naming the destination whose license information is wanted, serialized with
 * RetrieveLicenseInfoReq as its XML root element.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Response;
using EventManagementUtil;

namespace EventManagementUtil.XMLLib.Request
{
    [System.Serializable]
    [XmlRootAttribute("RetrieveLicenseInfoReq", IsNullable = false)]
    public class RetrieveLicenseInfoReq:EMReqBase
    {
        private DestinationInfo m_objDestinationInfo;

        public DestinationInfo DestinationInfo
        {
            get { return m_objDestinationInfo; }
            set { m_objDestinationInfo = value; }
        }

        /// <summary>
        /// The parameterless form, which XmlSerializer needs, starts with an empty DestinationInfo
        /// so the property is not null. The other form stores whatever it is given, null included.
        /// </summary>
        public RetrieveLicenseInfoReq():base()
        {
           m_objDestinationInfo=new DestinationInfo();
        }
        public RetrieveLicenseInfoReq(DestinationInfo destination)
        {
            m_objDestinationInfo = destination;
        }
    }
}
