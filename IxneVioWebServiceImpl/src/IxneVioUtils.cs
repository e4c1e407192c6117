/*
 * Converts objects to and from XML text with XmlSerializer. Serializing builds the serializer from
 * the object's runtime type, and reading back uses a type the caller passes in. A string from
 * GetSerilizedXml can therefore be read back by DeserializeXml only when given that same type.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace IxneVioWebServiceImpl
{
	public class IxneVioUtils : Object
	{
		public IxneVioUtils()
		{

		}
		public static string GetSerilizedXml(Object objItem)
		{
			XmlSerializer xmlSer = null;
            StringWriter strWriter = null;
			try
			{
				// A null objItem throws here, before any writer exists, so the finally block has
				// nothing to close.
				xmlSer = new XmlSerializer(objItem.GetType());
                strWriter = new StringWriter();
                xmlSer.Serialize(strWriter, objItem);
				return strWriter.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
            finally
            {
                if (strWriter != null)
                    strWriter.Close();
            }
		}

        public static Object DeserializeXml(string strXml, Type type)
        {
            XmlSerializer xmlSer = null;
            StringReader strReader = null;
            try
            {
                xmlSer = new XmlSerializer(type);
                strReader = new StringReader(strXml);
                // Returns a plain Object, so the caller must cast it to the type it passed in.
                return xmlSer.Deserialize(strReader);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (strReader != null)
                    strReader.Close();
            }
        }
	}
}
