/*
 * Request carrying a whole EventManagementSettings object as a Settings element, under the XML
 * type name AddEventReq.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;


namespace EventManagementUtil.XMLLib.Request
{
	[Serializable()]
	[XmlType(TypeName="AddEventReq")]	
	public class AddEventReq : EMReqBase
	{		
		#region Private Members 
		/// <summary>
		/// Null until set; no Settings element is written then.
		/// </summary>
		private EventManagementSettings m_objSettings; 
		#endregion
		
		
		#region Accessor Methods
		[XmlElement("Settings")] 
		public EventManagementSettings Settings
		{
			get{ return m_objSettings; }
			set{ m_objSettings = value; }
		}				
		#endregion

		public AddEventReq()
		{
		}
	}	
}
