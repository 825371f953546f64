/*
 * Speaks a notification message aloud through the Windows speech synthesizer, optionally in a
 * named voice. It is stored by NHibernate as a joined subclass of NotificationItem keyed by
 * Notification_Id.
 */
#region

using System;
using System.Speech.Synthesis;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using log4net;
using NHibernate.Mapping.Attributes;

#endregion

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	[JoinedSubclass(0, ExtendsType = typeof(NotificationItem))]
	[Visibility(Visibility.Hide)]
	[Key(1, Column = "Notification_Id")]
	public class NotificationItemSpeechSynthesis : NotificationItem
	{
		private static readonly ILog logger =
			LogManager.GetLogger(typeof(NotificationItemSpeechSynthesis));

		/// <summary>
		/// One synthesizer is created lazily on first use and shared by every instance, so a voice
		/// selected by one notification stays selected for a later one that gives no voice name.
		/// </summary>
		private static SpeechSynthesizer m_SpeechSynth;

		private static SpeechSynthesizer SpeechSynth
		{
			get { return m_SpeechSynth ?? (m_SpeechSynth = new SpeechSynthesizer()); }
		}

		private string m_VoiceName;

		[Property(Length = 255)]
		public virtual string VoiceName
		{
			get { return m_VoiceName; }
			// Longer names are cut to 255 characters, matching the column length in the Property
			// attribute.
			set { m_VoiceName = value.Truncate(255); }
		}


		protected NotificationItemSpeechSynthesis()
		{
		}

		public NotificationItemSpeechSynthesis(string pNotificationMessage, string pVoiceName,
		                                       bool pShowBalloonTip)
			: base(pNotificationMessage, string.Empty)
		{
			VoiceName = pVoiceName;
			ShowBalloonTip = pShowBalloonTip;
		}


		public override void Notify()
		{
			// A null or empty voice name keeps the synthesizer's current voice. A name the
			// synthesizer rejects with ArgumentException is logged, and speaking goes on with the
			// current voice.
			if (VoiceName != null)
			{
				if (VoiceName.Length > 0)
				{
					try
					{
						SpeechSynth.SelectVoice(VoiceName);
					}
					catch (ArgumentException ex)
					{
						logger.Error(@"Cannot select voice '" + VoiceName + @"', using the current voice.", ex);
					}
				}
			}

			if (NotificationMessage == null)
			{
				logger.Error(@"Cannot select voice because the property was null.");
				return;
			}

			string notificationMessage = NotificationMessage;

			if (!WatchConfig.IsService)
			{
				notificationMessage = "Service " + notificationMessage;
			}

			// Cancelling queued speech first makes a new notification interrupt any earlier one
			// still being spoken, instead of waiting behind it.
			SpeechSynth.SpeakAsyncCancelAll();
			SpeechSynth.SpeakAsync(notificationMessage);
		}
	}
}
