using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace EventManagementUtil.XMLLib.Objects
{  
    /// <summary>
    /// Layout show log, stored as XML in a file in the working directory; every load and save
    /// failure is swallowed.
    /// </summary>
    public class ZENMETROLayoutShowStatsInfoCollection : CollectionBase
    {
        private int m_iMaxLogFileSizeInMB;

        #region Public Methods
        public ZENMETROLayoutShowStatsInfoCollection()
        {
            // We need default value when the log file doesnot exist
            m_iMaxLogFileSizeInMB = 2;//2MB
        }

        public ZENMETROLayoutShowStatsInfo this[int iIndex]
        {
            get{return List[iIndex] as ZENMETROLayoutShowStatsInfo;}
        }

        [XmlAttribute("MaxLogFileSize")]
        public int MaxLogFileSizeInMB
        {
            get { return m_iMaxLogFileSizeInMB; }
            set { m_iMaxLogFileSizeInMB = value; }
        }

        [XmlIgnoreAttribute]
        public int LogFileSizeNow
        {
            get
            {
                try
                {
                    // Always use this from file system
                    FileInfo infoLogFile = new FileInfo(LOG_FILE_NAME);
                    // Whole megabytes, rounded down: a 1.9 MB file reports 1, and anything under 1
                    // MB reports 0.
                    return Convert.ToInt32(infoLogFile.Length / (1024 * 1024));
                }
                catch (Exception)
                { }
                // -1 means the size could not be read, for example because the file does not
                // exist.
                return -1;
            }
        }

        /// <summary>
        /// Never returns null in practice: a missing or unreadable file yields an empty collection
        /// with the 2 MB default.
        /// </summary>
        public static ZENMETROLayoutShowStatsInfoCollection Load()
        {
            FileStream fs1 = null;
            try
            {
                fs1 = new FileStream(LOG_FILE_NAME, FileMode.Open);
                return ReadCollection(fs1);
            }
            catch (Exception)
            { }
            finally
            {
                if (fs1 != null)
                {
                    fs1.Close();
                    fs1.Dispose();
                }
            }

            return new ZENMETROLayoutShowStatsInfoCollection();
        }

        /// <summary>
        /// Reads from a copy so the live log file is not held open during analysis; the copy is
        /// overwritten on each call.
        /// </summary>
        public static ZENMETROLayoutShowStatsInfoCollection LoadFromCopy()
        {
            FileStream fs1 = null;
            try
            {
                // Create a copy first and use that to do any kind of analysis
                string fileCopy = string.Format("{0}_Copy", LOG_FILE_NAME);
                FileInfo fi = new FileInfo(LOG_FILE_NAME);
                // If the log file is missing this throws and the method falls back to an empty
                // collection.
                fi.CopyTo(fileCopy, true);

                fs1 = new FileStream(fileCopy, FileMode.Open);
                return ReadCollection(fs1);
            }
            catch (Exception)
            { }
            finally
            {
                if (fs1 != null)
                {
                    fs1.Close();
                }
            }

            return new ZENMETROLayoutShowStatsInfoCollection();
        }

        /// <summary>
        /// Reads the items, then the size setting that Save adds to the root; a log without it
        /// keeps the 2 MB default.
        /// </summary>
        private static ZENMETROLayoutShowStatsInfoCollection ReadCollection(Stream stream)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(stream);
            XmlSerializer ser = new XmlSerializer(typeof(ZENMETROLayoutShowStatsInfoCollection));
            ZENMETROLayoutShowStatsInfoCollection collection = ser.Deserialize(new System.Xml.XmlNodeReader(doc)) as ZENMETROLayoutShowStatsInfoCollection;
            if (doc.DocumentElement.HasAttribute("MaxLogFileSize"))
            {
                collection.MaxLogFileSizeInMB = Convert.ToInt32(doc.DocumentElement.GetAttribute("MaxLogFileSize"));
            }
            return collection;
        }

        public void Add(ZENMETROLayoutShowStatsInfo item)
        {
            this.List.Add(item);
        }

        /// <summary>
        /// FileMode.Create truncates the file first, so a failed serialize can leave the log empty
        /// or partial, and no error is reported to the caller.
        /// </summary>
        public void Save()
        {
            FileStream fs1 = null;
            try
            {
                fs1 = new FileStream(LOG_FILE_NAME, FileMode.Create);
                XmlSerializer ser = new XmlSerializer(typeof(ZENMETROLayoutShowStatsInfoCollection));
                // The serializer writes only a collection's items, so the size setting is added
                // to the root by hand.
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                using (System.Xml.XmlWriter writer = doc.CreateNavigator().AppendChild())
                {
                    ser.Serialize(writer, this);
                }
                doc.DocumentElement.SetAttribute("MaxLogFileSize", m_iMaxLogFileSizeInMB.ToString());
                doc.Save(fs1);
            }
            catch (Exception)
            { }
            finally
            {
                if (fs1 != null)
                {
                    fs1.Close();
                    fs1.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the data in an XML string format
        /// </summary>
        /// <returns>XML string</returns>
        public string ToXmlString()
        {
            StringWriter stringWriter = null;
            try
            {
                stringWriter = new StringWriter();
                XmlSerializer ser = new XmlSerializer(typeof(ZENMETROLayoutShowStatsInfoCollection));
                ser.Serialize(stringWriter, this);
                return stringWriter.ToString();
            }
            catch (Exception)
            { }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                    stringWriter.Dispose();
                }
            }
            // An empty string means serialization failed.
            return string.Empty;
        }

        /// <summary>
        /// Gets you a collection of layouts which are shown between the given dates
        /// </summary>
        /// <param name="from">Start Date</param>
        /// <param name="to">End Date</param>
        /// <returns></returns>
        public ZENMETROLayoutShowStatsInfoCollection GetLayoutShowStats(DateTime from, DateTime to)
        {
            ZENMETROLayoutShowStatsInfoCollection relevantCollection = new ZENMETROLayoutShowStatsInfoCollection();
            // Let us first filter only the Layouts which are shown between the given dates.
            foreach (ZENMETROLayoutShowStatsInfo obj in this.List)
            {
                if ((obj.Time >= from) && (obj.Time <= to))
                {
                    relevantCollection.Add(obj);
                }
            }
            return relevantCollection;
        }

        /// <summary>
        /// Gets you a collection of layouts which are shown between the given dates which also matches the LayoutID
        /// </summary>
        /// <param name="from">Start Date</param>
        /// <param name="to">End Date</param>
        /// <returns></returns>
        public ZENMETROLayoutShowStatsInfoCollection GetLayoutShowStats(DateTime from, DateTime to, int iLayoutID)
        {
            ZENMETROLayoutShowStatsInfoCollection relevantCollection = new ZENMETROLayoutShowStatsInfoCollection();
            // Let us first filter only the Layouts which are shown between the given dates.
            foreach (ZENMETROLayoutShowStatsInfo obj in this.List)
            {
                // Unlike the other range filters, this one compares calendar dates only, so every
                // entry on the "to" day is included whatever its time.
                if (((obj.Time.Date >= from.Date) && (obj.Time.Date <= to.Date)) && (obj.LayoutID == iLayoutID))
                {
                    relevantCollection.Add(obj);
                }
            }
            return relevantCollection;
        }

        /// <summary>
        /// Gets you a collection of layouts which are shown between the given dates which also matches the Layout Name
        /// </summary>
        /// <param name="from">Start Date</param>
        /// <param name="to">End Date</param>
        /// <returns></returns>
        public ZENMETROLayoutShowStatsInfoCollection GetLayoutShowStats(DateTime from, DateTime to, string strLayoutName)
        {
            ZENMETROLayoutShowStatsInfoCollection relevantCollection = new ZENMETROLayoutShowStatsInfoCollection();
            // Let us first filter only the Layouts which are shown between the given dates.
            foreach(ZENMETROLayoutShowStatsInfo obj in this.List)
            {
                if ((obj.Time >= from) && 
                    (obj.Time <= to) && 
                    (obj.LayoutName == strLayoutName))
                {
                    relevantCollection.Add(obj);
                }
            }
            return relevantCollection;
        }

        /// <summary>
        /// Gets you a collection of layouts which match the Layout Name
        /// </summary>
        /// <param name="strLayoutName">Layout Name</param>
        /// <returns></returns>
        public ZENMETROLayoutShowStatsInfoCollection GetLayoutShowStats(string strLayoutName)
        {
            ZENMETROLayoutShowStatsInfoCollection relevantCollection = new ZENMETROLayoutShowStatsInfoCollection();
            foreach (ZENMETROLayoutShowStatsInfo obj in this.List)
            {
                if (obj.LayoutName == strLayoutName)
                {
                    relevantCollection.Add(obj);
                }
            }
            return relevantCollection;
        }

        /// <summary>
        /// Gets you a collection of layouts which match the Layout ID
        /// </summary>
        /// <param name="iLayoutID">Layout ID</param>
        /// <returns></returns>
        public ZENMETROLayoutShowStatsInfoCollection GetLayoutShowStats(int iLayoutID)
        {
            ZENMETROLayoutShowStatsInfoCollection relevantCollection = new ZENMETROLayoutShowStatsInfoCollection();
            foreach (ZENMETROLayoutShowStatsInfo obj in this.List)
            {
                if (obj.LayoutID == iLayoutID)
                {
                    relevantCollection.Add(obj);
                }
            }
            return relevantCollection;
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Relative path, so it resolves against the current working directory.
        /// </summary>
        private static string LOG_FILE_NAME = "LayoutShowLog.config";
        #endregion
    }
}
