/*
 * Request to start a viewer. It carries monitor, layout and server settings, a restart flag and a
 * mode string, serialized under the XML type name StartViewerReq.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;


namespace EventManagementUtil.XMLLib.Request
{
	[Serializable()]
	[XmlType(TypeName="StartViewerReq")]	
	public class StartViewerReq : EMReqBase
	{		
		#region Private Members 
		private EMMonitorInfo m_MonitorInfo;		
		
		private ZENMETROLayoutSettings m_ZENMETROLayout;
		private EMServerSettings m_Settings;
		private bool m_bRestartViewer;
		private string m_strMode;
		
		#endregion			
		
		/// <summary>
		/// Each member gets a non-null default, so a request serialized right after construction
		/// still writes every element. For example, MonitorInfo has name "Default" and ID "0", and
		/// Mode is an empty element.
		/// </summary>
		public StartViewerReq()
		{
			this.m_MonitorInfo = new EMMonitorInfo();			
			this.m_ZENMETROLayout = new ZENMETROLayoutSettings(); 
			this.m_bRestartViewer = false; 
			this.m_strMode = string.Empty; 
			this.m_Settings = new EMServerSettings(); 
		}
		
		#region Accessor Methods
		
		public EMMonitorInfo MonitorInfo
		{
			get{ return m_MonitorInfo; }
			set{ m_MonitorInfo = value; }
		}				
		
		public ZENMETROLayoutSettings Layout
		{
			get{ return m_ZENMETROLayout; }
			set{ m_ZENMETROLayout = value; }
		}				
		
		public bool RestartViewer
		{
			get{ return m_bRestartViewer; }
			set{ m_bRestartViewer = value; }
		}				
		
		public string Mode
		{
			get{ return m_strMode; }
			set{ m_strMode = value; }
		}				
		
		public EMServerSettings Settings
		{
			get{ return m_Settings; }
			set{ m_Settings = value; }
		}				
		#endregion
	}
}
