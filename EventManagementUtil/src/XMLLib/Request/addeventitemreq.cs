/*
 * Request carrying one EventItemData plus a segmented flag and a segment number, serialized under
 * the XML type name AddEventItemReq.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;


namespace EventManagementUtil.XMLLib.Request
{
	[Serializable()]
	[XmlType(TypeName="AddEventItemReq")]	
	public class AddEventItemReq : EMReqBase
	{		
		#region Private Members
		private bool m_bSegmented = false;
		private int m_iSegmentNo = 0;
		/// <summary>
		/// Null until assigned, and XmlSerializer then omits the element.
		/// </summary>
		private EventItemData m_objEventItem;
		#endregion
		
		
		#region Accessor Methods

		public bool Segmented
		{
			get{ return m_bSegmented; }
			set{ m_bSegmented = value; }
		}				

		public int SegmentNo
		{
			get{ return m_iSegmentNo; }
			set{ m_iSegmentNo = value; }
		}				
		
		public EventItemData EventItem
		{
			get{ return m_objEventItem; }
			set{ m_objEventItem = value; }
		}				
		#endregion
	}	
}
