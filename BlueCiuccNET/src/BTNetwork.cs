using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace BlueCiuccW32
{
	public static unsafe class @global
	{
		private static BTNetwork* net;
		private static readonly object sync = new object();

		/// <summary>
		/// The process's one Bluetooth stack, made on first use.
		/// </summary>
		public static BTNetwork* btAccessStack()
		{
			lock (sync)
			{
				if (net == null) net = (BTNetwork*)std.heap.alloc(sizeof(BTNetwork));
				return net;
			}
		}
	}

	/// <summary>
	/// Lists the local radios and the remote devices; IsInquiring is true while a listing runs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct BTNetwork
	{
		private int inquiries;

		public bool IsInquiring
		{
			get { return Volatile.Read(ref inquiries) > 0; }
		}

		public bool LocalDevices(std.local_vector* list, std.error* err)
		{
			Interlocked.Increment(ref inquiries);
			try
			{
				List<BluetoothHost.Radio> radios = BluetoothHost.Radios();
				list->resize(radios.Count);
				for (int i = 0; i < radios.Count; i++)
				{
					BTLocalDevice* d = list->first + i;
					d->dev.set(radios[i].Name, radios[i].Address, radios[i].Class, BTDevice.LOCAL, null);
					d->iID = radios[i].Id;
				}
				return radios.Count > 0 || fail(err, NO_RADIO);
			}
			finally
			{
				Interlocked.Decrement(ref inquiries);
			}
		}

		/// <summary>
		/// With cache, the remembered devices and no inquiry; otherwise the devices that a fresh
		/// inquiry finds in range. Each comes with the services known for it.
		/// </summary>
		public bool RemoteDevices(std.remote_vector* list, bool cache, std.error* err)
		{
			Interlocked.Increment(ref inquiries);
			try
			{
				list->resize(0);
				if (BluetoothHost.Radios().Count == 0) return fail(err, NO_RADIO);
				List<BluetoothHost.Device> found = BluetoothHost.Devices(!cache);
				list->resize(found.Count);
				for (int i = 0; i < found.Count; i++) list->first[i].set(found[i]);
				return true;
			}
			finally
			{
				Interlocked.Decrement(ref inquiries);
			}
		}

		internal const string NO_RADIO = "No Bluetooth radio was found.";

		internal static bool fail(std.error* err, string message)
		{
			if (err != null) err->message.assign(message);
			return false;
		}
	}

	/// <summary>
	/// A Bluetooth address or radio identifier.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BTID
	{
		private ulong raw;

		internal BTID(ulong value) { raw = value; }

		public ulong Raw() { return raw; }

		/// <summary>
		/// The six bytes of an address, high first: 00:11:22:33:44:55.
		/// </summary>
		public override string ToString()
		{
			string s = raw.ToString("X12");
			return string.Join(":", s.Substring(0, 2), s.Substring(2, 2), s.Substring(4, 2), s.Substring(6, 2), s.Substring(8, 2), s.Substring(10, 2));
		}
	}

	/// <summary>
	/// A device's address and class of device, with the class decoded: major (bits 8-12), minor
	/// (bits 2-7) and the nine service classes (bit 13, then bits 16-23).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BTDeviceInfo
	{
		public BTID ID;
		public uint ClassOfDevice;

		public int Major() { return (int)(ClassOfDevice >> 8) & 0x1F; }

		public int Minor() { return (int)(ClassOfDevice >> 2) & 0x3F; }

		/// <summary>
		/// Service class n: 0 limited discoverable, 1 positioning, 2 networking, 3 rendering,
		/// 4 capturing, 5 object transfer, 6 audio, 7 telephony, 8 information.
		/// </summary>
		public bool ServiceClass(int n)
		{
			return (ClassOfDevice & (1u << (n == 0 ? 13 : 15 + n))) != 0;
		}
	}

	/// <summary>
	/// The part that local radios and remote devices share, first in both.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct BTDevice
	{
		internal const int LOCAL = 1;
		internal const int REMOTE = 2;

		public std.wstring iName;
		public std.service_vector iServices;
		private BTDeviceInfo info;
		private int type;

		public BTDeviceInfo Get() { return info; }

		/// <summary>
		/// 1 for a local radio, 2 for a remote device.
		/// </summary>
		public int Type() { return type; }

		/// <summary>
		/// The device offers the service's class.
		/// </summary>
		public bool Operational(BTService* service)
		{
			return offers(service->ServiceClass);
		}

		internal bool offers(params ushort[] classes)
		{
			for (BTService* s = iServices.beg; s < iServices.end; s++)
				if (Array.IndexOf(classes, s->ServiceClass) >= 0) return true;
			return false;
		}

		/// <summary>
		/// Pairs with the PIN; false when the device is out of range or the PIN is wrong.
		/// </summary>
		public bool authenticate(string pin)
		{
			return BluetoothHost.Pair(info.ID.Raw(), pin);
		}

		/// <summary>
		/// Removes the pairing; false when the device was not paired.
		/// </summary>
		public bool deauthenticate()
		{
			return BluetoothHost.Unpair(info.ID.Raw());
		}

		/// <summary>
		/// Reads the device's services into iServices: with cache the services known for it, else
		/// a fresh look-up, which fails for a device out of range.
		/// </summary>
		public bool Services(bool cache, std.error* err)
		{
			BluetoothHost.Device d = BluetoothHost.Find(info.ID.Raw());
			if (d == null || (!cache && !d.InRange)) return BTNetwork.fail(err, "The device cannot be reached.");
			setServices(d.Records);
			return true;
		}

		/// <summary>
		/// Reads the device's details again from the stack.
		/// </summary>
		public bool Update(std.error* err)
		{
			fixed (BTDevice* self = &this)
			{
				if (type == REMOTE)
				{
					BluetoothHost.Device d = BluetoothHost.Find(info.ID.Raw());
					if (d == null) return BTNetwork.fail(err, "The device cannot be reached.");
					((BTRemoteDevice*)self)->set(d);
					return true;
				}
				foreach (BluetoothHost.Radio r in BluetoothHost.Radios())
				{
					if (r.Address != info.ID.Raw()) continue;
					set(r.Name, r.Address, r.Class, LOCAL, null);
					((BTLocalDevice*)self)->iID = r.Id;
					return true;
				}
				return BTNetwork.fail(err, BTNetwork.NO_RADIO);
			}
		}

		internal void set(string name, ulong address, uint cod, int kind, List<BluetoothHost.Record> records)
		{
			iName.assign(name);
			info.ID = new BTID(address);
			info.ClassOfDevice = cod;
			type = kind;
			setServices(records);
		}

		private void setServices(List<BluetoothHost.Record> records)
		{
			iServices.resize(records == null ? 0 : records.Count);
			for (int i = 0; i < iServices.end - iServices.beg; i++) iServices.beg[i].set(records[i]);
		}

		internal void release()
		{
			iName.free();
			iServices.resize(0);
		}
	}

	/// <summary>
	/// A local radio.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	public unsafe struct BTLocalDevice
	{
		public BTDevice dev;
		internal uint iID;

		public BTID ID() { return new BTID(iID); }
	}

	/// <summary>
	/// A remote device with what a device list shows of it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 96)]
	public unsafe struct BTRemoteDevice
	{
		public BTDevice dev;
		private long lastSeen;
		private long lastUsed;
		public bool Authenticated;
		public bool Remembered;
		public bool Connected;

		/// <summary>
		/// DateTime.MinValue when never.
		/// </summary>
		public DateTime LastSeen { get { return new DateTime(lastSeen); } }

		public DateTime LastUsed { get { return new DateTime(lastUsed); } }

		public bool genericHIDService() { return dev.offers(0x1124); }

		public bool a2dpService() { return dev.offers(0x110A, 0x110B); }

		public bool hfpService() { return dev.offers(0x111E, 0x111F); }

		internal void set(BluetoothHost.Device d)
		{
			dev.set(d.Name, d.Address, d.Class, BTDevice.REMOTE, d.Records);
			lastSeen = d.LastSeen.Ticks;
			lastUsed = d.LastUsed.Ticks;
			Authenticated = d.Authenticated;
			Remembered = d.Remembered;
			Connected = d.Connected;
		}
	}

	/// <summary>
	/// One service record; it owns no memory, so it copies by value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public unsafe struct BTService
	{
		private fixed char name[64];
		private fixed char description[128];
		private fixed char protocol[16];
		public int Channel;
		public ushort ServiceClass;

		public static BTService* @new()
		{
			return (BTService*)std.heap.alloc(sizeof(BTService));
		}

		public static void delete(BTService* s)
		{
			std.heap.free(s);
		}

		public string Name { get { fixed (char* p = name) return new string(p); } }

		public string Description { get { fixed (char* p = description) return new string(p); } }

		public string Protocol { get { fixed (char* p = protocol) return new string(p); } }

		internal void set(BluetoothHost.Record r)
		{
			fixed (char* n = name, d = description, p = protocol)
			{
				copy(n, 64, r.Name);
				copy(d, 128, r.Description);
				copy(p, 16, r.Protocol);
			}
			Channel = r.Channel;
			ServiceClass = r.Class;
		}

		private static void copy(char* to, int capacity, string s)
		{
			int n = Math.Min(s.Length, capacity - 1);
			for (int i = 0; i < n; i++) to[i] = s[i];
			to[n] = '\0';
		}
	}
}
