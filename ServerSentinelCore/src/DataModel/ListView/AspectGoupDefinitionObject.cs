/*
 * Holds an array of values of type T next to an array of description strings; both are set by the
 * constructor and can be replaced later. The arrays are stored as given, with no check that their
 * lengths match.
 */
using Cysaren.ServerSentinel.Core;
using Cysaren.Utils;
using System.ServiceModel;
using Cysaren.ServerSentinel.Core.Resources;

namespace Cysaren.DataModel.ListView
{
  public class AspectGoupDefinitionObject<T>
    {
        private T[] m_Values;

        private string[] m_Descriptions;

        public T[] Values
        {
            get { return m_Values; }
            set { m_Values = value; }
        }

        public string[] Descriptions
        {
            get { return m_Descriptions; }
            set { m_Descriptions = value; }
        }

        public AspectGoupDefinitionObject(T[] pValues, string[] pDescriptions)
        {
            Descriptions = pDescriptions;
            Values = pValues;
        }
    }
}
