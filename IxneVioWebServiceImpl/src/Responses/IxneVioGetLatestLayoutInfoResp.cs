using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Responses
{
    /// <summary>
    /// This response class is used to retrieve the latest version of 'layout
    /// information' through webservice on Server.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "IxneVioGetLatestLayoutInfoResp")]
    public class IxneVioGetLatestLayoutInfoResp : IxneVioRespBase
    {
        #region Property.
        /// <summary>
        /// A reply with no layouts still has a list instance, because the constructor always
        /// creates one.
        /// </summary>
        private List<IxneVioLayoutData> m_IxneVioLayoutData;

        /// <summary>
        /// List containing the information  of the 'layout content' uploaded.
        /// </summary>
        public List<IxneVioLayoutData> IxneVioLayoutData
        {
            get { return m_IxneVioLayoutData; }
            set { m_IxneVioLayoutData = value; }
        }
        #endregion
        
        /// <summary>
        /// Creating the list here means callers can add items without a null check after a plain
        /// construction.
        /// </summary>
        public IxneVioGetLatestLayoutInfoResp()
        {
            m_IxneVioLayoutData = new List<IxneVioLayoutData>();
        }
    }
}
