/*
 * Checks BTDevice_FORM against a device list taken from the stack: the details and class rows,
 * service lookup and sorting, the copy menus, and pairing actions. Each test opens a form on an
 * element of a remote_vector and reads controls by name. Some tests register a dialog lambda
 * before clicking, so prompts opened by the form are answered in place. Settings such as the
 * service view and the cache toggle must carry from one form to the next, so those tests open a
 * second form on the same list. Every native vector and error object is deleted at the end.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BlueCiuccW32;
using WelveRex;
using Xunit;

public unsafe class DeviceFormTests
{
	/// <summary>
	/// Shows the form without blocking so the test can keep reading its controls; callers dispose
	/// it through using.
	/// </summary>
	static BTDevice_FORM Open(BTDevice* dev, BTDevice_FORM.EDeviceInfo pages = BTDevice_FORM.EDeviceInfo.All)
	{
		BTDevice_FORM f = new BTDevice_FORM(dev, pages);
		f.Show();
		return f;
	}

	/// <summary>
	/// Collects the text of one column across all rows; column 0 is the first cell, not a subitem.
	/// </summary>
	static string[] Column(ListView list, int col)
	{
		string[] all = new string[list.Items.Count];
		for (int i = 0; i < all.Length; i++) all[i] = list.Items[i].SubItems[col].Text;
		return all;
	}

	/// <summary>
	/// Sets the cache toggle, starts a refresh, and then blocks until the background worker is
	/// idle, so any list, status text or error box it produces exists before the caller asserts.
	/// </summary>
	static void Services(BTDevice_FORM f, bool cache)
	{
		Ui.Get<ToolStripButton>(f, "ServCache").Checked = cache;
		Ui.Click(f, "ServRefresh");
		BackgroundWorker work = Ui.Get<BackgroundWorker>(f, "ServWork");
		Ui.Until(() => !work.IsBusy);
	}

	[Fact]
	public void DetailsShowTheDeviceAndItsServiceClasses()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		using (BTDevice_FORM f = Open(&list->first[0].dev))
		{
			ListView info = Ui.Get<ListView>(f, "ListInfo");
			Assert.Equal("Headset", f.Text);
			Assert.Equal(new[] { "Name", "Address", "Class of device", "Connected", "HID", "A2DP", "Hands-free", "Authenticated", "Remembered", "Last seen", "Last used" }, Column(info, 0));
			// Only the first nine values are compared. Last seen comes from the inquiry and
			// changes on every run, and Last used is checked on its own row below.
			Assert.Equal(new[] { "Headset", "00:0D:44:12:34:56", "0x240404", "Yes", "No", "Yes", "Yes", "Yes", "Yes" }, Column(info, 1).Take(9));
			Assert.Equal("2026-12-12 09:05", info.Items[10].SubItems[1].Text);
			ListView cod = Ui.Get<ListView>(f, "ListCOD");
			int[] stars = new int[9];
			// Image index 1 marks a service-class row that is set and 0 one that is clear, across
			// all nine rows.
			for (int i = 0; i < 9; i++) stars[i] = cod.Items[i].ImageIndex;
			Assert.Equal(new[] { 0, 0, 0, 1, 0, 0, 1, 0, 0 }, stars); // rendering, audio
			Assert.False(Ui.Get<ToolStripButton>(f, "BtnAuthenticate").Enabled);
			Assert.True(Ui.Get<ToolStripButton>(f, "BtnDeauthenticate").Enabled);
		}
		using (BTDevice_FORM f = Open(&list->first[1].dev))
			Assert.Equal("(unnamed)", f.Text);

		std.local_vector* radios = std.local_vector.@new();
		std.error* err = std.error.@new();
		@global.btAccessStack()->LocalDevices(radios, err);
		// A local radio opened with only the details page shows a single tab, and its fourth info
		// row holds the radio ID instead of a remote-device row.
		using (BTDevice_FORM f = Open(&radios->first->dev, BTDevice_FORM.EDeviceInfo.hDetails))
		{
			Assert.Equal("Radio ID 0x0A0F2201", Ui.Get<ListView>(f, "ListInfo").Items[3].SubItems[0].Text + " " + Ui.Get<ListView>(f, "ListInfo").Items[3].SubItems[1].Text);
			Assert.Single(Ui.Get<TabControl>(f, "Pages").TabPages.Cast<object>());
		}
		std.local_vector.delete(radios);
		std.error.delete(err);
		std.remote_vector.delete(list);
	}

	[Fact]
	public void ServicesAreLookedUpSortedAndTheirSettingsKept()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(true);
		using (BTDevice_FORM f = Open(&list->first[0].dev))
		{
			ListView serv = Ui.Get<ListView>(f, "ListServ");
			Services(f, false);
			Assert.Equal(new[] { "Audio Sink", "Hands-Free", "Headset" }, Column(serv, 0));
			Assert.Equal(new[] { 11, 8, 8 }, new[] { serv.Items[0].ImageIndex, serv.Items[1].ImageIndex, serv.Items[2].ImageIndex });
			Assert.Equal("3 services", Ui.Get<ToolStripStatusLabel>(f, "StatusCount").Text);
			// Column 3 holds channel numbers. The first click sorts them numerically, so 10 comes
			// after 9 and not before 2 as text order would put it. A second click on the same
			// column reverses the order.
			Ui.Call(f, "ListServ_ColumnClick", serv, new ColumnClickEventArgs(3));
			Assert.Equal(new[] { "2", "9", "10" }, Column(serv, 3));
			Ui.Call(f, "ListServ_ColumnClick", serv, new ColumnClickEventArgs(3));
			Assert.Equal(new[] { "10", "9", "2" }, Column(serv, 3));
			// Switching the service view to List is a setting that the next form opened must keep,
			// as the following block asserts.
			Ui.Click(f, "ServViewItem4");
			Assert.Equal(View.List, serv.View);
			f.Close();
		}
		using (BTDevice_FORM f = Open(&list->first[1].dev))
		{
			Assert.Equal(View.List, Ui.Get<ListView>(f, "ListServ").View);
			Assert.False(Ui.Get<ToolStripButton>(f, "ServCache").Checked);
			string shown = null;
			Ui.OnDialog(box => { shown = Ui.Message(box); box.Close(); });
			Services(f, false); // the keyboard is out of range
			Assert.Equal("The device cannot be reached.", shown);
			// With the cache on, the remembered service list is used, so the out-of-range keyboard
			// still shows one service with no error box.
			Services(f, true);
			Assert.Equal("1 service", Ui.Get<ToolStripStatusLabel>(f, "StatusCount").Text);
			Assert.Equal(4, Ui.Get<ListView>(f, "ListServ").Items[0].ImageIndex);
			f.Close();
		}
		// The cache toggle turned on in the previous form is restored on the next one.
		using (BTDevice_FORM f = Open(&list->first[1].dev))
			Assert.True(Ui.Get<ToolStripButton>(f, "ServCache").Checked);
		std.remote_vector.delete(list);
	}

	[Fact]
	public void CopyMenusCopyRowsNamesValuesClassesAndServices()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(true);
		using (BTDevice_FORM f = Open(&list->first[0].dev))
		{
			Ui.Click(f, "InfoMenuItemA");
			Assert.StartsWith("Name Headset\r\nAddress 00:0D:44:12:34:56\r\n", Clipboard.GetText());
			Ui.Click(f, "InfoMenuItemB");
			Assert.StartsWith("Name\r\nAddress\r\nClass of device\r\n", Clipboard.GetText());
			Ui.Click(f, "InfoMenuItemC");
			Assert.StartsWith("Headset\r\n00:0D:44:12:34:56\r\n0x240404\r\n", Clipboard.GetText());
			// The single-row copy items act on the selected row. Item 1 copies name and value, and
			// item 3 copies the value alone.
			Ui.Get<ListView>(f, "ListInfo").Items[1].Selected = true;
			Ui.Click(f, "InfoMenuItem1");
			Assert.Equal("Address 00:0D:44:12:34:56", Clipboard.GetText());
			Ui.Click(f, "InfoMenuItem3");
			Assert.Equal("00:0D:44:12:34:56", Clipboard.GetText());
			Ui.Click(f, "CapMenuItem1");
			Assert.Equal("Rendering, Audio", Clipboard.GetText());

			ListView serv = Ui.Get<ListView>(f, "ListServ");
			// After the refresh the rows are sorted by name, so row 2 is Headset. Its copy carries
			// the description in parentheses, while the Hands-Free copy below has no parenthesized
			// part.
			serv.Items[2].Selected = true;
			Ui.Click(f, "ServMenuItem0");
			Assert.Equal("Headset (Headset audio gateway) RFCOMM:2", Clipboard.GetText());
			Ui.Click(f, "ServMenuItem4");
			Assert.Equal("2", Clipboard.GetText());
			Ui.Click(f, "ServMenuItem2");
			Assert.Equal("Headset audio gateway", Clipboard.GetText());
			serv.Items[1].Selected = true;
			Ui.Click(f, "ServMenuItem0");
			Assert.Equal("Hands-Free RFCOMM:10", Clipboard.GetText());
		}
		std.remote_vector.delete(list);
	}

	[Fact]
	public void AuthenticateAndDeauthenticateRefreshTheDetails()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		using (BTDevice_FORM f = Open(&list->first[1].dev))
		{
			ListView info = Ui.Get<ListView>(f, "ListInfo");
			// Row 7 is Authenticated. The second device starts unpaired and must read Yes once the
			// lambda has completed the PIN flow and the form has refreshed.
			Assert.Equal("No", info.Items[7].SubItems[1].Text);
			Ui.OnDialog(auth =>
			{
				Ui.Get<TextBox>(auth, "TxtPin").Text = "1234";
				Ui.Get<Button>(auth, "BtnNext").PerformClick();
				Ui.Until(() => Ui.Get<Button>(auth, "BtnSuccess").Visible);
				Ui.Get<Button>(auth, "BtnSuccess").PerformClick();
			});
			Ui.Click(f, "BtnAuthenticate");
			Assert.Equal("Yes", info.Items[7].SubItems[1].Text);

			string asked = null;
			// Answering Yes confirms the removal. The form then refreshes, and row 8, Remembered,
			// reads No.
			Ui.OnDialog(box => { asked = Ui.Message(box); box.DialogResult = DialogResult.Yes; });
			Ui.Click(f, "BtnDeauthenticate");
			Assert.Equal("Remove the pairing with this device?", asked);
			Assert.Equal("No", info.Items[8].SubItems[1].Text);
		}
		std.remote_vector.delete(list);
	}
}
