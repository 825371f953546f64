using System;
using System.Speech.Synthesis;
namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	/// <summary>
	/// Flags one can pass to the sound API, 
	/// these can be combined as needed according to documentation
	/// </summary>
	[Flags]
	public enum SoundFlags
	{
		Sync =		0x0000,		//play synchronously (default)
		ASync =	0x0001,		//play asynchronously
		NoDefault =	0x0002,		//silence (!default) if sound not found
		Memory =	0x0004,		//pszSound points to a memory file
		Loop =		0x0008,		//loop the sound until next sndPlaySound
		NoStop =	0x0010,		//don't stop any currently playing sound
		Purge =		0x0040,		//purge non-static events for task
		NoWait =	0x00002000,	//don't wait if the driver is busy
		Alias =		0x00010000,	//name is a registry alias
		Alias_ID =	0x00110000,	//alias is a predefined ID
		Filename =	0x00020000,	//name is file name
		Resource =	0x00040004	//name is resource name or atom
	};
}
