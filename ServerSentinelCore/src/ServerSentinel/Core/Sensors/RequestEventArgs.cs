using System;
using System.Net;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    public class RequestEventArgs : EventArgs
    {
        readonly HttpWebRequest m_HttpWebRequest;


        public RequestEventArgs(HttpWebRequest pHttpWebRequest)
        {
            m_HttpWebRequest = pHttpWebRequest;
        }


        /// <summary>
        ///    Gets the request for which this event has been raised. 
        /// </summary>
        public HttpWebRequest HttpWebRequest
        {
            get { return m_HttpWebRequest; }
        }
    }
}
