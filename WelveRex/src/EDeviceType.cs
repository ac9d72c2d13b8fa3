using System;

namespace WelveRex
{
	/// <summary>
	/// Which devices BTNetwork_FORM lists: local radios, remote devices, or both.
	/// </summary>
	[Flags]
	public enum EDeviceType
	{
		Local = 1 << 0,
		Remote = 1 << 1
	}
}
