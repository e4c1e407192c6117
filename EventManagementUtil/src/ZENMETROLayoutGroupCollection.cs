/*
 * Ordered list of layout groups that saves itself to LayoutGroupSetting.config in the working
 * directory and loads from that file or from an XML string. Lookup rules differ: the string
 * indexer matches names ignoring case, while IndexOf, Exist and Remove go through the group's
 * case-sensitive Equals. Selection is a flag on each group; ClearSelection resets every flag and
 * GetSelectedLayoutGroup returns the first one still set.
 */
using System;
using System.Xml.Serialization; 
using System.Collections; 

namespace EventManagementUtil
{
	[XmlRoot("LayoutGroupCollection")]	
	public class ZENMETROLayoutGroupCollection : CollectionBase
	{
		public ZENMETROLayoutGroup this[int iIndex]
		{
			get{ return this.List[iIndex] as ZENMETROLayoutGroup; }
			set{ this.List[iIndex] = value; }
		}

		/// <summary>
		/// Returns the first group matching ignoring case, so "day" finds "DAY", and throws when
		/// none matches.
		/// </summary>
		public ZENMETROLayoutGroup this[string strGroupName]
		{
			get{
				foreach(ZENMETROLayoutGroup objLayoutGroup in List)
				{
					if(string.Compare(objLayoutGroup.Name, strGroupName, true) == 0)
						return objLayoutGroup;
				}
				throw(new Exception("Item doesn't exist"));
			}
		}

		public virtual void Add(ZENMETROLayoutGroup layoutGroup)
		{
			this.List.Add(layoutGroup);
		}

		/// <summary>
		/// Removes the first item whose Name equals this group's Name, not only this instance, and
		/// does nothing when none matches.
		/// </summary>
		public virtual void Remove(ZENMETROLayoutGroup layoutGroup)
		{
			this.List.Remove(layoutGroup);
		}

		public virtual void Save()
		{
			System.IO.FileStream fs = null;
			try 
			{
				// FileMode.Create overwrites an existing file or creates a new one.
				fs = new System.IO.FileStream(FILE_PATH, System.IO.FileMode.Create);
				XmlSerializer xs = new XmlSerializer(this.GetType());
				xs.Serialize(fs, this);
			} 
			catch (Exception e) 
			{
				throw(e);
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
		}

		public virtual bool Exist(ZENMETROLayoutGroup layoutGroup)
		{
			return this.List.Contains(layoutGroup);
		}

		public virtual void ClearSelection()
		{
			foreach(ZENMETROLayoutGroup objItem in this.List)
			{
				objItem.Selected = false;
			}
		}


		public virtual int IndexOf(ZENMETROLayoutGroup layoutGroup)
		{
			for(int i=0; i < this.List.Count; i++)
			{
				ZENMETROLayoutGroup tempLayoutGroup = this.List[i] as ZENMETROLayoutGroup;
				if(tempLayoutGroup.Equals(layoutGroup))
					return i;
			}
			return -1;
		}

		public virtual ZENMETROLayoutGroup[] ToArray()
		{
			// An empty collection yields null, not an empty array.
			if(this.List.Count == 0)
				return null;
			ZENMETROLayoutGroup[] layoutGroupArray = new ZENMETROLayoutGroup[this.List.Count];
			for(int i=0; i<layoutGroupArray.Length; i++)
				layoutGroupArray[i] = this.List[i] as ZENMETROLayoutGroup;
			return layoutGroupArray;
		}

		public ZENMETROLayoutGroup GetSelectedLayoutGroup()
		{
			foreach(ZENMETROLayoutGroup objLayoutGroup in List)
			{
				if(objLayoutGroup.Selected)
					return objLayoutGroup;
			}
			return null;
		}
		
		#region Static Methods 
		public static ZENMETROLayoutGroupCollection Load()
		{
			System.IO.FileStream fs = null;
			try 
			{
				// FileMode.Open throws when the file is missing, and unlike Load(string) this
				// overload passes the failure on to the caller.
				fs = new System.IO.FileStream(FILE_PATH, System.IO.FileMode.Open);
				XmlSerializer xs = new XmlSerializer(typeof(ZENMETROLayoutGroupCollection));
				return xs.Deserialize(fs) as ZENMETROLayoutGroupCollection;
			} 
			catch (Exception e) 
			{
				throw(e);
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
		}

		/// <summary>
		/// Produces the same XML that Save writes, which Load(string) reads back; a StringWriter
		/// declares the encoding as utf-16.
		/// </summary>
		public string GetXmlString()
		{
			System.IO.StringWriter strWriter = null;
			try
			{
				strWriter = new System.IO.StringWriter();
				XmlSerializer xs = new XmlSerializer(this.GetType());
				xs.Serialize(strWriter, this);
				return strWriter.ToString();
			}
			catch(Exception exc)
			{
				throw(exc);
			}
			finally
			{
				if(strWriter != null)
				{
					strWriter.Close();
					strWriter.Dispose();
					strWriter = null;
				}
			}
		}

		/// <summary>
		/// Any unreadable or null input yields an empty collection rather than an exception.
		/// </summary>
		public static ZENMETROLayoutGroupCollection Load(string strXmlString)
		{
			System.IO.StringReader fs = null;
			try 
			{
				fs = new System.IO.StringReader(strXmlString);
				XmlSerializer xs = new XmlSerializer(typeof(ZENMETROLayoutGroupCollection));
				return xs.Deserialize(fs) as ZENMETROLayoutGroupCollection;
			} 
			catch (Exception) 
			{
				return new ZENMETROLayoutGroupCollection();//ExceptionScenario is when there is no file Saved
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
		}
		#endregion

		
		private static string FILE_PATH = @"LayoutGroupSetting.config";
	}
}
