/*
 * LogOff is zero, the value when no other flag is combined in.
 */
using System;
using Cysaren.ServerSentinel.OSLibrary.Resources;
namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	[Flags]
	public enum ShutdownOperation
	{
		LogOff = 0,
		Shutdown = 1,
		Reboot = 2,
		PowerOff = 8
	};
}
