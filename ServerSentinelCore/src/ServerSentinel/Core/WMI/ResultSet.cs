using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Core.WMI
{
    [Serializable]
    public class ResultSet : Dictionary<string, object>
    {
        /// <summary>
        /// Initializes a new instance of the ResultSet class
        /// </summary>
        public ResultSet()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ResultSet class
        /// </summary>
        /// <param name="pDictionary">Dictionary to copy pairs from</param>
        public ResultSet(IDictionary<string, object> pDictionary)
        {
            pDictionary.ForEach(x => Add(x.Key, x.Value));
        }

        /// <summary>
        /// Initializes a new instance of the ResultSet class with serialized data
        /// </summary>
        /// <param name="pInfo">Serialization info</param>
        /// <param name="pContext">Streaming context</param>
        protected ResultSet(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
    }
}
