/*
 * Exercises the library and its forms with xUnit facts: class-of-device image lookup and image
 * sizes, registry values under a test root, file-name cleaning, the input box driven through
 * Ui.OnDialog, OBEX file records written as XML, and the list view helpers on a real control. Each
 * fact builds its own objects and checks results only through public calls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BlueCiuccNET;
using WelveRex;
using Xunit;

public class BlueCiuccNETTests
{
	[Fact]
	public void CODImageIndexFollowsTheClassRules()
	{
		Assert.Equal(4, CDeviceResx.CODImageIndex(1, 3)); // laptop
		Assert.Equal(6, CDeviceResx.CODImageIndex(1, 3, 2));
		Assert.Equal(0, CDeviceResx.CODImageIndex(1, 9)); // unknown minor
		Assert.Equal(40, CDeviceResx.CODImageIndex(3, 33)); // LAN ignores the minor
		Assert.Equal(30, CDeviceResx.CODImageIndex(4, 18)); // the case after default
		Assert.Equal(0, CDeviceResx.CODImageIndex(4, 17));
		// 0x13 masked to its low four bits is 3; 0x28 sets two bits, 0x08 and 0x20, while 0x01
		// sets neither and falls back to 0.
		Assert.Equal(34, CDeviceResx.CODImageIndex(5, 0x13)); // low four bits only
		Assert.Equal(37, CDeviceResx.CODImageIndex(6, 0x28)); // first imaging bit wins
		Assert.Equal(0, CDeviceResx.CODImageIndex(6, 0x01));
		Assert.Equal("COD_AUDIO_MINOR_PORTABLE_AUDIO", CDeviceResx.CODImageName(4, 7));
	}

	[Fact]
	public void CODImagesComeFromBothSets()
	{
		// The bool picks the set: true gives 16 by 16 images and false gives 32 by 32, for the COD
		// lookups and the named resources alike.
		Assert.Equal(new Size(16, 16), CDeviceResx.CODImage(2, 3, true).Size);
		Assert.Equal(new Size(32, 32), CDeviceResx.CODBitmap(2, 3, false).Size);
		Assert.Equal(new Size(32, 32), CDeviceResx.resourceImage("COD_LAN_MINOR_UNCLASSIFIED", false).Size);
		Assert.Equal(new Size(16, 16), CDeviceResx.resourceBitmap("COD", true).Size);
		Assert.NotNull(CDeviceResx.CODIcon(1, 1, true));
		// An unknown resource name makes resourceIcon throw rather than return null.
		Assert.Throws<NullReferenceException>(() => CDeviceResx.resourceIcon("NO_SUCH_IMAGE", true));

		// The list is seeded with one bitmap to show that LoadCODImages appends, so the count
		// becomes that one plus 41.
		ImageList il = new ImageList();
		il.Images.Add(new Bitmap(16, 16));
		CDeviceResx.LoadCODImages(il, true);
		Assert.Equal(1 + 41, il.Images.Count);
	}

	[Fact]
	public void RegistryValuesRoundTripUnderTheirOwnRoot()
	{
		// Leading and trailing backslashes are trimmed from the root name, and a name made only of
		// backslashes leaves the previous root in place.
		CRegKey.setRootName("\\BlueCiuccNET.Tests\\");
		Assert.Equal("BlueCiuccNET.Tests", CRegKey.getRootName());
		CRegKey.setRootName("\\\\");
		Assert.Equal("BlueCiuccNET.Tests", CRegKey.getRootName());

		CRegKey root = new CRegKey();
		// The backslashes around the subkey part are trimmed too, so the later GetSubKeyNames
		// checks find Values\Sub under the root.
		CRegKey key = new CRegKey(root, "\\Values\\", "Sub");
		Assert.True(key.setDWord("int", -5));
		// 4000000000 is above int.MaxValue and ulong.MaxValue - 1 is above long.MaxValue, yet both
		// read back unchanged through the unsigned overloads.
		Assert.True(key.setDWord("uint", 4000000000u));
		Assert.True(key.setDWord("bool", true));
		Assert.True(key.setQWord("long", -1L << 40));
		Assert.True(key.setQWord("ulong", ulong.MaxValue - 1));
		Assert.Equal(-5, key.getDWord("int", 0));
		Assert.Equal(4000000000u, key.getDWord("uint", 0u));
		Assert.True(key.getDWord("bool", false));
		Assert.Equal(-1L << 40, key.getQWord("long", 0L));
		Assert.Equal(ulong.MaxValue - 1, key.getQWord("ulong", 0UL));

		Assert.Equal(7, key.getDWord("absent", 7));
		// GetValue returns an int for a DWORD, which fails getQWord's long test, so the default 8
		// comes back.
		Assert.Equal(8L, key.getQWord("int", 8L)); // a DWORD is not a QWORD
		Assert.True(key.getDWord("absent", true));
		Assert.Contains("Values", root.GetSubKeyNames(), StringComparer.OrdinalIgnoreCase);
		Assert.Equal("Sub", Assert.Single(new CRegKey(root, "Values").GetSubKeyNames()), StringComparer.OrdinalIgnoreCase);
		Assert.Equal("Sub", Assert.Single(new CRegKey("BlueCiuccNET.Tests", "Values").GetSubKeyNames()), StringComparer.OrdinalIgnoreCase);

		// A stored View reads back as itself, but 5 and -1 both read back as the default passed.
		CRegKeyBT views = new CRegKeyBT(root, "Values");
		views.setDWord("view", View.Tile);
		Assert.Equal(View.Tile, views.getDWord("view", View.Details));
		views.setDWord("view", 5);
		Assert.Equal(View.Details, views.getDWord("view", View.Details));
		views.setDWord("view", -1);
		Assert.Equal(View.List, views.getDWord("view", View.List));
	}

	[Fact]
	public void FileNamesAreCleanedWithThisPlatformsSeparators()
	{
		// Here both the directory and the volume separator are '/', and only '\0' is invalid in a
		// path: every '/' outside a leading drive becomes the replacement.
		Assert.Equal('/', Path.DirectorySeparatorChar);
		Assert.Equal('/', Path.VolumeSeparatorChar);
		// Both '/' and '\0' become '_', or the given replacement; MakeSureFilename keeps '?' and
		// '*' because neither is invalid here.
		Assert.Equal("_home_a_b", FilesystemUtils.MakeSurePathname("/home/a\0b"));
		Assert.Equal("x-y", FilesystemUtils.MakeSurePathname("x/y", '-'));
		Assert.Null(FilesystemUtils.MakeSurePathname(null));
		Assert.Equal("dir_a?b_c", FilesystemUtils.MakeSureFilename("dir/a?b\0c"));
		Assert.Equal("name*", FilesystemUtils.MakeSureFilename("name*"));
		Assert.Null(FilesystemUtils.MakeSureFilename(null));
	}

	[Fact]
	public void InputBoxGivesTextOnOkAndNullOnCancel()
	{
		// Each OnDialog callback acts on the shown dialog: accept returns the typed text, or ""
		// when there is no default, and cancel returns null even with a default.
		Ui.OnDialog(f => { f.Controls["Txt"].Text = "typed"; ((Button)f.Controls["BtnAccept"]).PerformClick(); });
		Assert.Equal("typed", InputBox.Show("Title", "Prompt", "default"));

		Ui.OnDialog(f => ((Button)f.Controls["BtnAccept"]).PerformClick());
		Assert.Equal("", InputBox.Show("Title", "Prompt"));

		Ui.OnDialog(f => ((Button)f.Controls["BtnCancel"]).PerformClick());
		Assert.Null(InputBox.Show("Title", "Prompt", "default"));

		int plain = 0, wide = 0, label = 0;
		Ui.OnDialog(f => { plain = f.Width; f.Close(); });
		InputBox.Show("Title", "Prompt");
		Ui.OnDialog(f => { wide = f.Width; label = f.Controls["Lbl"].Left; f.Close(); });
		Assert.Null(InputBox.Show("Title", "Prompt", new Bitmap(32, 32)));
		// Compared with the plain box, passing an image widens it by 26 and moves the label to 38;
		// closing the box without a button gives null.
		Assert.Equal(plain + 26, wide);
		Assert.Equal(38, label);
	}

	[Fact]
	public void FileRecordWritesOnlyWhatIsSet()
	{
		// Only properties that were set become attributes; Lang writes as xml:lang, Modified in a
		// compact form ending in Z, and DName as escaped element text.
		OBEXFileRecord folder = new OBEXFileRecord(true) { RName = "docs", Size = 10, Lang = "it", Modified = new DateTime(2026, 12, 1, 10, 20, 30) };
		OBEXFileRecord file = new OBEXFileRecord(false) { RName = "a.txt", DName = "A & B", Owner = "me" };
		Assert.Equal("<folder name=\"docs\" size=\"10\" modified=\"20261201T102030Z\" xml:lang=\"it\" />", Xml(folder));
		Assert.Equal("<file name=\"a.txt\" owner=\"me\">A &amp; B</file>", Xml(file));
		Assert.Equal("A & B", file.DisplayName);

		// Clear empties the record but keeps it a folder, so only an empty name attribute is
		// written.
		folder.Clear();
		Assert.True(folder.isFolder);
		Assert.True(folder.isEmpty);
		Assert.Equal("<folder name=\"\" />", Xml(folder));
	}

	static string Xml(OBEXFileRecord r)
	{
		StringBuilder sb = new StringBuilder();
		// Fragment conformance and no declaration let a lone element be written and compared as a
		// plain string.
		using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
			r.WriteXML(w);
		return sb.ToString();
	}

	[Fact]
	public void ListViewHelpersRunOnARealListView()
	{
		using (ListView lv = new ListView { View = View.Details })
		{
			lv.Columns.Add("A", 50);
			lv.Columns.Add("B", 50);
			ListViewHelper.DoubleBuffer(lv);
			ListViewHelper.SetColumnWidth(lv, 0, 80);
			ListViewHelper.SetHeaderSortImage(lv, 1, false);
			// The helpers only need to run without throwing; afterwards the list view has a
			// handle.
			Assert.True(lv.IsHandleCreated);
		}
	}
}
