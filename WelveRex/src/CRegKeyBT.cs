/*
 * Reads and writes a ListView View mode as a registry DWORD, falling back to a caller-supplied
 * default when the stored number is out of range.
 */
using BlueCiuccNET;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelveRex
{
	public class CRegKeyBT : CRegKey
	{
		public CRegKeyBT(CRegKey baseKey, params string[] subKeys)
			: base(baseKey, subKeys)
		{
		}

		public CRegKeyBT(params string[] subKeys)
			: base(subKeys)
		{
		}

		public View getDWord(string name, View defaultValue)
		{
			int num = base.getDWord(name, (int)defaultValue);
			View result;
			// The unsigned cast makes negative values huge, so one test rejects both ends. For
			// example, -1 or 7 returns defaultValue, while 0 through 4 (View.Tile) is accepted.
			if ((uint)num > (uint)View.Tile)
			{
				result = defaultValue;
			}
			else
			{
				result = (View)num;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool setDWord(string name, View value)
		{
			return base.setDWord(name, (int)value);
		}
	}
}
