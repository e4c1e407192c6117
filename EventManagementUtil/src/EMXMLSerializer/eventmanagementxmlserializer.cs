/*
 * Converts objects to XML text and back with XmlSerializer, and writes settings XML to
 * EventManagementSettings.xml, resolved against the working directory. Both conversion methods
 * catch every exception and return an empty string or null instead, so callers must check for
 * those. CreateSettingsFile either overwrites the file or splices new settings into the existing
 * one.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;


namespace EventManagementUtil.EMXMLSerializer
{
	public class EventManagementXMLSerializer
	{
		#region Private Members
		private const string SETTINGS_FILENAME = "EventManagementSettings.xml";
		private EventManagementSettings m_objEventManagementSettings = new EventManagementSettings();
		#endregion

		#region Accessor Methods
		public EventManagementSettings EventManagementSettings
		{
			get{ return m_objEventManagementSettings; }
			set{ m_objEventManagementSettings = value; }
		}
		#endregion

		#region Constructors
		public EventManagementXMLSerializer()
		{
		}

		public EventManagementXMLSerializer(EventManagementSettings objEventManagementSettings)
		{
			this.m_objEventManagementSettings = objEventManagementSettings;
		}
		#endregion

		#region Methods
		public virtual string SerializeEMXMLObject(object EMTransType)
		{
			try
			{
				string strXml;
				MemoryStream memStream = new MemoryStream();
				XmlSerializer xs = new XmlSerializer(EMTransType.GetType());
				XmlTextWriter xmlWriter = new XmlTextWriter(memStream, Encoding.UTF8);
				xs.Serialize(xmlWriter, EMTransType);
				memStream = (MemoryStream)xmlWriter.BaseStream;
				strXml = UTF8ByteArrayToString(memStream.ToArray());
				// Encoding.UTF8 makes the writer emit a byte order mark, which decodes to one
				// character before the '<'. In that case iStart is 1 and Substring(1) drops the
				// mark. When no '<' is found, iStart is -1 and the text is returned as is.
				int iStart = strXml.IndexOf('<');
				if(iStart > 0)
					strXml = strXml.Substring(iStart);
				return strXml;
			}
			catch(Exception)
			{
				// Any failure, including a null argument, ends here as an empty string.
				return string.Empty;
			}
		}

		private string UTF8ByteArrayToString(byte[] characters)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			return encoding.GetString(characters);
		}

		public virtual object DeSerializeEMXMLString(string strXML, Type ObjType)
		{
			try
			{
				XmlSerializer xs = new XmlSerializer(ObjType);
				StringReader strReader = new StringReader(strXML);
				XmlTextReader xmlReader = new XmlTextReader(strReader);
				// A DOCTYPE in the input makes the reader throw, which the catch turns into null,
				// and no external entities are resolved.
				xmlReader.DtdProcessing = DtdProcessing.Prohibit;
				xmlReader.XmlResolver = null;
				object objResult = xs.Deserialize(xmlReader);
				xmlReader.Close();
				strReader.Close();
				return objResult;
			}
			catch(Exception)
			{
				return null;
			}
		}

		public bool CreateSettingsFile(string strXml, bool bCreate)
		{
			try
			{
				if(bCreate)
				{
					StreamWriter writer = new StreamWriter(SETTINGS_FILENAME);
					writer.Write(strXml);
					writer.Close();
				}
				else
				{
					// The file's first EventManagementSettings element is replaced by a deep copy
					// of the first one in strXml, and the rest of the file is kept. A missing
					// file, or a missing element on either side, throws and the method returns
					// false.
					XmlDocument fileDoc = new XmlDocument();
					fileDoc.XmlResolver = null;
					XmlDocument newDoc = new XmlDocument();
					newDoc.XmlResolver = null;
					newDoc.LoadXml(strXml);
					fileDoc.Load(SETTINGS_FILENAME);
					XmlNodeList fileNodes = fileDoc.GetElementsByTagName("EventManagementSettings");
					XmlNodeList newNodes = newDoc.GetElementsByTagName("EventManagementSettings");
					XmlNode fileNode = fileNodes.Item(0);
					XmlNode newNode = newNodes.Item(0);
					fileNode.RemoveAll();
					XmlNode importedNode = fileDoc.ImportNode(newNode, true);
					fileNode.ParentNode.ReplaceChild(importedNode, fileNode);
					fileDoc.Save(SETTINGS_FILENAME);
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		#endregion
	}
}
