namespace BlueCiuccNET
{
	public static unsafe class @base
	{
		/// <summary>
		/// The native string as a .NET string; null or empty gives "".
		/// </summary>
		public static string toStr(std.wstring* s)
		{
			return (s == null || s->ptr == null) ? string.Empty : new string(s->ptr, 0, s->len);
		}

		public static string toStr(std.error* e)
		{
			return toStr((std.wstring*)e);
		}
	}
}
