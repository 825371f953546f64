using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
	/// <summary>
	/// Contains parsed SMART-data.
	/// </summary>
	public class SmartValue
	{
		#region Constructors
		
		/// <summary>
		/// Returns an instance of <see cref="SmartValue"/>.
		/// </summary>
		/// <param name="pAttributeType">Attribute type</param>
		/// <param name="pValue">Value</param>
		/// <param name="pWorst">Worst value</param>
		/// <param name="pThreshold">Threshold</param>
		public SmartValue(SmartAttributeType pAttributeType, byte pValue, byte pWorst, byte? pThreshold)
		{
			AttributeType = pAttributeType;
			int value = 0;
			if (int.TryParse(pValue.ToString(CultureInfo.InvariantCulture), out value))
			{
				Value = value;
			}
			else
			{
				Value = -1;
			}
			
			int worst = 0;
			if (int.TryParse(pWorst.ToString(CultureInfo.InvariantCulture), out worst))
			{
				Worst = worst;
			}
			else
			{
				Worst = -1;
			}
			
			int threshold = 0;
			if (pThreshold.HasValue && int.TryParse(pThreshold.ToString(), out threshold))
			{
				Threshold = threshold;
			}
			else
			{
				Threshold = -1;
			}
		}

		/// <summary>
		/// Returns an instance of <see cref="SmartValue"/>.
		/// </summary>
		/// <param name="pAttributeType">Attribute type</param>
		/// <param name="pValue">Value</param>
		/// <param name="pWorst">Worst value</param>
		public SmartValue(SmartAttributeType pAttributeType, byte pValue, byte pWorst)
			: this(pAttributeType, pValue, pWorst, null)
		{
			
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the attribute type.
		/// </summary>
		public SmartAttributeType AttributeType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		public int Value
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the worst value.
		/// </summary>
		public int Worst
		{
			get;
			set;
		}

		/// <summary>
		/// Gets, or sets the threshold.
		/// </summary>
		public int Threshold
		{
			get;
			set;
		}
		#endregion	
	}
}
