/*
 * Tests drive the Bluetooth network form through its private controls, each against a fresh host
 * file and settings root set up by Ui.Host. Open builds and shows the form, and Refresh picks a
 * tab, clicks its refresh button and pumps messages until that tab's BackgroundWorker is idle,
 * then returns the filled list. Modal message boxes are answered by registering Ui.OnDialog before
 * the action that raises them, because the box blocks the call until a handler closes it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BlueCiuccW32;
using WelveRex;
using Xunit;

/// <summary>
/// The class is unsafe because tests dereference native pointers such as SelectedDevice and
/// BTService.
/// </summary>
public unsafe class NetworkFormTests
{
	static BTNetwork_FORM Open(bool choose, EDeviceType type, ushort required = 0)
	{
		BTService* s = null;
		// A required value of zero passes a null service, so no service filter applies.
		if (required != 0)
		{
			s = BTService.@new();
			s->ServiceClass = required;
		}
		BTNetwork_FORM f = new BTNetwork_FORM(choose, type, s);
		BTService.delete(s);
		f.Show();
		return f;
	}

	static ListView Refresh(BTNetwork_FORM f, bool local = false)
	{
		Ui.Get<TabControl>(f, "Pages").SelectedTab = Ui.Get<TabPage>(f, local ? "PageLocal" : "PageRemote");
		Ui.Click(f, local ? "LocalRefresh" : "RemoteRefresh");
		BackgroundWorker work = Ui.Get<BackgroundWorker>(f, local ? "LocalWork" : "RemoteWork");
		// Ui.Until pumps messages while waiting, which lets the worker's completion run on the UI
		// thread and fill the list before it is read.
		Ui.Until(() => !work.IsBusy);
		return Ui.Get<ListView>(f, local ? "ListLocal" : "ListRemote");
	}

	static string Status(BTNetwork_FORM f) => Ui.Get<ToolStripStatusLabel>(f, "StatusCount").Text;

	[Fact]
	public void PagesFollowTheDeviceType()
	{
		// Each test calls Ui.Host first, so host data and saved settings never carry over from
		// another test.
		Ui.Host(Ui.Radio + Ui.Devices);
		using (BTNetwork_FORM f = Open(false, EDeviceType.Local))
		{
			TabControl pages = Ui.Get<TabControl>(f, "Pages");
			Assert.Same(Ui.Get<TabPage>(f, "PageLocal"), Assert.Single(pages.TabPages.Cast<object>()));
			Assert.False(Ui.Get<ToolStrip>(f, "ToolUser").Visible);
		}
	}

	[Fact]
	public void RefreshListsDevicesFromInquiryOrCache()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		using (BTNetwork_FORM f = Open(false, EDeviceType.Local | EDeviceType.Remote))
		{
			ListView list = Refresh(f);
			Assert.Equal(2, list.Items.Count);
			ListViewItem headset = list.Items[1]; // sorted by name, "(unnamed)" first
			// Columns 3 to 5 read Yes for the headset because Ui.Devices flags it remembered,
			// authenticated, connected and in range.
			Assert.Equal(new[] { "Headset", "00:0D:44:12:34:56", "0x240404", "Yes", "Yes", "Yes" }, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => headset.SubItems[i].Text));
			Assert.Equal(14, headset.ImageIndex); // audio, headset
			Assert.Equal("Last used: 2026-12-12 09:05", headset.ToolTipText);
			Assert.Equal("(unnamed)", list.Items[0].Text);
			Assert.Equal("2 remote devices", Status(f));

			// Without the cache, the two devices flagged inrange in Ui.Devices are listed; with
			// it, the two flagged remembered are listed, so the unnamed device drops out and
			// Keyboard appears.
			Ui.Get<ToolStripButton>(f, "RemoteCache").Checked = true;
			list = Refresh(f);
			Assert.Equal(new[] { "Headset", "Keyboard" }, new[] { 0, 1 }.Select(i => list.Items[i].Text));
			Assert.Equal("No", list.Items[1].SubItems[5].Text);

			list = Refresh(f, local: true);
			Assert.Equal(new[] { "Test radio", "00:1A:7D:DA:71:13", "0x1C010C", "0x0A0F2201" }, new[] { 0, 1, 2, 3 }.Select(i => list.Items[0].SubItems[i].Text));
			Assert.Equal("1 local radio", Status(f));
		}
	}

	[Fact]
	public void NoRadioShowsTheFailure()
	{
		// The host file has no radio line here, so both refreshes fail; the remote message carries
		// an extra first line that the local one lacks.
		Ui.Host(Ui.Devices);
		using (BTNetwork_FORM f = Open(false, EDeviceType.Local | EDeviceType.Remote))
		{
			string shown = null;
			// The handler must be registered again before each failing action, since OnDialog
			// stops its timer after closing one dialog.
			Ui.OnDialog(box => { shown = Ui.Message(box); box.Close(); });
			Refresh(f);
			Assert.Equal("No Bluetooth hardware is available.\r\nNo Bluetooth radio was found.", shown);
			Ui.OnDialog(box => { shown = Ui.Message(box); box.Close(); });
			Refresh(f, local: true);
			Assert.Equal("No Bluetooth radio was found.", shown);
		}
	}

	[Fact]
	public void ChooserAcceptsTheSelectedDeviceAndCancelClearsIt()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		using (BTNetwork_FORM f = Open(true, EDeviceType.Remote))
		{
			ListView list = Refresh(f);
			Assert.False(Ui.Get<ToolStripButton>(f, "BtnAccept").Enabled);
			list.Items[1].Selected = true;
			Ui.Click(f, "BtnAccept");
			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.Equal("Headset", BlueCiuccNET.@base.toStr(&f.SelectedDevice->iName));
			// Cancel after an accepted choice resets both the result and SelectedDevice.
			Ui.Click(f, "BtnCancel");
			Assert.Equal(DialogResult.Cancel, f.DialogResult);
			Assert.True(f.SelectedDevice == null);
		}
	}

	[Fact]
	public void ARequiredServiceMarksEntriesAndLimitsDoubleClick()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		// Only Keyboard lists a service with this value in Ui.Devices, so it alone gets state
		// image 1 and is the only item a double-click accepts.
		using (BTNetwork_FORM f = Open(true, EDeviceType.Remote, 0x1124))
		{
			Ui.Get<ToolStripButton>(f, "RemoteCache").Checked = true;
			ListView list = Refresh(f);
			Assert.Equal(0, list.Items[0].StateImageIndex);
			Assert.Equal(1, list.Items[1].StateImageIndex);
			list.Items[0].Selected = true;
			// The private handler is invoked by reflection; with the unmarked Headset selected the
			// dialog result stays None.
			Ui.Call(f, "ListViews_DoubleClick", list, EventArgs.Empty);
			Assert.Equal(DialogResult.None, f.DialogResult);
			list.Items[1].Selected = true;
			Ui.Call(f, "ListViews_DoubleClick", list, EventArgs.Empty);
			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.Equal("Keyboard", BlueCiuccNET.@base.toStr(&f.SelectedDevice->iName));
		}
	}

	[Fact]
	public void BrowserOpensTheDetailsOfTheSelectedDevice()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		using (BTNetwork_FORM f = Open(false, EDeviceType.Remote))
		{
			ListView list = Refresh(f);
			list.Items[1].Selected = true;
			string opened = null;
			Ui.OnDialog(d => { opened = d.GetType().Name + " " + d.Text; d.Close(); });
			Ui.Click(f, "RemoteDetails");
			Assert.Equal("BTDevice_FORM Headset", opened);
			Ui.OnDialog(d => { opened = d.Text; d.Close(); });
			Ui.Call(f, "ListViews_DoubleClick", list, EventArgs.Empty);
			Assert.Equal("Headset", opened);
		}
	}

	[Fact]
	public void InquiriesBlockOtherSearchesAcceptAndClose()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		// The test holds the monitor of this private static object for the whole try block, so the
		// inquiry started by RemoteRefresh is still running while the other clicks happen.
		object host = typeof(BTNetwork).Assembly.GetType("BlueCiuccW32.BluetoothHost").GetField("sync", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		using (BTNetwork_FORM f = Open(true, EDeviceType.Local | EDeviceType.Remote))
		{
			string shown = null;
			Monitor.Enter(host);
			try
			{
				Ui.Click(f, "RemoteRefresh");
				Ui.Until(() => @global.btAccessStack()->IsInquiring);
				Ui.OnDialog(box => { shown = Ui.Message(box); box.Close(); });
				Ui.Click(f, "LocalRefresh");
				Assert.StartsWith("Another search", shown);
				Ui.OnDialog(box => { shown = Ui.Message(box); box.Close(); });
				Ui.Click(f, "BtnAccept");
				Assert.StartsWith("Wait until", shown);
				// Clearing shown proves the close attempt raised a new box instead of reusing the
				// text from the Accept attempt.
				shown = null;
				Ui.OnDialog(box => { shown = Ui.Message(box); box.Close(); });
				f.Close();
				Assert.StartsWith("Wait until", shown);
				Assert.True(f.Visible);
			}
			finally
			{
				Monitor.Exit(host);
			}
			// After the lock is released the test waits for the remote worker to finish before the
			// form is disposed.
			Ui.Until(() => !Ui.Get<BackgroundWorker>(f, "RemoteWork").IsBusy);
		}
	}

	[Fact]
	public void ViewsSortAndSettingsAreKept()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		using (BTNetwork_FORM f = Open(false, EDeviceType.Local | EDeviceType.Remote))
		{
			ListView list = Refresh(f);
			Assert.Equal("(unnamed)", list.Items[0].Text);
			// Clicking the name column again reverses the default ascending order, putting Headset
			// first; clicking the address column sorts ascending, and 00:0D:44... comes before
			// 34:C7:31..., so the unnamed device moves to second.
			Ui.Call(f, "ListRemote_ColumnClick", list, new ColumnClickEventArgs(0));
			Assert.Equal("Headset", list.Items[0].Text);
			Ui.Call(f, "ListRemote_ColumnClick", list, new ColumnClickEventArgs(1));
			Assert.Equal("(unnamed)", list.Items[1].Text); // by address, ascending

			Ui.Click(f, "RemoteViewItem4");
			Assert.Equal(View.List, list.View);
			Ui.Get<ToolStripSplitButton>(f, "RemoteView").PerformButtonClick();
			Assert.Equal(View.Tile, list.View);
			Assert.Equal(6, list.Columns.Count);
			Ui.Click(f, "LocalViewItem1");
			Assert.Equal(View.LargeIcon, Ui.Get<ListView>(f, "ListLocal").View);
			Ui.Get<ToolStripButton>(f, "RemoteCache").Checked = true;
			f.Close();
		}
		// No new Ui.Host call precedes this form, so it reads the same settings root, and the view
		// and cache choices saved when the first form closed come back.
		using (BTNetwork_FORM f = Open(false, EDeviceType.Local | EDeviceType.Remote))
		{
			Assert.Equal(View.Tile, Ui.Get<ListView>(f, "ListRemote").View);
			Assert.Equal(View.LargeIcon, Ui.Get<ListView>(f, "ListLocal").View);
			Assert.True(Ui.Get<ToolStripButton>(f, "RemoteCache").Checked);
		}
	}

	[Fact]
	public void ContextMenuCopiesNameAndAddress()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		using (BTNetwork_FORM f = Open(false, EDeviceType.Remote))
		{
			Refresh(f).Items[1].Selected = true;
			Ui.Click(f, "DeviceMenuCopyStr");
			Assert.Equal("Headset", Clipboard.GetText());
			Ui.Click(f, "DeviceMenuCopyInt");
			// The integer form is the decimal value of address 00:0D:44:12:34:56: 13 × 2^32 +
			// 0x44123456 = 55834574848 + 1142043734 = 56976618582.
			Assert.Equal("56976618582", Clipboard.GetText());
			Ui.Click(f, "DeviceMenuCopyHex");
			Assert.Equal("0x000D44123456", Clipboard.GetText());
		}
	}

	[Fact]
	public void LibraryInfoStartsWinsockAndReadsBothAssemblies()
	{
		// This test uses no host file, and each initWSA call is paired with freeWSA.
		Assert.True(LibraryInfo.initWSA());
		Assert.Equal("WelveRex Bluetooth dialogs", LibraryInfo.getFullName());
		Assert.Equal("BlueCiuccNET", LibraryInfo.getBlueCiuccNET_TinyName());
		Assert.Equal(new Version(1, 0, 0, 0), LibraryInfo.getBlueCiuccNET_Version());
		Assert.True(LibraryInfo.freeWSA());
	}
}
