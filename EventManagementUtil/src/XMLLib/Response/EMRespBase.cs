/*
 * Base for the response classes, giving each one a single RespData object that stays null until a
 * caller or deserializer assigns it.
 */
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Response {
    public class EMRespBase {

        #region Instance Variables

        private EventManagementRespData m_objRespData;

        #endregion

        #region Properties

        public EventManagementRespData RespData {
            get { return m_objRespData; }
            set { m_objRespData = value; }
        }

        #endregion
    }
}
