/*
 * Lists the Bluetooth radios and remote devices reported by the shared BTNetwork stack on two
 * pages and, in choose mode, lets the user accept one of them. The constructor allocates native
 * storage for an error and the two device vectors, copies the optional service and fills both
 * lists. The refresh buttons start background workers: their DoWork fills DevLoc or DevRem through
 * Net, and their completion handlers rebuild the lists. Each list item's Tag holds its device's
 * address inside those vectors, and CheckSelected turns the selected item back into Sel.
 * DeleteUnmanaged frees that memory and nulls the pointers, Sel included.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using EDeviceInfo = WelveRex.BTDevice_FORM.EDeviceInfo;

namespace WelveRex
{
	public unsafe partial class BTNetwork_FORM : Form
	{
		protected CRegKeyBT regx = new CRegKeyBT();
		private ResourceManager rm = new ResourceManager("WelveRex.WelveRex", System.Reflection.Assembly.GetExecutingAssembly());

		private LocalSorter LSort;
		private RemoteSorter RSort;

		private Image img_y;
		private Image img_n;

		private std.error* err = null;
		private BlueCiuccW32.BTDevice* Sel = null;

		private std.local_vector* DevLoc;
		private std.remote_vector* DevRem;

		private BlueCiuccW32.BTService* service;

		/// <summary>
		/// Obtained from btAccessStack in the constructor. It is never freed or nulled here.
		/// </summary>
		private BlueCiuccW32.BTNetwork* Net; /*! Singleton! */

		EDeviceType wdt;
		bool choose;

		public BTNetwork_FORM(bool ChooseDevice, EDeviceType DeviceType, BlueCiuccW32.BTService* AService)
		{
			Net = BlueCiuccW32.@global.btAccessStack();
			wdt = DeviceType;
			choose = ChooseDevice;

			try
			{
				InitializeComponent();

				// The Accept/Cancel strip appears only in choose mode.
				ToolUser.Visible = choose;

				BlueCiuccNET.CDeviceResx.LoadCODImages(CODIcons_SMALL, true);
				BlueCiuccNET.CDeviceResx.LoadCODImages(CODIcons_LARGE, false);

				// wdt is a flag set: with Local|Remote both tabs stay, and with Remote alone only
				// the remote page is left.
				if (!hasLocal()) Pages.TabPages.Remove(PageLocal);
				if (!hasRemote()) Pages.TabPages.Remove(PageRemote);

				// State images are shown only when a service is to be checked. NewLVI sets index 1
				// (check) for a compatible device and index 0 (forbidden) otherwise.
				if (AService != null) /*< Lista dei compatibili */
				{
					ListLocal.StateImageList = StateImg;
					ListRemote.StateImageList = StateImg;
				}

				err = std.error.@new();

				std.local_vector* dlocNew = std.local_vector.@new();
				// A fresh vector is reset to its default value before use, and only when the
				// allocation returned memory.
				if (dlocNew != null) *dlocNew = default(std.local_vector);
				DevLoc = dlocNew;
				std.remote_vector* dremNew = std.remote_vector.@new();
				if (dremNew != null) *dremNew = default(std.remote_vector);
				DevRem = dremNew;

				img_n = OnOff.Images[0];
				img_y = OnOff.Images[1];

				// The form keeps its own native copy of the service and frees it in
				// DeleteUnmanaged, so the caller's instance is never freed here. If the copy
				// throws, the new block is deleted before rethrowing.
				if (AService != null)
				{
					BlueCiuccW32.BTService* sNew = BlueCiuccW32.BTService.@new();
					try
					{
						if (sNew != null) *sNew = *AService;
						service = sNew;
					}
					catch
					{
						BlueCiuccW32.BTService.delete(sNew);
						throw;
					}
				}

				LSort = new LocalSorter();
				RSort = new RemoteSorter();

				ListLocal.ListViewItemSorter = LSort;
				ListRemote.ListViewItemSorter = RSort;

				if (hasRemote()) RefreshRemoteDevices();
				if (hasLocal()) RefreshLocalDevices();

				OpenConfig();

				BlueCiuccNET.ListViewHelper.DoubleBuffer(ListLocal);
				BlueCiuccNET.ListViewHelper.DoubleBuffer(ListRemote);

				setStatusText(false, "Ready");
			}
			catch
			{
				// A failure while building the form releases it through the base Dispose and
				// passes the exception on.
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// The pointer refers into DevLoc or DevRem storage. It must be read before the form is
		/// disposed, because DeleteUnmanaged frees that storage. It is null after Cancel or any
		/// close whose result is not OK.
		/// </summary>
		public BlueCiuccW32.BTDevice* SelectedDevice
		{
			get => Sel;
		}

		protected bool CheckBTHardwareMessage(string extra)
		{
			bool exit = CheckBTHardwareMessage(rm, this.Text, extra);
			GC.KeepAlive(this);
			return exit;
		}

		/// <summary>
		/// A null manager makes the three-argument overload load its own strings.
		/// </summary>
		public static bool CheckBTHardwareMessage(string title, string extra)
		{
			return CheckBTHardwareMessage((ResourceManager)null, title, extra);
		}

		protected void AddPage(Control C)
		{
			Pages.Controls.Add(C);
			GC.KeepAlive(this);
		}

		void DeleteManaged()
		{
			(rm as IDisposable)?.Dispose();
			img_y?.Dispose();
			img_n?.Dispose();
			(LSort as IDisposable)?.Dispose();
			(RSort as IDisposable)?.Dispose();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both views default to Details, and the designer already starts in Details, so ChangeView
		/// then does nothing. The cache flag later becomes the remote worker's argument.
		/// </summary>
		void OpenConfig()
		{
			ChangeViewLocal(regx.getDWord("ListviewLocalDevices", View.Details));
			ChangeViewRemote(regx.getDWord("ListviewRemoteDevices", View.Details));
			RemoteCache.Checked = regx.getDWord("CacheRemoteDevices", false);
			GC.KeepAlive(this);
		}

		void SaveConfig()
		{
			regx.setDWord("ListviewLocalDevices", ListLocal.View);
			regx.setDWord("ListviewRemoteDevices", ListRemote.View);
			regx.setDWord("CacheRemoteDevices", RemoteCache.Checked);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// True while either refresh worker runs. Closing, Accept and Cancel are refused while it
		/// is true.
		/// </summary>
		bool isInquiry()
		{
			bool exit = LocalWork.IsBusy || RemoteWork.IsBusy;
			GC.KeepAlive(this);
			return exit;
		}

		bool hasLocal()
		{
			return (wdt & EDeviceType.Local) != 0;
		}

		bool hasRemote()
		{
			return (wdt & EDeviceType.Remote) != 0;
		}

		void SortIconHeaderLocal()
		{
			BlueCiuccNET.ListViewHelper.SetHeaderSortImage(ListLocal, LSort.ColNo, LSort.isAsc);
			GC.KeepAlive(this);
		}

		void SortIconHeaderRemote()
		{
			BlueCiuccNET.ListViewHelper.SetHeaderSortImage(ListRemote, RSort.ColNo, RSort.isAsc);
			GC.KeepAlive(this);
		}

		void SelectedDeviceInfo()
		{
			if(Sel != null)
			{
				using (BTDevice_FORM dlg = new BTDevice_FORM(Sel, EDeviceInfo.All))
					dlg.ShowDialog(this);
			}
		}

		/// <summary>
		/// In Tile view the last column (the hex ID) is dropped from the tiles, and leaving Tile
		/// adds it back at the end, which is where it started. The sort arrow is redrawn only in
		/// Details, the one view that shows headers.
		/// </summary>
		void ChangeViewLocal(View v)
		{
			if(ListLocal.View != v)
			{
				ListLocal.BeginUpdate();

				ListLocal.View = v;

				if (v != View.Tile)
				{
					if (!ListLocal.Columns.Contains(LocalColumn4)) 
						ListLocal.Columns.Add(LocalColumn4);
				}
				else ListLocal.Columns.Remove(LocalColumn4);

				BlueCiuccNET.ListViewHelper.SetColumnWidth(ListLocal, 0, LocalColumn1.Width);

				if (v == View.Details) SortIconHeaderLocal();
				BlueCiuccNET.ListViewHelper.DoubleBuffer(ListLocal);
				ListLocal.EndUpdate();
				Refresh();
			}
		}

		void ChangeViewRemote(View v)
		{
			if(ListRemote.View != v)
			{
				ListRemote.BeginUpdate();

				ListRemote.View = v;

				if (v != View.Tile)
				{
					if (!ListRemote.Columns.Contains(RemoteColumn7))
						ListRemote.Columns.Add(RemoteColumn7);
				}
				else ListRemote.Columns.Remove(RemoteColumn7);

				BlueCiuccNET.ListViewHelper.SetColumnWidth(ListRemote, 0, RemoteColumn1.Width);

				if (v == View.Details) SortIconHeaderRemote();
				BlueCiuccNET.ListViewHelper.DoubleBuffer(ListRemote);
				ListRemote.EndUpdate();
				Refresh();
			}
		}

		void AddDeviceList(BlueCiuccW32.BTLocalDevice* Device)
		{
			string[] cols = new string[4];
			// The address is shown as eight hex digits: a raw value of 0x1A2B becomes
			// "0x00001A2B". NewLVI fills columns 0 to 2.
			cols[3] = string.Concat("0x", Device->ID().Raw().ToString("X8"));
			ListViewItem LVI = NewLVI(cols, (BlueCiuccW32.BTDevice*) Device);
			ListLocal.Items.Add(LVI);
			GC.KeepAlive(this);
		}

		void setStatusText(bool Busy, string Message)
		{
			// Index 0 is the red light (busy) and index 1 is the green light (ready). Message is a
			// resource key, not display text.
			int imm = Busy ? 0 : 1;

			StatusText.Image = StatusImg.Images[imm];
			StatusText.Text = rm.GetString(Message);
			GC.KeepAlive(this);
		}

		void setStatusCount()
		{
			TabPage active = Pages.SelectedTab;
			uint nmem;

			// Any other page added through AddPage shows its own tab text instead of a count.
			if (active == PageLocal || active == PageRemote)
			{
				if(active == PageLocal)
				{
					std.local_vector* MLoc = DevLoc;
					// The item count is the span between end and begin divided by the size of a
					// local device. For example, three devices select the plural string.
					nmem = (MLoc != null) ? (uint)((MLoc->end() - MLoc->begin()) / sizeof(BlueCiuccW32.BTLocalDevice)) : 0;

					StatusCount.Text = string.Format((nmem == 1) ? rm.GetString("DeviceLocCount_1") : rm.GetString("DeviceLocCount_X"), nmem);
				}
				else
				{
					std.remote_vector* MRem = DevRem;
					// Remote entries step by the size of a remote device.
					nmem = (MRem != null) ? (uint)((MRem->end() - MRem->begin()) / sizeof(BlueCiuccW32.BTRemoteDevice)) : 0;

					StatusCount.Text = string.Format((nmem == 1) ? rm.GetString("DeviceRemCount_1") : rm.GetString("DeviceRemCount_X"), nmem);
				}
			}
			else StatusCount.Text = active.Text;
			GC.KeepAlive(this);
		}

		void DeleteUnmanaged()
		{
			// Sel is cleared with the vectors because it points into them.
			std.error.delete(err);
			std.local_vector.delete(DevLoc);
			std.remote_vector.delete(DevRem);
			BlueCiuccW32.BTService.delete(service);
			err = null;
			DevLoc = null;
			DevRem = null;
			service = null;
			Sel = null;
		}

		/// <summary>
		/// Sel follows the selected entry of the page in view; the buttons that need one follow Sel.
		/// </summary>
		void CheckSelected()
		{
			// Any tab other than the local page reads the remote list.
			ListView list = (Pages.SelectedTab == PageLocal) ? ListLocal : ListRemote;
			Sel = (list.SelectedItems.Count > 0) ? (BlueCiuccW32.BTDevice*)(IntPtr)list.SelectedItems[0].Tag : null;
			// The two Details buttons and Accept share one enabled state, so all three work only
			// with a selection.
			LocalDetails.Enabled = RemoteDetails.Enabled = BtnAccept.Enabled = (Sel != null);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Fills the name, address and class of device columns, the class-of-device icon and, with a
		/// required service, the compatible (1) or not (0) state image.
		/// </summary>
		ListViewItem NewLVI(string[] cols, BlueCiuccW32.BTDevice* Device)
		{
			BlueCiuccW32.BTDeviceInfo info = Device->Get();
			cols[0] = Device->iName.isEmpty() ? rm.GetString("unnamed") : BlueCiuccNET.@base.toStr(&Device->iName);
			cols[1] = info.ID.ToString();
			cols[2] = string.Concat("0x", info.ClassOfDevice.ToString("X6"));
			ListViewItem LVI = new ListViewItem(cols, BlueCiuccNET.CDeviceResx.CODImageIndex(info.Major(), info.Minor()));
			// CheckSelected reads this address back. It stays valid only until the vector is
			// refilled or freed.
			LVI.Tag = (IntPtr)Device;
			if (service != null) LVI.StateImageIndex = Device->Operational(service) ? 1 : 0;
			return LVI;
		}

		void AddDeviceList(BlueCiuccW32.BTRemoteDevice* Device)
		{
			// Columns 0 to 2 come from NewLVI. The Yes/No texts are drawn as images by
			// ListRemote_DrawSubItem.
			string[] cols = new string[7];
			cols[3] = rm.GetString(Device->Authenticated ? "Yes" : "No");
			cols[4] = rm.GetString(Device->Remembered ? "Yes" : "No");
			cols[5] = rm.GetString(Device->Connected ? "Yes" : "No");
			cols[6] = DateText(Device->LastSeen);
			ListViewItem LVI = NewLVI(cols, (BlueCiuccW32.BTDevice*)Device);
			LVI.ToolTipText = string.Format(rm.GetString("LastUsed"), DateText(Device->LastUsed));
			ListRemote.Items.Add(LVI);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sortable date text; empty for never.
		/// </summary>
		internal static string DateText(DateTime d)
		{
			return (d == DateTime.MinValue) ? string.Empty : d.ToString("yyyy-MM-dd HH:mm");
		}

		void RefreshLocalDevices()
		{
			ListLocal.BeginUpdate();
			ListLocal.Items.Clear();
			// Walks the vector's contiguous storage one device size at a time. Items.Clear drops
			// the selection, so CheckSelected then resets Sel.
			for (BlueCiuccW32.BTLocalDevice* p = (BlueCiuccW32.BTLocalDevice*)DevLoc->begin(); p < (BlueCiuccW32.BTLocalDevice*)DevLoc->end(); p++)
				AddDeviceList(p);
			ListLocal.EndUpdate();
			CheckSelected();
			setStatusCount();
		}

		void RefreshRemoteDevices()
		{
			ListRemote.BeginUpdate();
			ListRemote.Items.Clear();
			for (BlueCiuccW32.BTRemoteDevice* p = (BlueCiuccW32.BTRemoteDevice*)DevRem->begin(); p < (BlueCiuccW32.BTRemoteDevice*)DevRem->end(); p++)
				AddDeviceList(p);
			ListRemote.EndUpdate();
			CheckSelected();
			setStatusCount();
		}

		void setClipboard(string text)
		{
			// Passing true keeps the text on the clipboard after the application exits.
			Clipboard.SetDataObject(text, true);
		}

		/// <summary>
		/// With no radio, shows the no-hardware message with the extra text and returns true; with a
		/// radio it shows nothing and returns false. A null rm uses the library's own strings.
		/// </summary>
		public static bool CheckBTHardwareMessage(ResourceManager rm, string title, string extra)
		{
			// Uses its own temporary vector and error, freed at once, so it works without any form
			// instance. A failed LocalDevices call counts as no hardware.
			std.local_vector* radios = std.local_vector.@new();
			std.error* e = std.error.@new();
			bool none = !BlueCiuccW32.@global.btAccessStack()->LocalDevices(radios, e);
			std.local_vector.delete(radios);
			std.error.delete(e);
			if (none)
			{
				if (rm == null) rm = new ResourceManager("WelveRex.WelveRex", typeof(BTNetwork_FORM).Assembly);
				MessageBox.Show(string.Format(rm.GetString("NoBTHardware"), extra), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return none;
		}

		private void LocalWork_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Runs on a worker thread. It fills DevLoc and err, which the completion handler reads
			// on the UI thread after unboxing the bool result.
			e.Result = Net->LocalDevices(DevLoc, err);
		}

		private void RemoteWork_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The argument is the cache toggle's state when Refresh was clicked.
			e.Result = Net->RemoteDevices(DevRem, (bool)e.Argument, err);
		}

		/// <summary>
		/// In the details view the authenticated, remembered and connected columns show the on/off
		/// image of their Yes/No text.
		/// </summary>
		private void ListRemote_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = e.ColumnIndex < 3 || e.ColumnIndex > 5;
			if (!e.DrawDefault)
			{
				bool selected = (e.ItemState & ListViewItemStates.Selected) != 0;
				e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
				// Only text equal to the localized Yes gets the on image; anything else gets off.
				// The image sits 3 pixels from the left and is centred vertically: in a 20-pixel
				// cell, a 16-pixel image is drawn 2 pixels down.
				Image image = (e.SubItem.Text == rm.GetString("Yes")) ? img_y : img_n;
				e.Graphics.DrawImage(image, e.Bounds.X + 3, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
			}
			GC.KeepAlive(this);
		}

		private void DeviceMenuCopyStr_Click(object sender, EventArgs e)
		{
			BlueCiuccW32.BTDevice* Sel = this.Sel;
			if (Sel != null) setClipboard(BlueCiuccNET.@base.toStr(&Sel->iName));
			GC.KeepAlive(this);
		}
	}
}
