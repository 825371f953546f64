/*
 * Parses and builds "Name <address>" sender strings, and sends mail either through one given SMTP
 * server or straight to each recipient domain's mail exchangers. SendMail builds mailboxes from
 * the parsed sender or the configured default, adds a subject prefix when running as a service,
 * and adds headers chosen by the template settings. It then fills one SendMailInfo and hands it to
 * MeldeTec. In direct mode that same SendMailInfo is reused for every recipient, with only its
 * Server swapped for each MX host in turn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.Net.LumiSoft;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using LantaTra;
using Cysaren.Utils;
using LumiSoft.Net.DNS;
using LumiSoft.Net.DNS.Client;
using LumiSoft.Net.Mail;
namespace Cysaren.ServerSentinel.Core.Actions
{
	public static class MailUtils
	{
		public static string GetSender(string pMailFrom)
		{
			if (pMailFrom == null || pMailFrom == string.Empty)
			{
				return string.Empty;
			}
			string[] parts = pMailFrom.Split(new char[]
			{
				'<',
				'>'
			});
			if (parts.Length > 1)
			{
				return parts[0].Trim();
			}
			return string.Empty;
		}

		public static string GetMailAddress(string pMailFrom)
		{
			if (pMailFrom == null || pMailFrom == string.Empty)
			{
				return string.Empty;
			}
			string[] parts = pMailFrom.Split(new char[]
			{
				'<',
				'>'
			});
			if (parts.Length > 1)
			{
				return parts[1].Trim();
			}
			return pMailFrom;
		}

		public static string GetMailFrom(string pSender, string pEmail)
		{
			if (!string.IsNullOrEmpty(pSender))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0} <{1}>", new object[]
				{
					pSender,
					pEmail
				});
			}
			return pEmail;
		}

		public static void SendMail(string pMailFrom, string[] pRecipientsArray, string[] pRecipientsCCArray, string[] pRecipientsBCCArray, string pSubject, string pBody, string pBodyHtml, StringCollectionEx pAttachmentsList, string pSMTPServer, int pSMTPPort, string pSMTPUsername, string pSMTPPassword, bool pUseSSL, bool pUseTLS)
		{
			// Defaults for the long overload: no certificate callback, UseAttempts off, normal
			// priority and sensitivity, relay delivery and no host name.
			MailUtils.SendMail(pMailFrom, pRecipientsArray, pRecipientsCCArray, pRecipientsBCCArray, pSubject, pBody, pBodyHtml, pAttachmentsList, pSMTPServer, pSMTPPort, pSMTPUsername, pSMTPPassword, pUseSSL, pUseTLS, null, false, Cysaren.Net.PriorityFlag.Normal, Cysaren.Net.SensitivityFlag.Normal, false, null);
		}

		public static void SendMail(string pMailFrom, string[] pRecipientsArray, string[] pRecipientsCCArray, string[] pRecipientsBCCArray, string pSubject, string pBody, string pBodyHtml, StringCollectionEx pAttachmentsList, string pSMTPServer, int pSMTPPort, string pSMTPUsername, string pSMTPPassword, bool pUseSSL, bool pUseTLS, System.Net.Security.RemoteCertificateValidationCallback pCertificateValidationCallback, bool pUseAttempts, Cysaren.Net.PriorityFlag pPriority, Cysaren.Net.SensitivityFlag pSensitivity, bool pDirectSMTP, string pHostName)
		{
			Mail_t_Mailbox fromMailbox = null;
			if (!string.IsNullOrEmpty(pMailFrom))
			{
				fromMailbox = new Mail_t_Mailbox(MailUtils.GetSender(pMailFrom), MailUtils.GetMailAddress(pMailFrom));
			}
			else
			{
				// With no sender given, the configured EmailFrom address is used without a display
				// name.
				fromMailbox = new Mail_t_Mailbox(null, Configuration.Settings.Template.EmailFrom);
			}
			List<Mail_t_Mailbox> toList = new List<Mail_t_Mailbox>();
			Mail_t_AddressList toAddressList = new Mail_t_AddressList();
			// pRecipientsArray must not be null, and unlike the CC and BCC lists its empty entries
			// are not skipped.
			string[] toArray = pRecipientsArray;
			for (int i = 0; i < toArray.Length; i++)
			{
				string recipient = toArray[i];
				// Each recipient goes into two collections: toList feeds message creation and the
				// direct-mode MX loop, while toAddressList replaces Mail.To further down.
				toList.Add(new Mail_t_Mailbox(null, recipient));
				toAddressList.Add(new Mail_t_Mailbox(null, recipient));
			}
			List<Mail_t_Mailbox> ccList = new List<Mail_t_Mailbox>();
			if (pRecipientsCCArray != null)
			{
				string[] ccArray = pRecipientsCCArray;
				for (int j = 0; j < ccArray.Length; j++)
				{
					string ccRecipient = ccArray[j];
					if (!string.IsNullOrEmpty(ccRecipient))
					{
						ccList.Add(new Mail_t_Mailbox(null, ccRecipient));
					}
				}
			}
			List<Mail_t_Mailbox> bccList = new List<Mail_t_Mailbox>();
			if (pRecipientsBCCArray != null)
			{
				string[] bccArray = pRecipientsBCCArray;
				for (int k = 0; k < bccArray.Length; k++)
				{
					string bccRecipient = bccArray[k];
					if (!string.IsNullOrEmpty(bccRecipient))
					{
						bccList.Add(new Mail_t_Mailbox(null, bccRecipient));
					}
				}
			}
			string subject = pSubject;
			bool isService = WatchConfig.IsService;
			if (isService)
			{
				subject = "Server Sentinel - " + subject;
			}
			using (Mail_Message mailMessage = MeldeTec.CreateMail_Message(subject, fromMailbox, toList, ccList, bccList, false))
			{
				mailMessage.Importance = pPriority.ToString();
				// Any underscore in the enum name becomes a hyphen in the header value.
				mailMessage.Header.Add("Sensitivity: " + pSensitivity.ToString().Replace('_', '-'));
				MeldeTec.AddMailContent(mailMessage, pBody, pBodyHtml);
				bool noBackupHeader = Configuration.Settings.Template.NoBackupHeader;
				if (noBackupHeader)
				{
					// Added whenever NoBackupHeader is set, independent of pPriority.
					mailMessage.Header.Add("X-MSMail-Priority: high");
				}
				bool noProcessHeader = Configuration.Settings.Template.NoProcessHeader;
				if (noProcessHeader)
				{
					// Uses the raw pMailFrom, so an empty sender yields an empty header value.
					mailMessage.Header.Add("X-From: " + pMailFrom);
				}
				bool generatorHeader = Configuration.Settings.Template.GeneratorHeader;
				if (generatorHeader)
				{
					mailMessage.Header.Add("X-Mailer: Server Sentinel");
				}
				MeldeTec.AddAttachments(mailMessage, pAttachmentsList);
				SendMailInfo sendMailInfo = new SendMailInfo();
				sendMailInfo.Mail = mailMessage;
				sendMailInfo.Server = pSMTPServer;
				sendMailInfo.Port = pSMTPPort;
				sendMailInfo.Recipient = string.Empty;
				sendMailInfo.Mail.To = toAddressList;
				sendMailInfo.Username = pSMTPUsername;
				sendMailInfo.Password = pSMTPPassword;
				sendMailInfo.UseSSL = pUseSSL;
				sendMailInfo.UseTLS = pUseTLS;
				sendMailInfo.UseAttempts = pUseAttempts;
				sendMailInfo.CertificateValidationCallback = pCertificateValidationCallback;
				sendMailInfo.HostName = pHostName;
				bool directSmtp = pDirectSMTP;
				if (directSmtp)
				{
					// For each recipient, that recipient's domain MX records are queried with a
					// fresh DNS client, and the hosts are tried in the order returned.
					using (List<Mail_t_Mailbox>.Enumerator enumerator = toList.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							Mail_t_Mailbox recipientMailbox = enumerator.Current;
							IList<DNS_rr_MX> mxRecords = null;
							using (Dns_Client dnsClient = new Dns_Client())
							{
								mxRecords = dnsClient.QueryMXRecords(recipientMailbox.Domain);
							}
							bool hasRecords = mxRecords != null;
							if (hasRecords)
							{
								bool hasAnyRecord = mxRecords.Count > 0;
								if (hasAnyRecord)
								{
									using (IEnumerator<DNS_rr_MX> mxEnumerator = mxRecords.GetEnumerator())
									{
										while (mxEnumerator.MoveNext())
										{
											DNS_rr_MX mxRecord = mxEnumerator.Current;
											try
											{
												sendMailInfo.Server = mxRecord.Host;
												MeldeTec.SendMail(sendMailInfo);
												// The first successful send ends the host loop for
												// this recipient.
												break;
											}
											catch (Exception)
											{
												// A failure on any host but the last is swallowed so
												// the next host is tried; a failure on the last one
												// propagates to the caller, and later recipients are
												// then not sent.
												bool isLastRecord = mxRecord.Equals(mxRecords[mxRecords.Count - 1]);
												if (isLastRecord)
												{
													throw;
												}
											}
										}
										// Skips the exception below once the hosts were tried.
										continue;
									}
								}
							}
							// Reached only when the lookup returned null or no records.
							throw new SendMailFailedException(Properties.Resources.CouldNotResolveHostFor.FormatString(new object[]
							{
								recipientMailbox.Address
							}));
						}
						// Direct mode returns here, so the relay send below does not also happen.
						return;
					}
				}
				// The relay path sends once through pSMTPServer and pSMTPPort to all collected
				// recipients.
				MeldeTec.SendMail(sendMailInfo);
			}
		}
	}
}
