/*
 * Named group of layout view settings, written as a LayoutGroup element with Name, LoopItems,
 * IsSend and Selected as attributes. Identity is the Name alone: Equals compares it
 * case-sensitively and GetHashCode hashes it. Two groups with the same name therefore count as one
 * in the collection's IndexOf, Exist and Remove.
 */
using System.Xml;
using System.Xml.Serialization;


namespace EventManagementUtil
{
	[XmlRoot("LayoutGroup")]	
	public class ZENMETROLayoutGroup
	{		
		#region Private Members
		private bool m_bIsSend;
		private string m_strName;
		private bool m_bLoopItems;

		/// <summary>
		/// The constructor leaves this unset, so it starts false; the group collection reads and
		/// clears it to track the selected group.
		/// </summary>
		private bool m_bSelected;

		private ZENMETROLayoutViewSettingsCollection m_LayoutViewSettingsCollection;
		#endregion

		#region Constructors
		public ZENMETROLayoutGroup()
		{
			this.m_bIsSend = false;
			this.m_bLoopItems = false;
			this.m_strName = string.Empty;
			this.m_LayoutViewSettingsCollection	= new ZENMETROLayoutViewSettingsCollection();
		}
		#endregion		

		#region Accessor Methods
		[XmlAttribute("Name")]
		public string Name
		{
			get{ return m_strName; }
			set{ m_strName = value; }
		}

		[XmlAttribute("LoopItems")]
		public bool LoopItems
		{
			get{ return m_bLoopItems; }
			set{ m_bLoopItems = value; }
		}

		/// <summary>
		/// XmlElement on a collection writes its items as repeated LayoutViewSettings elements
		/// directly inside LayoutGroup, with no wrapper element.
		/// </summary>
		[XmlElement("LayoutViewSettings")]
		public ZENMETROLayoutViewSettingsCollection LayoutViewSettingsCollection
		{
			get{ return m_LayoutViewSettingsCollection; }
			set{ m_LayoutViewSettingsCollection = value; }
		}

		[XmlAttribute("IsSend")]
		public bool IsSend
		{
			get{ return m_bIsSend; }
			set{ m_bIsSend = value; }
		}
 
		[XmlAttribute("Selected")]
		public bool Selected
		{
			get{ return m_bSelected; }
			set{ m_bSelected = value; }
		}

		#endregion	 

		
		#region Methods 
		public override bool Equals(object obj)
		{
			ZENMETROLayoutGroup layoutGroupToBeCompared = obj as ZENMETROLayoutGroup;
			if(layoutGroupToBeCompared == null)
				return false;
			return (string.Compare(this.Name, layoutGroupToBeCompared.Name)== 0 ? true : false);
		}
		
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Hashes the Name, as Equals compares it, so hashed containers find groups by name.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Name == null ? 0 : this.Name.GetHashCode();
		}
		#endregion
	}
}
