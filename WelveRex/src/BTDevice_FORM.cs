using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using BlueCiuccNET;
using BlueCiuccW32;

namespace WelveRex
{
	public unsafe partial class BTDevice_FORM
	{
		/// <summary>
		/// Shows the device's details and services, the pages that Info asks for. The device stays
		/// the caller's.
		/// </summary>
		public BTDevice_FORM(BTDevice* Device, EDeviceInfo Info)
		{
			try
			{
				InitializeComponent();
				rm = new ResourceManager("WelveRex.WelveRex", typeof(BTDevice_FORM).Assembly);
				regx = new CRegKeyBT();
				dev = Device;
				type = dev->Type();
				pag = Info;
				SSort = new ServiceSorter();
				ListServ.ListViewItemSorter = SSort;
				// OnOff holds the off image at index 0 and the on image at index 1.
				img_n = OnOff.Images[0];
				img_y = OnOff.Images[1];
				err = std.error.@new();

				if (!hasDetails()) Pages.TabPages.Remove(PageInfo);
				if (!hasServices()) Pages.TabPages.Remove(PageServ);

				Text = DevName();
				FillDetails();
				RefreshServices();
				OpenConfig();
				ListViewHelper.DoubleBuffer(ListServ);
				setStatusText(false, "Ready");
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		private void DeleteUnmanaged()
		{
			std.error.delete(err);
			err = null;
		}

		private void setClipboard(string text)
		{
			Clipboard.SetDataObject(text, true);
		}

		private void InfoRefresh_Click(object sender, EventArgs e)
		{
			if (dev->Update(err)) FillDetails();
			else MessageBox.Show(@base.toStr(err), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			GC.KeepAlive(this);
		}

		private void ServWork_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = dev->Services((bool)e.Argument, err);
		}

		private void RefreshServices()
		{
			ListServ.BeginUpdate();
			ListServ.Items.Clear();
			for (BTService* s = dev->iServices.beg; s < dev->iServices.end; s++)
				ListServ.Items.Add(new ListViewItem(new string[] { s->Name, s->Description, s->Protocol, s->Channel.ToString() }, ServiceIcon(s->ServiceClass)));
			ListServ.EndUpdate();
			setStatusCount();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Rows: name, address, class of device, then the radio's ID for a local radio; for a remote
		/// device connected, HID, A2DP, HFP (rows 4-6, drawn with the on/off images),
		/// authenticated, remembered, last seen and last used. The nine service-class rows star
		/// what the class of device holds.
		/// </summary>
		private void FillDetails()
		{
			BTDeviceInfo info = dev->Get();
			ListInfo.BeginUpdate();
			ListInfo.Items.Clear();
			AddInfo("InfoName", DevName());
			AddInfo("InfoAddress", info.ID.ToString());
			AddInfo("InfoClass", string.Concat("0x", info.ClassOfDevice.ToString("X6")));
			if (type == dtRemote)
			{
				BTRemoteDevice* rd = (BTRemoteDevice*)dev;
				AddInfo("InfoConnected", YesNo(rd->Connected));
				AddInfo("InfoHID", YesNo(rd->genericHIDService()));
				AddInfo("InfoA2DP", YesNo(rd->a2dpService()));
				AddInfo("InfoHFP", YesNo(rd->hfpService()));
				AddInfo("InfoAuthenticated", YesNo(rd->Authenticated));
				AddInfo("InfoRemembered", YesNo(rd->Remembered));
				AddInfo("InfoLastSeen", BTNetwork_FORM.DateText(rd->LastSeen));
				AddInfo("InfoLastUsed", BTNetwork_FORM.DateText(rd->LastUsed));
				BtnAuthenticate.Enabled = !rd->Authenticated;
				BtnDeauthenticate.Enabled = rd->Remembered;
			}
			else
			{
				AddInfo("InfoID", string.Concat("0x", ((BTLocalDevice*)dev)->ID().Raw().ToString("X8")));
				BtnAuthenticate.Enabled = false;
				BtnDeauthenticate.Enabled = false;
			}
			ListInfo.EndUpdate();
			for (int i = 0; i < ListCOD.Items.Count; i++)
				ListCOD.Items[i].ImageIndex = info.ServiceClass(i) ? 1 : 0;
			GC.KeepAlive(this);
		}

		private void AddInfo(string name, string value)
		{
			ListInfo.Items.Add(new ListViewItem(new string[] { rm.GetString(name), value }));
		}

		private string YesNo(bool value)
		{
			return rm.GetString(value ? "Yes" : "No");
		}

		/// <summary>
		/// The SmallIcon/LargeIcon image of a 16-bit service class; 0 for any other.
		/// </summary>
		private static int ServiceIcon(ushort serviceClass)
		{
			switch (serviceClass)
			{
				case 0x1000: case 0x1200: return 1; // service discovery, PnP information
				case 0x1115: return 2; // PAN user
				case 0x1103: return 3; // dial-up networking
				case 0x1124: return 4; // HID
				case 0x1106: return 5; // file transfer
				case 0x1104: case 0x1105: return 6; // sync, object push
				case 0x1101: return 7; // serial port
				case 0x1108: case 0x1112: case 0x111E: case 0x111F: return 8; // headset, hands-free
				case 0x111A: case 0x111B: return 9; // imaging
				case 0x1102: case 0x1116: case 0x1117: return 10; // LAN access, NAP, group network
				case 0x110A: case 0x110B: case 0x110C: case 0x110E: return 11; // audio, remote control
				case 0x1111: return 12; // fax
				default: return 0;
			}
		}
	}
}
