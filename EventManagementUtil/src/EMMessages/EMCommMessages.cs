/*
 * Maps integer communication error codes to fixed message texts for client-side and server-side
 * failures, all held in one static dictionary shared by every caller. GetMessage is the entry
 * point: it takes a lock on the dictionary and checks the static flag. If the flag is unset, it
 * runs InitializeMessages, which calls AddMessage once per code and sets the flag last. The lookup
 * then runs outside the lock. Errors are not passed to callers: AddMessage discards them, and
 * GetMessage returns them as an ordinary string instead of a catalogue text.
 */
namespace EventManagementUtil.EMMessages
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Catalogue of communication error codes and their texts. Codes from 1300 up cover the client
    /// side and codes from 1400 up cover the server side; each code is paired with one text in
    /// InitializeMessages.
    /// </summary>
    public class EMCommMessages
    {
        /// <summary>
        /// Set only at the end of InitializeMessages, so GetMessage fills the dictionary lazily on
        /// its first call. Nothing guards this flag against two threads starting the fill at once.
        /// </summary>
        private static bool m_bInitialised = false;

        #region Error Codes
        /// <summary>
        /// Each block groups one operation, with one code per exception type it can catch. The
        /// plain "EXCEPTION" code in each block is the catch-all for that operation.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_GENERIC_ERROR = 1300;
        /// <summary>
        /// These are const fields, so their values are copied into any code compiled against them.
        /// Changing a number here takes effect elsewhere only after the callers are rebuilt. This
        /// block runs 1301 to 1306.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_PROTOCOL_VIOLATION = 1301;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_WEB_EXCEPTION = 1302;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_OBJECT_DISPOSED = 1303;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_INVALID_OPERATION = 1304;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_NOT_SUPPORTED = 1305;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_EXCEPTION = 1306;

        /// <summary>
        /// This block runs 1307 to 1313. The exception types come in a different order from the
        /// block above: WebException is first here, while ProtocolViolationException is first
        /// above. A code's position within its block therefore does not identify an exception type.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_WEB_EXCEPTION = 1307;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_PROTOCOL_VIOLATION = 1308;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_IO_EXCEPTION = 1309;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_ARGUMENT_NULL = 1310;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_INVALID_OPERATION = 1311;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_NOT_SUPPORTED = 1312;
        public const int ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_EXCEPTION = 1313;

        /// <summary>
        /// The connect block runs 1314 to 1317. Its catch-all is named
        /// ID_FRAMEWORK_COMM_CLIENT_CONNECT_EXCEPTION, without the FAILED part used in the other
        /// catch-all names.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_CLIENT_CONNECT_FAILED_ARG_NULL = 1314;
        public const int ID_FRAMEWORK_COMM_CLIENT_CONNECT_FAILED_SECURITY_EXCEPTION = 1315;
        public const int ID_FRAMEWORK_COMM_CLIENT_CONNECT_FAILED_NOT_SUPPORTED = 1316;
        public const int ID_FRAMEWORK_COMM_CLIENT_CONNECT_EXCEPTION = 1317;

        /// <summary>
        /// With ten codes, 1318 to 1327, this is the largest client block. It is also the only
        /// client block with separate ArgumentOutOfRange, ArgumentNull and plain Argument codes.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_ARG_OUT_OF_RANGE = 1318;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_ARG_NULL_EXCEPTION = 1319;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_ARG_EXCEPTION = 1320;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_OBJECT_DISPOSED = 1321;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_WEB_EXCEPTION = 1322;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_PROTOCOL_VIOLATION = 1323;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_INVALID_OPERATION = 1324;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_NOT_SUPPORTED = 1325;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_IO_EXCEPTION = 1326;
        public const int ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_EXCEPTION = 1327;

        /// <summary>
        /// 1333 is the highest client code, so 1334 to 1399 are the numbers still free for new
        /// client codes.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_NOT_SUPPORTED = 1328;
        public const int ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_WEB_EXCEPTION = 1329;
        public const int ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_INVALID_OPERATION = 1330;
        public const int ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_IO_EXCEPTION = 1331;
        public const int ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_OUT_OF_MEMORY = 1332;
        public const int ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_EXCEPTION = 1333;

        /// <summary>
        /// The server codes restart at 1400 and do not continue the client numbering. A new client
        /// code must stay below 1400 so it does not collide with these.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_HTTP_LISTENER = 1400;
        /// <summary>
        /// The listener start block runs 1400 to 1403. Its texts say "start listener", which sets
        /// them apart from the 1411 block, whose texts say "start listening".
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_OBJECT_DISPOSED = 1401;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_INVALID_OPERATION = 1402;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_EXCEPTION = 1403;

        /// <summary>
        /// The stop block has only two codes, 1404 and 1405, one for ObjectDisposedException and
        /// one catch-all.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_STOP_LISTENING_OBJECT_DISPOSED = 1404;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_STOP_LISTENING_EXCEPTION = 1405;

        /// <summary>
        /// 1406 is the only code here not tied to an exception type. It stands for a missing port
        /// setting, not a caught exception.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_PORT_NOT_MENTIONED = 1406;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_HTTP_LISTENER = 1407;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_OBJECT_DISPOSED = 1408;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_ARG_NULL = 1409;
        public const int ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_EXCEPTION = 1410;

        /// <summary>
        /// This block, 1411 to 1415, is separate from 1400 to 1403 and adds an
        /// AbandonedMutexException code. Its constant name is spelled ABANDOMNED, while its text
        /// spells the exception type in full.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_HTTP_LISTENER = 1411;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_OBJECT_DISPOSED = 1412;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_INVALID_OPERATION = 1413;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_ABANDOMNED_MUTEX = 1414;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_EXCEPTION = 1415;

        /// <summary>
        /// The listener callback block runs 1416 to 1420, ending with its catch-all.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_ARG_NULL = 1416;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_OBJECT_DISPOSED = 1417;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_INVALID_OPERATION = 1418;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_ARG_EXCEPTION = 1419;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_EXCEPTION = 1420;

        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_ARG_OUT_OF_RANGE = 1421;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_ARG_NULL = 1422;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_ARG_EXCEPTION = 1423;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_OBJECT_DISPOSED = 1424;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_IO_EXCEPTION = 1425;
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_NOT_SUPPORTED = 1426;
        /// <summary>
        /// 1427 is the highest code in the catalogue, so a new server code would start at 1428.
        /// </summary>
        public const int ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_EXCEPTION = 1427;
        #endregion
        #region Messages
        /// <summary>
        /// Keyed by error code. A second Add with the same key is swallowed by AddMessage, so the
        /// first text registered for a code is the one kept.
        /// </summary>
        private static Dictionary<int, string> m_CommMessages = new Dictionary<int, string>();

        /// <summary>
        /// Registers every code with its text. Calling this again after the first time adds
        /// nothing, because every key already exists and AddMessage discards the duplicate-key
        /// exceptions.
        /// </summary>
        public static void InitializeMessages()
        {
            // Every text ends with a period and a space, so anything a caller appends after the
            // returned text begins as a separate sentence.
            AddMessage(ID_FRAMEWORK_COMM_GENERIC_ERROR, "Communication Generic Error. ");

            // The client EX send texts name the SendData method, while the plain send texts from
            // 1318 do not. For example, 1302 and 1322 both report a WebException and differ only
            // in that wording.
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_PROTOCOL_VIOLATION, "Failed to Send the request. ProtocolViolationException in SendData. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_WEB_EXCEPTION, "Failed to Send the request. WebException in SendData. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_OBJECT_DISPOSED, "Failed to Send the request. ObjectDisposedException in SendData. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_INVALID_OPERATION, "Failed to Send the request. InvalidOperationException in SendData. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_NOT_SUPPORTED, "Failed to Send the request. NotSupportedException in SendData. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_FAILED_EXCEPTION, "Failed to Send the request. Exception in SendData. ");

            // These texts name SendCallback instead of SendData, which tells them apart from 1301
            // to 1306 even though they start with the same words.
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_WEB_EXCEPTION, "Failed to Send the request. WebException in SendCallback. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_PROTOCOL_VIOLATION, "Failed to Send the request. ProtocolViolationException in SendCallback. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_IO_EXCEPTION, "Failed to Send the request. IOException in SendCallback. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_ARGUMENT_NULL, "Failed to Send the request. ArgumentNullException in SendCallback. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_INVALID_OPERATION, "Failed to Send the request. InvalidOperationException in SendCallback. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_NOT_SUPPORTED, "Failed to Send the request. NotSupportedException in SendCallback. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_EX_SEND_CALL_BACK_FAILED_EXCEPTION, "Failed to Send the request. Exception in SendCallback. ");

            // Each AddMessage call pairs a constant with its text explicitly, so the call order
            // does not matter for lookup. A constant left out of this method has no entry, and
            // looking it up goes down the error path in GetMessage.
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_CONNECT_FAILED_ARG_NULL, "Failed to Connect to server. ArgumentNullException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_CONNECT_FAILED_SECURITY_EXCEPTION, "Failed to Connect to server. SecurityException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_CONNECT_FAILED_NOT_SUPPORTED, "Failed to Connect to server. NotSupportedException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_CONNECT_EXCEPTION, "Failed to Connect to server. Exception. ");

            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_ARG_OUT_OF_RANGE, "Failed to send data. ArgumentOutOfRangeException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_ARG_NULL_EXCEPTION, "Failed to send data. ArgumentNullException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_ARG_EXCEPTION, "Failed to send data. ArgumentException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_OBJECT_DISPOSED, "Failed to send data. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_WEB_EXCEPTION, "Failed to send data. WebException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_PROTOCOL_VIOLATION, "Failed to send data. ProtocolViolationException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_INVALID_OPERATION, "Failed to send data. InvalidOperationException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_NOT_SUPPORTED, "Failed to send data. NotSupportedException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_IO_EXCEPTION, "Failed to send data. IOException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_SEND_FAILED_EXCEPTION, "Failed to send data. Exception. ");

            AddMessage(ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_NOT_SUPPORTED, "Failed to receive data. NotSupportedException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_WEB_EXCEPTION, "Failed to receive data. WebException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_INVALID_OPERATION, "Failed to receive data. InvalidOperationException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_IO_EXCEPTION, "Failed to receive data. IOException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_OUT_OF_MEMORY, "Failed to receive data. OutOfMemoryException. ");
            AddMessage(ID_FRAMEWORK_COMM_CLIENT_RECEIVE_FAILED_EXCEPTION, "Failed to receive data. Exception. ");

            // The wording "start listener" here, and "start listening" from 1411 on, is the only
            // difference in text between these two server blocks.
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_HTTP_LISTENER, "Failed to start listener. HttpListenerException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_OBJECT_DISPOSED, "Failed to start listener. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_INVALID_OPERATION, "Failed to start listener. InvalidOperationException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_LISTENING_EXCEPTION, "Failed to start listener. Exception. ");

            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_STOP_LISTENING_OBJECT_DISPOSED, "Failed to stop listener properly. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_STOP_LISTENING_EXCEPTION, "Failed to stop listener properly. Exception. ");

            // This call registers the one text that does not name an exception type, matching code
            // 1406.
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_PORT_NOT_MENTIONED, "Failed to start EM Server. Port is not mentioned. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_HTTP_LISTENER, "Failed to start EM Server. HttpListenerException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_OBJECT_DISPOSED, "Failed to start EM Server. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_ARG_NULL, "Failed to start EM Server. ArgumentNullException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_FAILED_START_EM_SERVER_EXCEPTION, "Failed to start EM Server. Exception. ");

            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_HTTP_LISTENER, "Failed to start listening. HttpListenerException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_OBJECT_DISPOSED, "Failed to start listening. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_INVALID_OPERATION, "Failed to start listening. InvalidOperationException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_ABANDOMNED_MUTEX, "Failed to start listening. AbandonedMutexException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_START_LISTENING_EXCEPTION, "Failed to start listening. Exception. ");

            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_ARG_NULL, "Listener call back failed. ArgumentNullException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_OBJECT_DISPOSED, "Listener call back failed. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_INVALID_OPERATION, "Listener call back failed. InvalidOperationException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_ARG_EXCEPTION, "Listener call back failed. ArgumentException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_LISTENER_CALL_BACK_EXCEPTION, "Listener call back failed. Exception. ");

            // Each text here covers two actions, adding the response queue or sending a response,
            // so the text alone does not say which of the two failed.
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_ARG_OUT_OF_RANGE, "Failed to add response que or send response. ArgumentOutOfRangeException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_ARG_NULL, "Failed to add response que or send response. ArgumentNullException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_ARG_EXCEPTION, "Failed to add response que or send response. ArgumentException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_OBJECT_DISPOSED, "Failed to add response que or send response. ObjectDisposedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_IO_EXCEPTION, "Failed to add response que or send response. IOException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_NOT_SUPPORTED, "Failed to add response que or send response. NotSupportedException. ");
            AddMessage(ID_FRAMEWORK_COMM_SERVER_EX_FAILED_ADD_RESP_QUEUE_EXCEPTION, "Failed to add response que or send response. Exception. ");

            // AddMessage catches every exception from Add, so this line is reached even when some
            // entries were not added. After this, GetMessage never refills the dictionary.
            m_bInitialised = true;
        }

        /// <summary>
        /// Returns the text for a code and initialises the catalogue on first use. It never throws.
        /// An unknown code, for example 9999, makes the indexer throw KeyNotFoundException, and the
        /// caller gets "Failed to initialize messages" followed directly by the exception message,
        /// with no separator between them.
        /// </summary>
        public static string GetMessage(int iKey)
        {
            // One try block covers both the fill and the lookup, so a failure in either step
            // produces the same kind of returned string.
            try
            {
                // One thread fills the dictionary; the others wait for it, then only read.
                lock (m_CommMessages)
                {
                    // The flag is tested inside the lock. A second thread that was waiting on the
                    // lock sees true once the first thread finishes, and it skips the fill.
                    if (m_bInitialised == false)
                    {
                        //Initialize the dictionary;
                        InitializeMessages();
                    }
                }

                // This lookup runs outside the lock; once the fill is done, GetMessage makes no
                // more writes to the dictionary. For example, GetMessage(1302) returns "Failed to
                // Send the request. WebException in SendData. ".
                return m_CommMessages[iKey];
            }
            catch (Exception ex)
            {
                string strErrMessage = string.Empty;
                strErrMessage = "Failed to initialize messages";
                // The prefix mentions initialising even when the failure was a lookup of a missing
                // code, so this text alone does not show which step failed.
                strErrMessage += ex.Message;

                // The error text comes back as an ordinary string, the same type as a catalogue
                // text. A caller can tell them apart only by the "Failed to initialize messages"
                // prefix.
                return strErrMessage;
            }
        }

        /// <summary>
        /// Duplicate or null keys throw inside Add, but the exception is caught and dropped, so the
        /// call returns as if it had succeeded.
        /// </summary>
        protected static void AddMessage(int iErrorCode, string strErrorDesc)
        {
            try
            {
                // Add is used instead of indexer assignment, so a text already stored for a code
                // is never overwritten, and a duplicate code throws here and is caught below.
                m_CommMessages.Add(iErrorCode, strErrorDesc);
            }
            catch (Exception ex)
            {
                string strCompleteMessage = ex.Message;
            }
        }
        #endregion
    }
}
