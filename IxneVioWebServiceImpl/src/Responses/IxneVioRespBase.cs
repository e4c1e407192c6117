namespace IxneVioWebServiceImpl.Responses
{
    // Used to give response for the specific request made by the client.
    public abstract class IxneVioRespBase
    {
        /// <summary>
        /// Defaults to false, so a reply counts as a failure unless success is set on purpose.
        /// </summary>
        private bool m_bResponseState;
        private string m_strMessage;

        // Response state.
        public bool IsSuccesfulResponse
        {
            get { return m_bResponseState; }
            set { m_bResponseState = value; }
        }

        // Response message.
        public string Message
        {
            get { return m_strMessage; }
            set { m_strMessage = value; }
        }

    }
}
