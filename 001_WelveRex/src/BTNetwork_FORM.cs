using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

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

		private std.ca* err = null;
		private ValsaFenW32.BTDevice* Sel = null;

		private std.cw* DevLoc;
		private std.cx* DevRem;

		private ValsaFenW32.BTService* service;

		private ValsaFenW32.BTNetwork* Net; /*! Singleton! */

		EDeviceType wdt;
		bool choose;

		public BTNetwork_FORM(bool ChooseDevice, EDeviceType DeviceType, ValsaFenW32.BTService* AService)
		{
			Net = ValsaFenW32.@global.btAccessStack();
			wdt = DeviceType;
			choose = ChooseDevice;

			try
			{
				InitializeComponent();

				ToolUser.Visible = choose;

				ValsaFenNET.CDeviceResx.LoadCODImages(CODIcons_SMALL, true);
				ValsaFenNET.CDeviceResx.LoadCODImages(CODIcons_LARGE, false);

				// Pages whose device type flag is absent are removed. The refreshes at the end of
				// the constructor check the same flags.
				if (!hasLocal()) Pages.TabPages.Remove(PageLocal);
				if (!hasRemote()) Pages.TabPages.Remove(PageRemote);

				// State images are attached only when a required service is given, so each entry
				// can be marked as compatible or not.
				if (AService != null) /*< Lista dei compatibili */
				{
					ListLocal.StateImageList = StateImg;
					ListRemote.StateImageList = StateImg;
				}

				std.ca* minm = std.ca.@new();
				// This stays null if the allocation fails.
				err = (minm != null) ? minm : null;

				std.cw* dlocNew = (std.cw*) std.cw.@new();
				// The new container is reset to its default state before it is stored.
				if (dlocNew != null) *dlocNew = default(std.cw);
				DevLoc = dlocNew;
				std.cx* dremNew = (std.cx*) std.cx.@new();
				if (dremNew != null) *dremNew = default(std.cx);
				DevRem = dremNew;

				// OnOff holds the off image at index 0 and the on image at index 1.
				img_n = OnOff.Images[0];
				img_y = OnOff.Images[1];

				if (AService != null)
				{
					ValsaFenW32.BTService* sNew = (ValsaFenW32.BTService*) ValsaFenW32.BTService.@new();
					// If copying the caller's service throws, the new block is deleted here,
					// because the field has not yet taken ownership of it.
					try
					{
						if (sNew != null) *sNew = *AService;
						service = sNew;
					}
					catch
					{
						ValsaFenW32.BTService.delete(sNew);
						throw;
					}
				}

				LSort = new LocalSorter();
				RSort = new RemoteSorter();

				ListLocal.ListViewItemSorter = LSort;
				ListRemote.ListViewItemSorter = RSort;

				if (hasRemote()) RefreshRemoteDevices();
				if (hasLocal()) RefreshLocalDevices();

				// This runs after the lists are filled, so the saved view is applied to the loaded
				// items. The view change does nothing when the saved view equals the designer
				// default.
				OpenConfig();

				ValsaFenNET.ListViewHelper.DoubleBuffer(ListLocal);
				ValsaFenNET.ListViewHelper.DoubleBuffer(ListRemote);

				setStatusText(false, "Ready");
			}
			catch
			{
				// If any step fails, the form is disposed before the exception is rethrown, so a
				// half-built dialog is never left open.
				base.Dispose(true);
				throw;
			}
		}

		public ValsaFenW32.BTDevice* SelectedDevice
		{
			get => Sel;
		}

		protected bool CheckBTHardwareMessage(string extra)
		{
			bool exit = CheckBTHardwareMessage(rm, this.Text, extra);
			GC.KeepAlive(this);
			return exit;
		}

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

		bool isInquiry()
		{
			// An inquiry counts as running while either worker is busy.
			int exit = (LocalWork.IsBusy || RemoteWork.IsBusy) ? 1 : 0;
			GC.KeepAlive(this);
			return exit != 0;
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
			ValsaFenNET.ListViewHelper.SetHeaderSortImage(ListLocal, LSort.ColNo, LSort.isAsc);
			GC.KeepAlive(this);
		}

		void SortIconHeaderRemote()
		{
			ValsaFenNET.ListViewHelper.SetHeaderSortImage(ListRemote, RSort.ColNo, RSort.isAsc);
			GC.KeepAlive(this);
		}

		void SelectedDeviceInfo()
		{
			if(Sel != null)
			{
				BTDevice_FORM dlg = new BTDevice_FORM(Sel, EDeviceInfo.All);
				dlg.ShowDialog(this);
			}
		}

		void ChangeViewLocal(View v)
		{
			if(ListLocal.View != v)
			{
				ListLocal.BeginUpdate();

				ListLocal.View = v;

				// Tile view drops the last column. The Contains check stops the column from being
				// added twice when switching between other views.
				if (v != View.Tile)
				{
					if (!ListLocal.Columns.Contains(LocalColumn4)) 
						ListLocal.Columns.Add(LocalColumn4);
				}
				else ListLocal.Columns.Remove(LocalColumn4);

				// Column 0 is reset to its designer width after every view change.
				ValsaFenNET.ListViewHelper.SetColumnWidth(ListLocal, 0, LocalColumn1.Width);

				if (v == View.Details) SortIconHeaderLocal();
				ValsaFenNET.ListViewHelper.DoubleBuffer(ListLocal);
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

				ValsaFenNET.ListViewHelper.SetColumnWidth(ListRemote, 0, RemoteColumn1.Width);

				if (v == View.Details) SortIconHeaderRemote();
				ValsaFenNET.ListViewHelper.DoubleBuffer(ListRemote);
				ListRemote.EndUpdate();
				Refresh();
			}
		}

		void AddDeviceList(ValsaFenW32.BTLocalDevice* Device)
		{
			string[] cols = new string[4];
			// Only the last column is filled here. The ID is written as eight hex digits, for
			// example 0x0000001A.
			cols[3] = string.Concat("0x", Device->ID().Raw().ToString("X8"));
			ListViewItem LVI = NewLVI(cols, (ValsaFenW32.BTDevice*) Device);
			ListLocal.Items.Add(LVI);
			GC.KeepAlive(this);
		}

		void setStatusText(bool Busy, string Message)
		{
			// A busy state shows image 0 and the ready state shows image 1.
			int imm = Busy ? 0 : 1;

			StatusText.Image = StatusImg.Images[imm];
			// The message is a resource key, not display text.
			StatusText.Text = rm.GetString(Message);
			GC.KeepAlive(this);
		}

		void setStatusCount()
		{
			TabPage active = Pages.SelectedTab;
			uint nmem;

			if (active == PageLocal || active == PageRemote)
			{
				if(active == PageLocal)
				{
					std.cw* MLoc = DevLoc;
					// The item count is the span between end and begin divided by 64. For example,
					// a span of 192 gives 3, which selects the plural string.
					nmem = (MLoc != null) ? (uint)((MLoc->end() - MLoc->begin()) / 64) : 0;

					// The singular resource is used only when the count is exactly 1. Zero uses
					// the plural form.
					StatusCount.Text = string.Format((nmem == 1) ? rm.GetString("DeviceLocCount_1") : rm.GetString("DeviceLocCount_X"), nmem);
				}
				else
				{
					std.cx* MRem = DevRem;
					// Remote entries use a step of 96 instead of 64. For example, a span of 288
					// gives 3.
					nmem = (MRem != null) ? (uint)((MRem->end() - MRem->begin()) / 96) : 0;

					StatusCount.Text = string.Format((nmem == 1) ? rm.GetString("DeviceRemCount_1") : rm.GetString("DeviceRemCount_X"), nmem);
				}
			}
			else StatusCount.Text = active.Text;
			GC.KeepAlive(this);
		}
	}
}
