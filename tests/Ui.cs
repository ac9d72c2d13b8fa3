using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BlueCiuccNET;

/// <summary>
/// What the tests share: a Bluetooth host file of their own, their own settings root, private
/// members of the forms, and answers to modal dialogs from inside their message loop.
/// </summary>
static class Ui
{
	public const string Radio = "radio|Test radio|00:1A:7D:DA:71:13|0x1C010C|0x0A0F2201\n";
	public const string Devices =
		"device|Headset|00:0D:44:12:34:56|0x240404|0000|remembered authenticated connected inrange|2026-12-13T18:20|2026-12-12T09:05\n" +
		"service|Headset|Headset audio gateway|RFCOMM|2|0x1108\n" +
		"service|Hands-Free||RFCOMM|10|0x111E\n" +
		"service|Audio Sink|Stereo audio|L2CAP|9|0x110B\n" +
		"device||34:C7:31:8A:00:2F|0x5A020C|1234|inrange||\n" +
		"service|Object Push|OBEX object push|RFCOMM|12|0x1105\n" +
		"device|Keyboard|00:1F:20:AA:BB:CC|0x002540|0000|remembered||\n" +
		"service|Keyboard|Wireless keyboard|L2CAP|17|0x1124\n";

	static int files;

	static Ui()
	{
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\Medieval\\BlueCiuccNET.Tests\\Forms", false);
	}

	/// <summary>
	/// Points the Bluetooth host stand-in at a new file with these lines, and the settings at a new
	/// root of the tests' own.
	/// </summary>
	public static void Host(string lines)
	{
		CRegKey.setRootName("BlueCiuccNET.Tests\\Forms\\" + (++files));
		string path = Path.Combine(Path.GetTempPath(), "blueciucc-test-" + Process.GetCurrentProcess().Id + "-" + files + ".txt");
		File.WriteAllText(path, lines);
		Environment.SetEnvironmentVariable("BLUECIUCC_DEVICES", path);
	}

	/// <summary>
	/// The remote devices, as the layer lists them.
	/// </summary>
	public static unsafe std.remote_vector* Remote(bool cache)
	{
		std.remote_vector* list = std.remote_vector.@new();
		std.error* err = std.error.@new();
		Xunit.Assert.True(BlueCiuccW32.@global.btAccessStack()->RemoteDevices(list, cache, err));
		std.error.delete(err);
		return list;
	}

	public static T Get<T>(object o, string field)
	{
		return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	public static object Call(object o, string method, params object[] args)
	{
		return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
	}

	public static void Click(object form, string item)
	{
		Get<ToolStripItem>(form, item).PerformClick();
	}

	/// <summary>
	/// Pumps messages until the condition holds.
	/// </summary>
	public static void Until(Func<bool> done)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (!done())
		{
			if (w.Elapsed.TotalSeconds > 20) throw new TimeoutException();
			Application.DoEvents();
		}
		Application.DoEvents();
	}

	/// <summary>
	/// Once a modal dialog (form or message box) is up, hands it to answer, which closes it.
	/// </summary>
	public static void OnDialog(Action<Form> answer)
	{
		Timer t = new Timer { Interval = 50 };
		t.Tick += (s, e) =>
		{
			Form f = null;
			foreach (Form open in Application.OpenForms) if (open.Modal && open.Visible) f = open;
			if (f == null) return;
			t.Stop();
			t.Dispose();
			answer(f);
		};
		t.Start();
	}

	/// <summary>
	/// The text of a message box.
	/// </summary>
	public static string Message(Form box)
	{
		FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
		return text == null ? box.Text : (string)text.GetValue(box);
	}
}
