/*
 * Turns on the EVALUATE symbol for this file, so its calls to the [Conditional("EVALUATE")]
 * methods are compiled in. Calls to RemoveTrialKey here are dropped, because NOT_EVALUATE is not
 * defined. Evaluation keeps one shared trial object in a static field. Expired and Corrupted
 * create that object if it is missing, then throw EvaluationException. EvaluationHelper catches
 * that exception and turns it into a boolean.
 */
#define EVALUATE

using System.Diagnostics;

namespace Cysaren.ServerSentinel.Core.Configuration {
	public static class EvaluationHelper
	{
		/// <summary>
		/// Returns true only when Expired throws EvaluationException; any other exception still
		/// propagates, and the first read also creates the trial object.
		/// </summary>
		public static bool Expired
		{
			get
			{
				bool x = false;

				try
				{
					Evaluation.Expired();
				}
				catch(EvaluationException)
				{
					x = true;
				}

				return x;
			}
		}

		/// <summary>
		/// Works the same way as Expired, but reports the trial's Failed state instead of its
		/// expiry.
		/// </summary>
		public static bool Corrupted
		{
			get
			{
				bool x = false;

				try
				{
					Evaluation.Corrupted();
				}
				catch(EvaluationException)
				{
					x = true;
				}

				return x;
			}
		}
	}

	public static class Evaluation
	{
		/// <summary>
		/// Stays null until Expired, Corrupted, Install or the Trial getter runs; DaysLeft and
		/// GetExtendedVersionInformation change their result based on it.
		/// </summary>
		private static Cysaren.Utils.Trial m_Trial;

		public static Cysaren.Utils.Trial Trial
		{
			get
			{
				if (m_Trial == null)
					Install();

				return m_Trial;
			}
		}

		#region Expired

		[Conditional("EVALUATE")]
		public static void Expired()
		{
			if (m_Trial == null)
			{
				m_Trial = new Cysaren.Utils.Trial();
				m_Trial.UseHKeyLM = true;
				m_Trial.PathToEncSerialKey = ApplicationSettings.RegistryNamespace;

				m_Trial.Install();

				m_Trial.Enabled = true;
			}

			if(m_Trial.Expired)
				throw new EvaluationException();
		}

		#endregion

		#region Corrupted

		[Conditional("EVALUATE")]
		public static void Corrupted()
		{
			if(m_Trial == null)
			{
				m_Trial = new Cysaren.Utils.Trial();
				m_Trial.UseHKeyLM = true;
				m_Trial.PathToEncSerialKey = ApplicationSettings.RegistryNamespace;
				m_Trial.Enabled = true;

				m_Trial.Install();
			}

			if (m_Trial.Failed)
				throw new EvaluationException();
		}

		#endregion

		#region DaysLeft

		/// <summary>
		/// A result of -1 means no trial object exists yet; it is not a count of days.
		/// </summary>
		public static int DaysLeft()
		{
			if (m_Trial != null)
				return m_Trial.DaysLeft;

			return -1;
		}

		#endregion

		#region Install

		[Conditional("EVALUATE")]
		public static void Install()
		{
			// Always replaces any existing trial object, whereas Expired and Corrupted create one
			// only when the field is null.
			m_Trial = new Cysaren.Utils.Trial();
			m_Trial.UseHKeyLM = true;
			m_Trial.PathToEncSerialKey = ApplicationSettings.RegistryNamespace;
			m_Trial.Enabled = true;

			m_Trial.Install();
		}

		#endregion

		#region GetExtendedVersionInformation

		public static string GetExtendedVersionInformation
		{
			get
			{
				// With 12 days left, the trial format resource receives 12 as its single argument.
				if (m_Trial != null)
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.WatchConfigExtendedVersionInfoTrial, DaysLeft());

				return Properties.Resources.WatchConfigExtendedVersionInfo;
			}
		}

		#endregion

		[Conditional("NOT_EVALUATE")]
		public static void RemoveTrialKey()
		{
			// OpenSubKey returns null for a missing key, and DeleteValue throws for a missing
			// value; the empty catch swallows both.
			try
			{
				Microsoft.Win32.Registry
					.LocalMachine
					.OpenSubKey(ApplicationSettings.RegistryNamespace, true)
					.DeleteValue(Resources.ActionExecute.RegistrySerialKeys);
			}
			catch
			{}
		}
	}
}
