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
	public unsafe struct wstring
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
	/// An error holder: its first field is the message, so (wstring*) of it reads the text.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct error
	{
		public wstring message;

		public static error* @new()
		{
			return (error*)heap.alloc(sizeof(error));
		}

		public static void delete(error* e)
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
	public unsafe struct local_vector
	{
		public BTLocalDevice* first;
		public BTLocalDevice* last;

		public byte* begin() { return (byte*)first; }

		public byte* end() { return (byte*)last; }

		public static local_vector* @new()
		{
			return (local_vector*)heap.alloc(sizeof(local_vector));
		}

		public static void delete(local_vector* v)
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
	public unsafe struct remote_vector
	{
		public BTRemoteDevice* first;
		public BTRemoteDevice* last;

		public byte* begin() { return (byte*)first; }

		public byte* end() { return (byte*)last; }

		public static remote_vector* @new()
		{
			return (remote_vector*)heap.alloc(sizeof(remote_vector));
		}

		public static void delete(remote_vector* v)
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
	public unsafe struct service_vector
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
