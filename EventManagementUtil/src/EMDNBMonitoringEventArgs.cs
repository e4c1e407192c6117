/*
 * Holds the outcome of one desktop image request for one destination: either a captured bitmap or
 * a failure reason. The image constructor sets IsCapturedSuccessfully to true and leaves
 * FAILURE_REASON at the enum's default value. The failure constructor sets the flag to false and
 * the image to null. Readers should check IsCapturedSuccessfully before using DeskTopImage or
 * FAILURE_REASON, since the unused one carries no meaning.
 */
using System.Drawing;
using System.Windows.Forms;
using EventManagementUtil.XMLLib.Response;

namespace EventManagementUtil
{
    public class EMDNBMonitoringEventArgs
    {
        DestinationInfo m_destination;
        /// <summary>
        /// Stores the caller's reference, so every subscriber to one raise sees the same Bitmap
        /// object.
        /// </summary>
        Bitmap m_deskTopImage;
        bool m_bIsCapturedSuccessfully;
        EM_FAILURE_REASON m_FAILURE_REASON;        

        public bool IsCapturedSuccessfully
        {
            get
            {
                return m_bIsCapturedSuccessfully;
            }
            set
            {
                m_bIsCapturedSuccessfully = value;
            }
        }

        public DestinationInfo Destination
        {
            get
            {
                return m_destination;
            }
            set
            {
                m_destination = value;
            }
        }

        public Bitmap DeskTopImage
        {
            get
            {
                return m_deskTopImage;
            }
            set
            {
                m_deskTopImage = value;
            }
        }

        public EM_FAILURE_REASON FAILURE_REASON
        {
            get
            {
                return m_FAILURE_REASON;
            }
            set
            {
                m_FAILURE_REASON = value;
            }
        }

        public EMDNBMonitoringEventArgs(DestinationInfo destination, Bitmap desktopImage)
        {
            m_destination = destination;
            m_deskTopImage = desktopImage;
            m_bIsCapturedSuccessfully = true;            
        }

        public EMDNBMonitoringEventArgs(DestinationInfo destination, EM_FAILURE_REASON FAILURE_REASON)
        {
            m_destination = destination;
            m_deskTopImage = null;
            m_bIsCapturedSuccessfully = false;
            m_FAILURE_REASON = FAILURE_REASON;            
        }
        
    }
}
