using System;
using System.ComponentModel;
using System.Resources;
using BlueCiuccNET;
using BlueCiuccW32;

namespace WelveRex
{
	public partial class BTAuth_FORM
	{
		/// <summary>
		/// Shows the device's name and class-of-device image and opens the PIN page. The device
		/// stays the caller's.
		/// </summary>
		public unsafe BTAuth_FORM(BTDevice* Device)
		{
			try
			{
				InitializeComponent();
				rm = new ResourceManager("WelveRex.WelveRex", typeof(BTAuth_FORM).Assembly);
				dev = Device;
				BTDeviceInfo info = dev->Get();
				LblDevice.Text = dev->iName.isEmpty() ? rm.GetString("unnamed") : @base.toStr(&dev->iName);
				ImgDevice.Image = CDeviceResx.CODImage(info.Major(), info.Minor(), false);
				Page1(Enable: true);
				Page2(Enable: false);
				Page3(Enable: false, Success: false);
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		private void ReleaseManaged()
		{
			rm?.ReleaseAllResources();
			components?.Dispose();
			ReleaseUnmanaged();
		}

		private unsafe void ReleaseUnmanaged()
		{
			dev = null;
		}

		/// <summary>
		/// Pairs with the PIN passed as the argument; the result is always a bool.
		/// </summary>
		private unsafe void PairWork_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = dev->authenticate((string)e.Argument);
		}
	}
}
