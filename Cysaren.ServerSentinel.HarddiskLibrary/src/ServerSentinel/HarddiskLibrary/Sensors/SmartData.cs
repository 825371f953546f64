/*
 * Parses raw SMART attribute and threshold buffers into SmartValue entries keyed by attribute
 * type. Both buffers are read in lockstep as 12-byte records from offset 2 through FromBytes,
 * which also advances the offset. A threshold is attached only when the threshold record at the
 * same position has the same attribute type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
	/// <summary>
	/// Containe parsed insert data for SMART-values.
	/// </summary>
	public class SmartData
	{
		#region Constructors

		/// <summary>
		/// Returns an instance of <see cref="SmartData"/>.
		/// </summary>
		/// <param name="pFailurePredictData">Predicting failure-data downloaded from SMART.</param>
		/// <param name="pThresholdData">Threshold-data downloaded from SMART.</param>
		public SmartData(byte[] pFailurePredictData, byte[] pThresholdData)
		{
			m_Attributes = new Dictionary<SmartAttributeType, SmartValue>();
			int offset = 2; // Vendor specific, get from offset 2
			while (offset < pFailurePredictData.Length)
			{
				int thresholdoffset = offset;
				SmartAttribute attr = FromBytes<SmartAttribute>(pFailurePredictData, ref offset, 12);
				SmartThreshold thresh = FromBytes<SmartThreshold>(pThresholdData, ref thresholdoffset, 12);
				// Not supported, reserved, Unknown
				if (attr.AttributeType != SmartAttributeType.NotSupported &&
					attr.AttributeType != SmartAttributeType.Unknown &&
					attr.AttributeType != SmartAttributeType.Reserved &&
					!m_Attributes.ContainsKey(attr.AttributeType))
				{
					if (attr.AttributeType == thresh.AttributeType)
					{
						m_Attributes.Add(attr.AttributeType, new SmartValue(attr.AttributeType, attr.Value, attr.Worst, thresh.Value));
					}
					else
					{
						m_Attributes.Add(attr.AttributeType, new SmartValue(attr.AttributeType, attr.Value, attr.Worst));
					}
				}
				// Caps the walk at 30 records: the offset after the n-th record is 2 + 12n, which
				// first reaches 360 or more at n = 30 (362).
				if (offset >= 360) break;
			}
		}
		#endregion

		#region Properties
		
		/// <summary>
		/// Gets, parsed attributes.
		/// </summary>
		public IEnumerable<SmartValue> Attributes
		{
			get { return m_Attributes.Values; }
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Copies count bytes from offset into unmanaged memory, advances offset by count and
		/// marshals them as T; the memory is freed even when the copy or marshalling throws.
		/// </summary>
		private static T FromBytes<T>(byte[] bytearray, ref int offset, int count)
		{
			IntPtr p = IntPtr.Zero;
			T result;
			try
			{
				p = Marshal.AllocHGlobal(count);
				Marshal.Copy(bytearray, offset, p, count);
				offset += count;

				result = (T)Marshal.PtrToStructure(p, typeof(T));
			}
			finally
			{
				if (p != IntPtr.Zero)
					Marshal.FreeHGlobal(p);
			}
			return result;
		}
		#endregion
		#region Members
		private Dictionary<SmartAttributeType, SmartValue> m_Attributes;
		#endregion
	}
}
