/*
 * Appends error entries to ErrorLog.txt in the executable's folder, each with a timestamp, an
 * error code and a description, plus the exception text and stack trace for the overloads that
 * take an Exception. All members are static, and each writing overload opens, appends to and
 * closes the file on its own, so no state is shared between calls. Only LOG_TYPE.ERROR produces
 * output. The writing overloads catch any failure while building or writing an entry and drop it,
 * so logging never throws to the caller.
 */
namespace EventManagementUtil
{
    using System;
    using System.Collections.Generic;
    using System.IO; 

    public class ErrorManager
    {
        public static void Log(LOG_TYPE LogType, Exception Ex)
        {
            if (LogType == LOG_TYPE.ERROR )
            {
            }
            if(LogType == LOG_TYPE.STATUS_LOG)
            {
            }
        }

        //method to log an error description with its error code into the error log
        public static void Log(LOG_TYPE LogType, string strErrorDescription, int iErrorCode)
        {
            try
            {
                // The path is built from the executable's location, so the log lands next to the
                // program whatever the current working directory is.
                string strLogFilePath = Path.Combine(System.IO.Path.GetDirectoryName(
                    System.Windows.Forms.Application.ExecutablePath), @"ErrorLog.txt");

                //form the log message
                string strLogMessage = string.Empty;

                if (LogType == LOG_TYPE.ERROR)
                {
                    // {3} is the newline and is reused to end the header, the message line and a
                    // blank separator. For example, code 7 gives "Error Code :7 <date> <time>", a
                    // newline, " Error : <description>", then two newlines. Date and time use the
                    // current culture's short formats.
                    strLogMessage = string.Format("Error Code :{0} {1} {2}{3} Error : {4}{3}{3}",
                        iErrorCode, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(),
                       Environment.NewLine, strErrorDescription);

                    // AppendAllText creates the file if it is absent, so the first entry needs no
                    // setup.
                    File.AppendAllText(strLogFilePath, strLogMessage);
                }

                if (LogType == LOG_TYPE.STATUS_LOG)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        #region "Class Implementation"
        /// <summary>
        /// This is a overloaded method 
        /// </summary>
        /// <param name="LogType"></param>
        /// <param name="strErrorDescription"></param>
        /// <param name="Ex"></param>
        /// <param name="iErrorCode"></param>
        public static void Log(LOG_TYPE LogType, string strErrorDescription, Exception Ex, int iErrorCode)
        {
            try
            {
                string strLogFilePath = Path.Combine(System.IO.Path.GetDirectoryName(
                    System.Windows.Forms.Application.ExecutablePath), @"ErrorLog.txt");

                //form the log message
                string strLogMessage = string.Empty;

                if (LogType == LOG_TYPE.ERROR)
                {
                    // This is the same layout as the overload without an exception, plus Details
                    // (Ex.ToString(): the type, message and inner exceptions) and a Stack Trace
                    // line. Ex.StackTrace is read before formatting, so a null Ex throws here and
                    // the catch leaves the entry unwritten.
                    strLogMessage = string.Format("Error Code :{0} {1} {2}{3} Error : {4}{3}Details : {5}{3} Stack Trace : {6}{3}{3}",
                        iErrorCode, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(),
                        Environment.NewLine, strErrorDescription, Ex, Ex.StackTrace);

                    File.AppendAllText(strLogFilePath, strLogMessage);
                }

                if (LogType == LOG_TYPE.STATUS_LOG)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is a overloaded method
        /// </summary>
        /// <param name="LogType"></param>
        /// <param name="strErrorDescription"></param>
        /// <param name="Ex"></param>
        public static void Log(LOG_TYPE LogType, string strErrorDescription, Exception Ex)
        {
            // No code is supplied to this overload, so its entries always show error code 0.
            int iErrorCode = 0;

            try
            {
                string strLogFilePath = Path.Combine(System.IO.Path.GetDirectoryName(
                    System.Windows.Forms.Application.ExecutablePath), @"ErrorLog.txt");

                //form the log message
                string strLogMessage = string.Empty;

                if (LogType == LOG_TYPE.ERROR)
                {
                    strLogMessage = string.Format("Error Code :{0} {1} {2}{3} Error : {4}{3}Details : {5}{3} Stack Trace : {6}{3}{3}",
                        iErrorCode, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(),
                        Environment.NewLine, strErrorDescription, Ex, Ex.StackTrace);

                    File.AppendAllText(strLogFilePath, strLogMessage);
                }

                if (LogType == LOG_TYPE.STATUS_LOG)
                {
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
