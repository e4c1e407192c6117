/*
 * Copies one file to a destination on a background MTA thread and reports the outcome through the
 * Copy_Completed event, and separately extracts zip archives through a static method. The copy
 * routines catch every exception and turn both success and failure into an EMFileUtilityEventArgs,
 * raised on the worker thread. The paths are fixed at construction, and UnZipFiles uses only its
 * own arguments, sharing no state with the instance.
 */
using System;
using System.Threading;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace EventManagementUtil
{
    public class EMFileUtility
    {
        public delegate void delegateConvertionCompleted(object sender, EMFileUtilityEventArgs e);
        /// <summary>
        /// Each started copy raises this once, on the worker thread rather than the caller's.
        /// Attach a handler before calling StartCopy or StartCopyPPT, since the copy routines
        /// invoke it directly.
        /// </summary>
        public event delegateConvertionCompleted Copy_Completed;
        const int ERROR_CODE = 103;

        string m_strSourceFilePath = string.Empty;
        string m_strDesinationPath = string.Empty;

        public EMFileUtility(string strSourceFilePath, string strDestinationPath)
        {
            m_strSourceFilePath = strSourceFilePath;
            m_strDesinationPath = strDestinationPath;
        }

        /// <summary>
        /// Returns at once. Because the thread is a background thread, the copy can be cut off if
        /// the process exits before Copy_Completed is raised.
        /// </summary>
        public void StartCopy()
        {
            Thread thd = new Thread(this.Copy);
            thd.SetApartmentState(ApartmentState.MTA);
            thd.IsBackground = true;
            thd.Start();
        }

        public void StartCopyPPT()
        {
            Thread thd = new Thread(this.CopyPPT);
            thd.SetApartmentState(ApartmentState.MTA);
            thd.IsBackground = true;
            thd.Start();
        }

        private void Copy()
        {
            try
            {
                // Collapses doubled backslashes in the source path and compares it with the
                // destination, ignoring case. If both name the same path, the copy is skipped and
                // reported as successful, so a file is never copied onto itself. For example, a
                // source of C:\\data\\a.ppt with doubled backslashes matches a destination of
                // c:\data\A.PPT.
                if (string.Compare(m_strSourceFilePath.Replace("\\\\", "\\"), m_strDesinationPath, true) == 0)
                {
                    Copy_Completed(this, new EMFileUtilityEventArgs(true, "File copied successfully"));

                    return;
                }

                File.Copy(m_strSourceFilePath, m_strDesinationPath, true);
                Copy_Completed(this, new EMFileUtilityEventArgs(true, "File copied successfully"));

            }
            catch (Exception objException)
            {
                // The exception text is embedded in the message, so handlers get the cause only as
                // a string, not as the exception object.
                Copy_Completed(this,
                    new EMFileUtilityEventArgs(
                        false, "An error occured while copying file." +
                        "Details " + objException.Message));
            }
        }

        private void CopyPPT()
        {
            try
            {
                // Unlike Copy, this routine makes no same-path check before copying; the true
                // argument overwrites an existing file.
                File.Copy(m_strSourceFilePath, m_strDesinationPath, true);
                Copy_Completed(this, new EMFileUtilityEventArgs(true, "File copied successfully"));
            }
            catch (Exception)
            {
                // The exception is discarded and a fixed message is reported, whatever caused the
                // failure.
                Copy_Completed(this,
                    new EMFileUtilityEventArgs(
                        false, "An error occured while convertion." +
                        "Please check MS Office 2010 pakage is installed in your System"));
            }
        }

        /// <summary>
        /// Description: Unzips the entries of a zip file into the output folder,
        /// skipping .ini entries, and optionally deletes the zip file afterwards.
        /// The entries are read through a stream so that large zip files can be extracted.
        ///  </summary>
        /// <param name="zipPathAndFile"></param>
        /// <param name="outputFolder"></param>
        /// <param name="password"></param>
        /// <param name="deleteZipFile"></param>
        public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile)
        {
            // Declared outside the try so that the finally block can close the archive even when
            // reading an entry or writing a file fails.
            ZipInputStream zipStream = null;
            try
            {
                zipStream = new ZipInputStream(File.OpenRead(zipPathAndFile));

                if (password != null && password != string.Empty)
                    zipStream.Password = password;

                ZipEntry entry;
                // GetNextEntry positions the stream at the next entry's data and returns null
                // after the last entry, which ends the loop.
                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    string directoryName = outputFolder;
                    // Only the final name part is tested here, so a directory entry such as
                    // "docs/" gives an empty string and is skipped. The full entry name, including
                    // sub-folders, is what builds the output path.
                    string pathToZip = Path.GetFileName(entry.Name);

                    if (directoryName != "")
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    if (pathToZip != string.Empty)
                    {
                        // Skips any entry whose full name contains ".ini" anywhere, matched
                        // case-sensitively. For example, "cfg/setup.ini" is skipped while
                        // "SETUP.INI" is extracted.
                        if (entry.Name.IndexOf(".ini") < 0)
                        {
                            string fileNamePath = directoryName + "\\" + entry.Name;
                            // Removes a space that follows a backslash, so an entry named "
                            // notes.txt" under C:\out is written as C:\out\notes.txt.
                            fileNamePath = fileNamePath.Replace("\\ ", "\\");

                            //Only extract entries that resolve to a location inside the output folder
                            string baseFullPath = Path.GetFullPath((directoryName + "\\").Replace("\\ ", "\\"));
                            string entryFullPath = Path.GetFullPath(fileNamePath);
                            // With output folder C:\out, an entry "../x.txt" resolves to C:\x.txt,
                            // which lacks the C:\out\ prefix, so it is silently skipped. An entry
                            // "sub/a.txt" resolves to C:\out\sub\a.txt and is kept.
                            if (!entryFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            string directoryPath = Path.GetDirectoryName(fileNamePath);

                            // Creates any sub-folders the entry name implies, for example
                            // C:\out\sub for "sub/a.txt".
                            if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);

                            //Write entry contents into output file
                            FileStream streamWriter = File.Create(fileNamePath);

                            try
                            {
                                // Copies the entry in 2048-byte chunks. Read returns only the
                                // current entry's bytes and returns 0 at its end, which stops the
                                // loop before the next entry.
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = zipStream.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                //Close output stream, after a failed read too
                                streamWriter.Close();
                            }
                        }
                    }
                }

                //Close input Stream
                zipStream.Close();

                //Remove the zip file only when flag is set
                if (deleteZipFile)
                    File.Delete(zipPathAndFile);
            }
            catch (Exception ex)
            {
                // Rethrows a plain Exception with the caught message and the caught exception's
                // own inner exception, so callers get the original text but not its type or stack
                // trace.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                // A failed extraction still releases the zip file.
                if (zipStream != null)
                    zipStream.Close();
            }
        }


    }

    /// <summary>
    /// Payload of Copy_Completed. WasSuccessfull gives the outcome, and ErrorMessage carries text
    /// for both outcomes, including "File copied successfully" on success.
    /// </summary>
    public class EMFileUtilityEventArgs : System.EventArgs
    {
        private string m_strErrorMessage = null;
        private bool m_bWasSuccessfull;

        public string ErrorMessage
        {
            get
            {
                return m_strErrorMessage;
            }
            set
            {
                m_strErrorMessage = value;
            }
        }

        public bool WasSuccessfull
        {
            get
            {
                return m_bWasSuccessfull;
            }
            set
            {
                m_bWasSuccessfull = value;
            }
        }

        public EMFileUtilityEventArgs(bool bWasSuccessfull, string strErrorMessageIfAny)
        {
            m_strErrorMessage = strErrorMessageIfAny;
            m_bWasSuccessfull = bWasSuccessfull;
        }
    }
}
