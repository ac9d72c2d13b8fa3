using System;
using System.Runtime.InteropServices;
using BlueCiuccW32;

namespace std
{
	/// <summary>
	/// Unmanaged memory of the Bluetooth layer: every block starts zeroed.
	/// </summary>
	internal static unsafe class heap
	{
		public static void* alloc(long bytes)
		{
			byte* p = (byte*)Marshal.AllocHGlobal(new IntPtr(bytes));
			for (long i = 0; i < bytes; i++) p[i] = 0;
			return p;
		}

		public static void free(void* p)
		{
			if (p != null) Marshal.FreeHGlobal((IntPtr)p);
		}

		/// <summary>
		/// For a vector of devices (each starting with BTDevice): frees the elements and what they
		/// own, then holds n zeroed elements.
		/// </summary>
		public static void resize<T>(ref T* first, ref T* last, int n) where T : unmanaged
		{
			for (T* p = first; p < last; p++) ((BTDevice*)p)->release();
			free(first);
			first = last = null;
			if (n == 0) return;
			first = (T*)alloc((long)n * sizeof(T));
			last = first + n;
		}
	}

	/// <summary>
	/// A wide string in unmanaged memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct cb
	{
		public char* ptr;
		public int len;

		public bool isEmpty()
		{
			return len == 0;
		}

		internal void assign(string s)
		{
			free();
			if (string.IsNullOrEmpty(s)) return;
			ptr = (char*)heap.alloc((long)s.Length * sizeof(char));
			for (int i = 0; i < s.Length; i++) ptr[i] = s[i];
			len = s.Length;
		}

		internal void free()
		{
			heap.free(ptr);
			ptr = null;
			len = 0;
		}
	}

	/// <summary>
	/// An error holder: its first field is the message, so (cb*) of it reads the text.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct ca
	{
		public cb message;

		public static ca* @new()
		{
			return (ca*)heap.alloc(sizeof(ca));
		}

		public static void delete(ca* e)
		{
			if (e == null) return;
			e->message.free();
			heap.free(e);
		}
	}

	/// <summary>
	/// The local radios: begin() and end() are byte addresses, sizeof(BTLocalDevice) apart.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct cw
	{
		public BTLocalDevice* first;
		public BTLocalDevice* last;

		public byte* begin() { return (byte*)first; }

		public byte* end() { return (byte*)last; }

		public static cw* @new()
		{
			return (cw*)heap.alloc(sizeof(cw));
		}

		public static void delete(cw* v)
		{
			if (v == null) return;
			v->resize(0);
			heap.free(v);
		}

		internal void resize(int n)
		{
			heap.resize(ref first, ref last, n);
		}
	}

	/// <summary>
	/// The remote devices: begin() and end() are byte addresses, sizeof(BTRemoteDevice) apart.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct cx
	{
		public BTRemoteDevice* first;
		public BTRemoteDevice* last;

		public byte* begin() { return (byte*)first; }

		public byte* end() { return (byte*)last; }

		public static cx* @new()
		{
			return (cx*)heap.alloc(sizeof(cx));
		}

		public static void delete(cx* v)
		{
			if (v == null) return;
			v->resize(0);
			heap.free(v);
		}

		internal void resize(int n)
		{
			heap.resize(ref first, ref last, n);
		}
	}

	/// <summary>
	/// A device's services, from beg up to end.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct cs
	{
		public BTService* beg;
		public BTService* end;

		internal void resize(int n)
		{
			heap.free(beg);
			beg = end = null;
			if (n == 0) return;
			beg = (BTService*)heap.alloc((long)n * sizeof(BTService));
			end = beg + n;
		}
	}
}
