using System;
using System.Windows.Forms;
using BlueCiuccW32;
using WelveRex;

/// <summary>
/// A caller's part: starts Winsock, shows the chooser for local and remote devices (requiring the
/// service class given in hex as the argument, e.g. 1108) and prints the chosen device.
/// </summary>
static unsafe class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		if (!LibraryInfo.initWSA())
		{
			Console.Error.WriteLine("Winsock did not start.");
			return 1;
		}
		BTService* required = null;
		if (args.Length > 0)
		{
			required = BTService.@new();
			required->ServiceClass = Convert.ToUInt16(args[0], 16);
		}
		using (BTNetwork_FORM chooser = new BTNetwork_FORM(true, EDeviceType.Local | EDeviceType.Remote, required))
		{
			BTService.delete(required);
			if (chooser.ShowDialog() == DialogResult.OK && chooser.SelectedDevice != null)
			{
				BTDevice* dev = chooser.SelectedDevice;
				Console.WriteLine("Chosen: {0} {1}", BlueCiuccNET.@base.toStr(&dev->iName), dev->Get().ID);
			}
			else Console.WriteLine("No device chosen.");
		}
		LibraryInfo.freeWSA();
		return 0;
	}
}
