/*
 * Drives BTAuth_FORM's pairing and passkey dialogs end to end. Each test first registers a lambda
 * that receives the open form, types a PIN and presses buttons. It then calls the static entry
 * point and checks its return value. Values captured inside the lambda are asserted only after
 * that call returns, so the lambda must finish by pressing a button that closes the form.
 */
using System.Windows.Forms;
using BlueCiuccW32;
using WelveRex;
using Xunit;

public unsafe class AuthFormTests
{
	static void Pin(Form auth, string pin)
	{
		Ui.Get<TextBox>(auth, "TxtPin").Text = pin;
	}

	static void Press(Form auth, string button)
	{
		Ui.Get<Button>(auth, button).PerformClick();
	}

	[Fact]
	public void TheRightPinPairs()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		string device = null, final = null;
		bool nextWithoutPin = true, letterRefused = false;
		Ui.OnDialog(auth =>
		{
			device = Ui.Get<Label>(auth, "LblDevice").Text;
			nextWithoutPin = Ui.Get<Button>(auth, "BtnNext").Enabled;
			KeyPressEventArgs letter = new KeyPressEventArgs('a');
			// Calls the key-press handler directly with a letter; Handled coming back true shows
			// that the PIN box refuses non-digits.
			Ui.Call(auth, "TxtPin_KeyPress", null, letter);
			letterRefused = letter.Handled;
			Pin(auth, "1234");
			Press(auth, "BtnNext");
			// The pairing result appears later, so the lambda waits for the success button before
			// it reads the final label.
			Ui.Until(() => Ui.Get<Button>(auth, "BtnSuccess").Visible);
			final = Ui.Get<Label>(auth, "LblFinal").Text;
			Press(auth, "BtnSuccess");
		});
		Assert.True(BTAuth_FORM.AuthenticateDevice(null, &list->first[1].dev));
		Assert.Equal("(unnamed)", device);
		Assert.False(nextWithoutPin);
		Assert.True(letterRefused);
		Assert.Equal("The device is paired.", final);
		std.remote_vector.delete(list);
	}

	[Fact]
	public void AWrongPinFailsAndBackReturnsToThePin()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		string final = null;
		bool pinAgain = false, finish = true;
		Ui.OnDialog(auth =>
		{
			Pin(auth, "9999");
			Press(auth, "BtnNext");
			// On failure the Back button becomes enabled while the success button stays disabled.
			// The lambda captures both states before going back to the PIN page.
			Ui.Until(() => Ui.Get<Button>(auth, "BtnBack").Enabled);
			final = Ui.Get<Label>(auth, "LblFinal").Text;
			finish = Ui.Get<Button>(auth, "BtnSuccess").Enabled;
			Press(auth, "BtnBack");
			pinAgain = Ui.Get<TextBox>(auth, "TxtPin").Visible && Ui.Get<Button>(auth, "BtnNext").Enabled;
			Press(auth, "BtnCancel");
		});
		Assert.False(BTAuth_FORM.AuthenticateDevice(null, &list->first[1].dev));
		Assert.StartsWith("Pairing failed", final);
		Assert.False(finish);
		Assert.True(pinAgain);
		std.remote_vector.delete(list);
	}

	[Fact]
	public void PasskeyGivesTheDigitsOnAcceptAndNullOnCancel()
	{
		Ui.Host(Ui.Radio + Ui.Devices);
		std.remote_vector* list = Ui.Remote(false);
		// Each call needs its own registered lambda. Accept returns the typed digits, and Cancel
		// in the second call makes the same entry point return null.
		Ui.OnDialog(auth => { Pin(auth, "4321"); Press(auth, "BtnAccept"); });
		Assert.Equal("4321", BTAuth_FORM.PasskeyDialog(null, &list->first->dev));
		Ui.OnDialog(auth => { Pin(auth, "4321"); Press(auth, "BtnCancel"); });
		Assert.Null(BTAuth_FORM.PasskeyDialog(null, &list->first->dev));
		std.remote_vector.delete(list);
	}
}
