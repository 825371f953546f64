using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using NHibernate.Mapping.Attributes;
using Cysaren.Utils;
using System.IO;


#region Using Directives



#endregion


namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// Some custom utility functions
    /// </summary>
	public static class Extensions
	{
        /// <summary>
        /// Replaces all invalid filename symbols in pFileName by pReplaceChar
        /// </summary>
        /// <param name="pFileName">File name to clean up</param>
        /// <param name="pReplaceChar">Char that should replace invalid chars</param>
        /// <returns>Clean filename</returns>
		public static string CleanFileName(this string pFileName, char pReplaceChar)
		{
			string clean = pFileName;
			char[] invalids = Path.GetInvalidFileNameChars();

			foreach(char invalid in invalids)
			{
				clean = clean.Replace(invalid, pReplaceChar);
			}
			return clean;
		}


		/// <summary>
		/// Try to convert the received object to double
		/// </summary>
		/// <param name="pValue">Should be one of the following types. Everything else will be converted to 0.
		/// <list>
		/// <li>double</li>
		/// <li>float</li>
		/// <li>int</li>
		/// <li>uint</li>
		/// <li>byte</li>
		/// <li>sbyte</li>
		/// <li>short</li>
		/// <li>ushort</li>
		/// <li>long</li>
		/// <li>ulong</li>
		/// <li>bool ( true == 1 ; false == 0)</li>
		/// </list>
		/// </param>
		/// <returns>Double value of the given input</returns>
		public static double DispatchTypeToDouble(object pValue)
		{
			if (pValue is double)
				return (double)pValue;
			if (pValue is float)
				return (float)pValue;
			if (pValue is int)
				return (int)pValue;
			if (pValue is uint)
				return (uint)pValue;
			if (pValue is byte)
				return (byte)pValue;
			if (pValue is sbyte)
				return (sbyte)pValue;
			if (pValue is short)
				return (short)pValue;
			if (pValue is ushort)
				return (ushort)pValue;
			if (pValue is long)
				return (long)pValue;
			if (pValue is ulong)
				return (ulong)pValue;
			if (pValue is bool)
				return ((bool)pValue ? (double)1 : (double)0);
			else
				return (double)0;
		}

        /// <summary>
        /// Gather all configurable properties of the given type of DataObject
        /// </summary>
        /// <param name="pType">Type of DataObject</param>
        /// <returns>Names of the configurable scalar properties</returns>
		public static StringCollectionEx GetNHibernateProperties(this Type pType)
		{
			StringCollectionEx result=new StringCollectionEx();
			if (pType!=null)
			{
				PropertyInfo[] properties=pType.GetProperties();

				foreach (PropertyInfo property in properties)
				{
					if (ReflectiveAccess.IsNHibernateProperty(property))
					{
						result.Add(property.Name);
					}
				}
			}

			return result;
		}


        /// <summary>
        /// Gather the names of all public properties of the given type
        /// </summary>
        /// <param name="pType">Type to inspect</param>
        /// <returns>Names of the public properties</returns>
		public static string[] GetPropertyNames(this Type pType)
		{
			if (pType!=null)
			{
				PropertyInfo[] properties=pType.GetProperties();
                string[] propertynames = new string[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    propertynames[i] = properties[i].Name;
                }
				return propertynames;
			}

			return new string[0];
		}


        /// <summary>
        /// Build simple list concatenation of all string values in pValue using Tilde.
        /// </summary>
        /// <param name="pValue">The values to concatenate</param>
        /// <returns>Combined string</returns>
        public static string Shrink(this string[] pValue)
        {
            return Shrink(pValue, "~");
        }

        /// <summary>
        /// Build simple list concatenation of all string values in pValue using pDelimiter.
        /// </summary>
        /// <param name="pValue">The values to concatenate</param>
        /// <param name="pDelimiter">The character to use between the values</param>
        /// <returns>Combined string</returns>
        public static string Shrink(this string[] pValue, char pDelimiter)
        {
            return Shrink(pValue, pDelimiter.ToString());
        }

        /// <summary>
        /// Build simple list concatenation of all string values in pValue using pDelimiter.
        /// </summary>
        /// <param name="pValue">The values to concatenate</param>
        /// <param name="pDelimiter">The string to use between the values</param>
        /// <returns>Combined string</returns>
        public static string Shrink(this string[] pValue, string pDelimiter)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;

            foreach (string value in pValue)
            {
                if (first == true)
                    first = false;
                else
                    result.Append(pDelimiter);

                result.Append(value);
            }

            return result.ToString();
        }


        /// <summary>
        /// Shifts the given Long-Value by 20 Bits ( = 1024*1024 )
        /// </summary>
        /// <param name="pBytes">The Value to shift</param>
        /// <returns>Megabytes</returns>
        public static long Megabyte(this Int64 pBytes)
        {
            return (pBytes >> 20);
        }

    }
}
