/*
 * Holds, for one layout, an interval split into minute and second parts and an optional show time,
 * plus a list type for these entries. Both the list's string indexer and Equals key on
 * Layout.ZENMETROLayoutName, the first ignoring case and the second not. Exist and Remove
 * therefore match entries by layout name, not by instance.
 */
using System;
using System.Collections; 


namespace EventManagementUtil
{
	public class ZENMETROLayoutViewSettingsCollection	: CollectionBase
	{	
		#region Constructors
		#endregion

		#region Accessor Methods
		public ZENMETROLayoutViewSettings this[int index]
		{
			get{
				return List[index] as ZENMETROLayoutViewSettings; 
			}
			set{
				List[index] = value; 
			}
		}

		/// <summary>
		/// Returns the first entry whose layout name matches ignoring case, and throws if none
		/// does.
		/// </summary>
		public ZENMETROLayoutViewSettings this[string strLayoutName]
		{
			get{
				foreach(ZENMETROLayoutViewSettings objSettings in List)
				{
					if(string.Compare(objSettings.Layout.ZENMETROLayoutName, strLayoutName, true) == 0)
						return objSettings ;
				}
				throw(new Exception("Item doesn't exist"));
			}
		}
		#endregion

		#region Methods 
		public void Add(ZENMETROLayoutViewSettings layoutViewSettings)
		{
			this.List.Add(layoutViewSettings);
		}
		
		public void Remove(ZENMETROLayoutViewSettings layoutViewSettings)
		{
			this.List.Remove(layoutViewSettings);
		}
		
		public bool Exist(ZENMETROLayoutViewSettings layoutViewSettings)
		{
			return this.List.Contains(layoutViewSettings);
		}

		/// <summary>
		/// Inserting at 0 puts the entry first; an index greater than Count throws.
		/// </summary>
		public void Insert(int iIndex, ZENMETROLayoutViewSettings layoutViewSettings)
		{
			this.List.Insert(iIndex, layoutViewSettings);
		}

		#endregion
	}

	public class ZENMETROLayoutViewSettings
	{
		#region Private Members
		private int m_iIntervalMinutePart;
		private int m_iIntervalSecondsPart; 
		private ZENMETROMultipleLayoutShowTime m_ShowTime;
		private ZENMETROLayoutSettings m_Layout;
		#endregion

		#region Constructors
		/// <summary>
		/// Only Layout is created here; ShowTime stays null until set and IntervalSecondsPart
		/// starts at 0.
		/// </summary>
		public ZENMETROLayoutViewSettings()
		{
			m_iIntervalMinutePart = 0;		
			m_Layout = new ZENMETROLayoutSettings();
		}
		#endregion

		#region Accessor 
		/// <summary>
		/// No range check on either part, and both are written as attributes: minutes 1 and seconds
		/// 30 give IntervalMinutePart="1" IntervalSecondsPart="30".
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("IntervalMinutePart")]		
		public int IntervalMinutePart
		{
			get { return m_iIntervalMinutePart; }
			set { m_iIntervalMinutePart = value ; }
				
		}

		[System.Xml.Serialization.XmlAttribute("IntervalSecondsPart")]
		public int IntervalSecondsPart
		{
			get { return m_iIntervalSecondsPart; }
			set { m_iIntervalSecondsPart = value;  }
				
		}
		
		[System.Xml.Serialization.XmlElement("ShowTime")]
		public ZENMETROMultipleLayoutShowTime ShowTime
		{
			get { return m_ShowTime; }
			set { m_ShowTime = value; }				
		}

		public ZENMETROLayoutSettings Layout
		{
			get { return m_Layout; }
			set { m_Layout = value; }
				
		}
		#endregion

		#region methods 
		public override bool Equals(object obj)
		{
			ZENMETROLayoutViewSettings objItemToCompare = obj as ZENMETROLayoutViewSettings;
			if(objItemToCompare == null)
				return false;
			return (string.Compare(this.Layout.ZENMETROLayoutName, objItemToCompare.Layout.ZENMETROLayoutName)== 0 ? true : false);
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		
		public override string ToString()
		{
			return this.Layout.ZENMETROLayoutName;
		}
		#endregion
	}	
}
