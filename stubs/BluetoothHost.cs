// Stand-in for the Bluetooth host: the radios of this machine and the devices in range, which
// this machine lacks. It reads them from a text file, the one that the environment variable
// BLUECIUCC_DEVICES names, else bluetooth.txt beside the assembly; a changed path is read anew.
// Pairing state is kept in memory. Lines, fields separated by '|', '#' starts a comment:
//   radio|NAME|ADDRESS|CLASS|ID
//   device|NAME|ADDRESS|CLASS|PIN|FLAGS|LAST SEEN|LAST USED    FLAGS: remembered authenticated connected inrange
//   service|NAME|DESCRIPTION|PROTOCOL|CHANNEL|CLASS             (belongs to the device above it)
// ADDRESS is written as 00:11:22:33:44:55, CLASS and ID in hex (0x...), dates as 2026-12-01T10:00.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BlueCiuccW32
{
	internal static class BluetoothHost
	{
		internal sealed class Radio
		{
			public string Name;
			public ulong Address;
			public uint Class;
			public uint Id;
		}

		internal sealed class Device
		{
			public string Name, Pin;
			public ulong Address;
			public uint Class;
			public bool Remembered, Authenticated, Connected, InRange;
			public DateTime LastSeen, LastUsed;
			public List<Record> Records = new List<Record>();
		}

		internal sealed class Record
		{
			public string Name, Description, Protocol;
			public int Channel;
			public ushort Class;
		}

		private static readonly object sync = new object();
		private static string loaded;
		private static List<Radio> radios;
		private static List<Device> devices;

		public static List<Radio> Radios()
		{
			lock (sync)
			{
				load();
				return new List<Radio>(radios);
			}
		}

		/// <summary>
		/// An inquiry answers the devices in range, now seen; otherwise the remembered ones.
		/// </summary>
		public static List<Device> Devices(bool inquiry)
		{
			lock (sync)
			{
				load();
				List<Device> found = devices.FindAll(d => inquiry ? d.InRange : d.Remembered);
				if (inquiry) found.ForEach(d => d.LastSeen = DateTime.Now);
				return found;
			}
		}

		public static Device Find(ulong address)
		{
			lock (sync)
			{
				load();
				return devices.Find(d => d.Address == address);
			}
		}

		/// <summary>
		/// Pairs a device in range when the PIN is its own.
		/// </summary>
		public static bool Pair(ulong address, string pin)
		{
			lock (sync)
			{
				Device d = Find(address);
				if (d == null || !d.InRange || d.Pin != pin) return false;
				d.Authenticated = d.Remembered = true;
				d.LastUsed = DateTime.Now;
				return true;
			}
		}

		public static bool Unpair(ulong address)
		{
			lock (sync)
			{
				Device d = Find(address);
				if (d == null || !d.Remembered) return false;
				d.Authenticated = d.Remembered = false;
				return true;
			}
		}

		/// <summary>
		/// Reads the file when its path has changed.
		/// </summary>
		private static void load()
		{
			string path = Environment.GetEnvironmentVariable("BLUECIUCC_DEVICES") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bluetooth.txt");
			if (path == loaded) return;
			radios = new List<Radio>();
			devices = new List<Device>();
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
			{
				string[] f = line.Split('#')[0].Split('|');
				switch (f[0].Trim())
				{
					case "radio":
						radios.Add(new Radio { Name = f[1], Address = hex(f[2].Replace(":", "")), Class = (uint)hex(f[3]), Id = (uint)hex(f[4]) });
						break;
					case "device":
						string flags = " " + f[5] + " ";
						devices.Add(new Device
						{
							Name = f[1], Address = hex(f[2].Replace(":", "")), Class = (uint)hex(f[3]), Pin = f[4],
							Remembered = flags.Contains(" remembered "), Authenticated = flags.Contains(" authenticated "),
							Connected = flags.Contains(" connected "), InRange = flags.Contains(" inrange "),
							LastSeen = date(f[6]), LastUsed = date(f[7])
						});
						break;
					case "service":
						devices[devices.Count - 1].Records.Add(new Record { Name = f[1], Description = f[2], Protocol = f[3], Channel = int.Parse(f[4]), Class = (ushort)hex(f[5]) });
						break;
				}
			}
			loaded = path;
		}

		private static ulong hex(string s)
		{
			s = s.Trim();
			return ulong.Parse(s.StartsWith("0x") ? s.Substring(2) : s, NumberStyles.HexNumber);
		}

		private static DateTime date(string s)
		{
			return string.IsNullOrWhiteSpace(s) ? DateTime.MinValue : DateTime.Parse(s, CultureInfo.InvariantCulture);
		}
	}
}
