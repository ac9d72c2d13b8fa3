namespace BlueCiuccNET
{
	public static unsafe class @base
	{
		/// <summary>
		/// The native string as a .NET string; null or empty gives "".
		/// </summary>
		public static string toStr(std.cb* s)
		{
			return (s == null || s->ptr == null) ? string.Empty : new string(s->ptr, 0, s->len);
		}

		public static string toStr(std.ca* e)
		{
			return toStr((std.cb*)e);
		}
	}
}
