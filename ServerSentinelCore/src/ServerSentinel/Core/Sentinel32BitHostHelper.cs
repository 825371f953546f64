using System;
using Cysaren.IO;
using Cysaren.ServiceModel;
using System.Reflection;
using System.Text.RegularExpressions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Logging;

namespace Cysaren.ServerSentinel.Core
{
	/// <summary>
	/// Statische Hilfsklasse, welche die Startprozedur der 32-Bit Host Instanzen Ÿbernimmt.
	/// </summary>
	public static class Sentinel32BitHostHelper
	{
		private static readonly ApplicationControl c32BitHostGuiAppControl = new ApplicationControl();
		private static readonly ApplicationControl c32BitHostServiceAppControl = new ApplicationControl();
		
		private static WCFServiceHost m_HostInstanceGui;
		private static WCFServiceHost m_HostInstanceService;
		
		/// <summary>
		/// Gibt die WCF-Service-Host-Instanz fŸr die 32-Bit-GUI-Host-Anwendung (Sentinel32BitHost.exe) zurŸck.
		/// </summary>
		public static WCFServiceHost HostInstanceGui
		{
			get
			{
				if (m_HostInstanceGui == null)
				{
					m_HostInstanceGui = new WCFServiceHost();
					var regex = new Regex("(Remote$)|(Host$)");
					m_HostInstanceGui.ProductName = regex.Replace(
						ApplicationInfo.ProductName,
						string.Empty);
					
					m_HostInstanceGui.RemoteEndPointExe = System.IO.Path.Combine(
						System.IO.Path.GetDirectoryName(
							Assembly.GetExecutingAssembly().Location),
						"Sentinel32BitHost.exe");
				}
				return m_HostInstanceGui;
			}
		}

		/// <summary>
		/// Gibt die WCF-Service-Host-Instanz fŸr die 32-Bit-Service-Host-Anwendung (Sentinel32BitHostService.exe) zurŸck.
		/// </summary>
		public static WCFServiceHost HostInstanceService
		{
			get
			{
				if (m_HostInstanceService == null)
				{
					m_HostInstanceService = new WCFServiceHost();
					var regex = new Regex("(Remote$)|(Host$)");
					m_HostInstanceService.ProductName = regex.Replace(
						ApplicationInfo.ProductName,
						string.Empty);
					
					m_HostInstanceService.RemoteEndPointExe = System.IO.Path.Combine(
						System.IO.Path.GetDirectoryName(
							Assembly.GetExecutingAssembly().Location),
						"Sentinel32BitHostService.exe");
				}
				return m_HostInstanceService;
			}
		}

		#region GUI
		/// <summary>
		/// Startet die 32-Bit Sentinel GUI-Host Anwendung wenn das .NET 64-Bit-Framework das Programm Sentinel.exe ausfŸhrt.
		/// </summary>
		public static bool Start32BitHostGui()
		{
			if (!Processes.Is64BitProcess)
				return true;

			if (c32BitHostGuiAppControl.ServiceHost == null)
				c32BitHostGuiAppControl.ServiceHost = HostInstanceGui;
		
			// Aufr‰umen bei einem Absturz.
			Processes.Kill(System.IO.Path.GetFileNameWithoutExtension(HostInstanceGui.RemoteEndPointExe));
			
			return Files.Exec(HostInstanceGui.RemoteEndPointExe, string.Empty, 0, true);
		}

		/// <summary>
		/// Beendet den 32-Bit GUI Host normal per WCF.
		/// </summary>
		public static void Kill32BitHostGui()
		{
			if (!Processes.Is64BitProcess)
				return;

			if (c32BitHostGuiAppControl.ServiceHost == null)
				c32BitHostGuiAppControl.ServiceHost = HostInstanceGui;
		
			// Herunterfahren, wenn das Programm als .NET x64 lŠuft.
			try
			{
				c32BitHostGuiAppControl.InstanceWCF.ShutdownApplication();
				System.Threading.Thread.Sleep(100);				
				Processes.Kill(System.IO.Path.GetFileNameWithoutExtension("Sentinel32BitHost.exe"));
			}
			catch (Exception) { }
		}
		#endregion
		
		#region Service
		/// <summary>
		/// Beendet den 32-Bit Service Host.
		/// </summary>
		public static void Kill32BitHostService()
		{
			try
			{
				if (!Processes.Is64BitProcess)
					return;

				if (c32BitHostServiceAppControl.ServiceHost == null)
					c32BitHostServiceAppControl.ServiceHost = HostInstanceService;
			
				// Herunterfahren, wenn das Programm als .NET x64 lŠuft.
				c32BitHostServiceAppControl.InstanceWCF.ShutdownApplication();
				System.Threading.Thread.Sleep(100);
				Processes.Kill(System.IO.Path.GetFileNameWithoutExtension("Sentinel32BitHostService.exe"));
			}
			catch (Exception) { }
		}
		
		/// <summary>
		/// Startet die 32-Bit Sentinel Service-Host Anwendung wenn das .NET 64-Bit-Framework das Programm Sentinel.exe ausfŸhrt.
		/// </summary>
		public static bool Start32BitHostService()
		{
			if (!Processes.Is64BitProcess)
				return true;

			if (c32BitHostServiceAppControl.ServiceHost == null)
				c32BitHostServiceAppControl.ServiceHost = HostInstanceService;

			// Aufr‰umen bei einem Absturz.
			Processes.Kill(System.IO.Path.GetFileNameWithoutExtension(HostInstanceService.RemoteEndPointExe));

			return Files.Exec(HostInstanceService.RemoteEndPointExe, string.Empty, 0, true);
		}
		#endregion
	}
}
