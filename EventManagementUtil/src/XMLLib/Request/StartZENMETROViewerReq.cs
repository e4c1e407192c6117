/*
 * Request with no members of its own, serialized under the XML type name StartZENMETROViewerReq.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
	[Serializable()]
	[XmlType(TypeName="StartZENMETROViewerReq")]		
	public class StartZENMETROViewerReq : EMReqBase
	{
		public StartZENMETROViewerReq() 
		{			
		}
	}
}
