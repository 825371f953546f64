/*
 * Wraps a VDS hardware provider COM object and reads its properties, provider type and subsystems
 * through it. Property and type queries cast the provider to other interfaces and fall back to a
 * default value or Unknown when the cast or the COM call fails. Subsystems are enumerated once and
 * kept in a list that later calls return.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS
{
	/// <summary>
	/// Class for handling a hardware provider.
	/// </summary>
	internal sealed class HardwareProviderNode
	{
		internal static readonly byte[] Ⴅ = new byte[325];
		internal HardwareProviderNode(IHardwareProvider pProvider)
		{
			Provider = pProvider;
		}

		#region Properties

		/// <summary>
		/// Gets, hardware provider
		/// </summary>
		public IHardwareProvider Provider { get; private set;}

		#endregion

		#region Methods

		/// <summary>
		/// Gets, provider properties.
		/// </summary>
		/// <returns>Returns properties from the provider.</returns>
		public ProviderProperties GetProperties()
		{
			// Stays a default-valued structure when the provider does not implement IProvider.
			var result = new ProviderProperties();
			var prov = Provider as IProvider;
			if (prov != null)
			{
				prov.GetProperties(out result);
			}
			return result;
		}

		/// <summary>
		/// Gets, provider type.
		/// </summary>
		/// <returns>Returns providertype.</returns>
		public HardwareProviderType GetProviderType()
		{
			// Both a missing interface and a COMException yield Unknown instead of an exception.
			var prov = Provider as IHardwareProviderType;
			HardwareProviderType type;
			if (prov == null)
			{
				return HardwareProviderType.Unknown;
			}
			try
			{
				prov.GetProviderType(out type);
			}
			catch(COMException)
			{
				return HardwareProviderType.Unknown;
			}
			return type;
		}

		/// <summary>
		/// Gets, subsystems for hardwareprovider.
		/// </summary>
		/// <returns>Subsystems.</returns>
		public List<SubSystemNode> GetSubsystems()
		{
			object obj;
			ISubSystem subystem;
			uint fetched;
			// Only a non-empty list counts as cached, so a provider with no subsystems is
			// enumerated again on every call.
			if (m_SubsystemList.Count > 0)
			{
				// Return from cache.
				return m_SubsystemList;
			}
			IEnumVdsObject enumerator;
			try
			{
				Provider.QuerySubSystems(out enumerator);
			}
			catch (COMException)
			{
				return m_SubsystemList;
			}

			while (true)
			{
				enumerator.Next(1, out obj, out fetched);
				if (fetched == 0)
				{
					break;
				}
				// Objects that are not ISubSystem are skipped rather than ending the loop.
				subystem = obj as ISubSystem;
				if (subystem == null)
				{
					continue;
				}
				m_SubsystemList.Add(new SubSystemNode(subystem));
			}
			return m_SubsystemList;
		}

		#endregion

		#region Members
		private readonly List<SubSystemNode> m_SubsystemList = new List<SubSystemNode>();
		#endregion
	}
}
