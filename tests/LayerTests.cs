/*
 * Exercises the native stack layer directly: radios, remote devices from the cache or from an
 * inquiry, class-of-device decoding, services and pairing. Results land in std vectors and error
 * objects that each test allocates with new and frees with delete. Vector spans from end() and
 * begin() are byte differences, so they are checked against the element sizes pinned by the first
 * test. Failures return false and leave a message in the error object.
 */
using System;
using BlueCiuccW32;
using Xunit;

public unsafe class LayerTests
{
	static BTNetwork* Net => @global.btAccessStack();

	static string Name(BTRemoteDevice* d) => BlueCiuccNET.@base.toStr(&d->dev.iName);

	[Fact]
	public void ElementSizesAreFixed()
	{
		Assert.Equal(64, sizeof(BTLocalDevice));
		Assert.Equal(96, sizeof(BTRemoteDevice));
	}

	[Fact]
	public void RadiosAreListed()
	{
		// The appended record adds a second radio to the default one, so the list should hold two.
		Ui.Host(Ui.Radio + "radio|Second|00:00:00:00:00:01|0x000104|0x00000001\n");
		std.local_vector* list = std.local_vector.@new();
		std.error* err = std.error.@new();
		Assert.True(Net->LocalDevices(list, err));
		// The difference is in bytes, 2 × 64 for two radios, so it depends on the element size
		// fixed above.
		Assert.Equal(2 * 64, list->end() - list->begin());
		Assert.Equal("Test radio", BlueCiuccNET.@base.toStr(&list->first->dev.iName));
		Assert.Equal(0x0A0F2201UL, list->first->ID().Raw());
		Assert.Equal("00:1A:7D:DA:71:13", list->first->dev.Get().ID.ToString());
		Assert.Equal(1, list->first->dev.Type());
		Assert.False(Net->IsInquiring);
		std.local_vector.delete(list);
		std.error.delete(err);
	}

	[Fact]
	public void NoRadioFailsWithAMessage()
	{
		Ui.Host(Ui.Devices);
		std.local_vector* local = std.local_vector.@new();
		std.remote_vector* remote = std.remote_vector.@new();
		std.error* err = std.error.@new();
		Assert.False(Net->LocalDevices(local, err));
		// Here the error object is read as a wide string through a cast; later tests read the same
		// kind of text through the error overload of toStr.
		Assert.Equal("No Bluetooth radio was found.", BlueCiuccNET.@base.toStr((std.wstring*)err));
		Assert.False(Net->RemoteDevices(remote, true, err));
		// A failed remote lookup leaves the vector empty, with begin equal to end.
		Assert.True(remote->begin() == remote->end());
		std.local_vector.delete(local);
		std.remote_vector.delete(remote);
		std.error.delete(err);
	}

	[Fact]
	public void CacheListsRememberedDevicesAndInquiryThoseInRange()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* cached = Ui.Remote(true);
		Assert.Equal(2 * 96, cached->end() - cached->begin());
		Assert.Equal("Headset", Name(cached->first));
		Assert.Equal("Keyboard", Name(cached->first + 1));
		// From the cache only, the second device has never been seen, so LastSeen stays at
		// MinValue. After an inquiry it gets the current time, but its name stays empty.
		Assert.Equal(DateTime.MinValue, cached->first[1].LastSeen);

		std.remote_vector* fresh = Ui.Remote(false);
		Assert.Equal(2 * 96, fresh->end() - fresh->begin());
		Assert.Equal("Headset", Name(fresh->first));
		Assert.True(fresh->first[1].dev.iName.isEmpty());
		Assert.True(fresh->first[1].LastSeen > DateTime.Now.AddMinutes(-1));
		BTRemoteDevice* headset = fresh->first;
		Assert.True(headset->Authenticated && headset->Remembered && headset->Connected);
		Assert.Equal(new DateTime(2026, 12, 12, 9, 5, 0), headset->LastUsed);
		Assert.Equal(0x000D44123456UL, headset->dev.Get().ID.Raw());
		// Type tells a radio, 1, from a remote device, 2.
		Assert.Equal(2, headset->dev.Type());
		std.remote_vector.delete(cached);
		std.remote_vector.delete(fresh);
	}

	[Fact]
	public void ClassOfDeviceDecodes()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		BTDeviceInfo phone = list->first[1].dev.Get(); // 0x5A020C: phone, smart; networking, capturing, object transfer, telephony
		Assert.Equal(2, phone.Major());
		Assert.Equal(3, phone.Minor());
		bool[] classes = new bool[9];
		for (int i = 0; i < 9; i++) classes[i] = phone.ServiceClass(i);
		Assert.Equal(new[] { false, false, true, false, true, true, false, true, false }, classes);
		Assert.True(list->first->dev.Get().ServiceClass(6)); // 0x240404: audio
		std.remote_vector.delete(list);
	}

	[Fact]
	public void ServicesAndWhatTheyOffer()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(true);
		BTRemoteDevice* headset = list->first, keyboard = list->first + 1;
		// Unlike end() and begin(), these fields are BTService pointers, so their difference
		// counts services rather than bytes.
		Assert.Equal(3, headset->dev.iServices.end - headset->dev.iServices.beg);
		BTService* s = headset->dev.iServices.beg;
		Assert.Equal("Headset audio gateway", s->Description);
		Assert.Equal("RFCOMM", s->Protocol);
		Assert.Equal(2, s->Channel);
		Assert.True(headset->a2dpService() && headset->hfpService() && !headset->genericHIDService());
		Assert.True(keyboard->genericHIDService() && !keyboard->a2dpService() && !keyboard->hfpService());

		BTService* wanted = BTService.@new();
		// Operational reports whether a device offers the class set on this probe: the keyboard
		// does and the headset does not.
		wanted->ServiceClass = 0x1124;
		Assert.True(keyboard->dev.Operational(wanted));
		Assert.False(headset->dev.Operational(wanted));
		BTService.delete(wanted);

		std.error* err = std.error.@new();
		Assert.True(keyboard->dev.Services(true, err));
		Assert.Equal(1, keyboard->dev.iServices.end - keyboard->dev.iServices.beg);
		// With the cache off, the lookup must reach the device. The out-of-range keyboard fails
		// and leaves a message in err, while the headset is reachable and succeeds.
		Assert.False(keyboard->dev.Services(false, err)); // out of range
		Assert.Equal("The device cannot be reached.", BlueCiuccNET.@base.toStr(err));
		Assert.True(headset->dev.Services(false, err));
		std.error.delete(err);
		std.remote_vector.delete(list);
	}

	[Fact]
	public void PairingNeedsTheRightPinAndDeauthenticateUnpairs()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		BTDevice* phone = &list->first[1].dev;
		std.error* err = std.error.@new();
		// A wrong PIN fails, and so does unpairing a device that is not paired. The list entry's
		// Authenticated and Remembered flags are checked only after Update has refreshed them.
		Assert.False(phone->authenticate("0000"));
		Assert.False(phone->deauthenticate());
		Assert.True(phone->authenticate("1234"));
		Assert.True(phone->Update(err));
		Assert.True(list->first[1].Authenticated && list->first[1].Remembered);
		Assert.True(phone->deauthenticate());
		Assert.True(phone->Update(err));
		Assert.False(list->first[1].Authenticated || list->first[1].Remembered);
		std.error.delete(err);
		std.remote_vector.delete(list);
	}
}
