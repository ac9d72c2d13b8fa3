/*
 * Shows a wizard-style dialog that takes a numeric PIN for a Bluetooth device and runs pairing on
 * the PairWork background worker. Its three "pages" are one form whose control groups are shown or
 * hidden: Page1 is PIN entry, Page2 is a marquee progress bar while the worker runs, and Page3
 * shows the result image and message. Next starts the worker with the typed PIN.
 * RunWorkerCompleted turns its bool result into the success or failure page, and after a failure
 * Back returns to PIN entry. PasskeyForm reuses the same controls as a one-page PIN prompt closed
 * with Accept.
 */
using BlueCiuccNET;
using BlueCiuccW32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelveRex
{
	public partial class BTAuth_FORM : Form
	{
		/// <summary>
		/// Looked up in PairWork_RunWorkerCompleted for the "PairSucc" and "PairFail" message
		/// strings, so it must be set before pairing finishes.
		/// </summary>
		protected ResourceManager rm;

		protected unsafe BTDevice* dev;

		private Label LblFinal;

		private Label LblInfo;

		private Button BtnSuccess;

		private ImageList ImagesStatus;

		private PictureBox ImgStatus;

		private Button BtnCancel;

		private Button BtnBack;

		private Button BtnNext;

		private Button BtnAccept;

		private Panel PanDevice;

		private PictureBox ImgDevice;

		private Label LblDevice;

		private Label LblPin;

		private Panel PanButtons;

		private TextBox TxtPin;

		private IContainer components;

		private ProgressBar BarStatus;

		private Label LblStatus;

		/// <summary>
		/// FormClosing checks IsBusy on this worker, so the dialog cannot close while a pairing
		/// attempt is running.
		/// </summary>
		private BackgroundWorker PairWork;

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool AuthenticateDevice(IWin32Window hwnd, BTDevice* Device)
		{
			BTAuth_FORM form = new BTAuth_FORM(Device);
			// True only when the dialog ends with OK. BtnSuccess and BtnAccept both carry
			// DialogResult.OK, and BtnSuccess is enabled only after a successful pairing.
			bool result = form.ShowDialog(hwnd) == DialogResult.OK;
			if (form != null)
			{
				form.Dispose();
			}
			return result;
		}

		public unsafe static string PasskeyDialog(IWin32Window hwnd, BTDevice* Device)
		{
			BTAuth_FORM form = PasskeyForm(Device);
			form.ShowDialog(hwnd);
			// The PIN is read before Dispose, and getPIN gives null unless the dialog ended with
			// OK.
			string result = form.getPIN();
			if (form != null)
			{
				form.Dispose();
			}
			return result;
		}

		public unsafe static BTAuth_FORM PasskeyForm(BTDevice* Device)
		{
			BTAuth_FORM form = new BTAuth_FORM(Device);
			// Hides the wizard navigation so Enter triggers BtnAccept. Accept borrows the success
			// button's image.
			form.BtnBack.Visible = false;
			form.BtnNext.Visible = false;
			form.BtnAccept.Visible = true;
			form.AcceptButton = form.BtnAccept;
			form.BtnAccept.Image = form.BtnSuccess.Image;
			return form;
		}

		public string getPIN()
		{
			// A cancelled or closed dialog yields null, never partial text.
			string result = ((DialogResult == DialogResult.OK) ? TxtPin.Text : null);
			GC.KeepAlive(this);
			return result;
		}

		public void Abort()
		{
			// On a modal form, setting DialogResult requests a close, but FormClosing still
			// refuses it while PairWork is busy.
			DialogResult = DialogResult.Cancel;
		}

		private void Page1([MarshalAs(UnmanagedType.U1)] bool Enable)
		{
			if (Enable)
			{
				BtnNext.Visible = true;
				BtnSuccess.Visible = false;
				// Mirrors TxtPin_TextChanged, so returning to this page with an empty PIN leaves
				// Next disabled.
				BtnNext.Enabled = TxtPin.Text != string.Empty;
				BtnBack.Enabled = false;
				BtnCancel.Enabled = true;
			}
			LblInfo.Visible = Enable;
			LblPin.Visible = Enable;
			TxtPin.Visible = Enable;
			GC.KeepAlive(this);
		}

		private void Page2([MarshalAs(UnmanagedType.U1)] bool Enable)
		{
			if (Enable)
			{
				BtnNext.Visible = true;
				BtnSuccess.Visible = false;
				BtnNext.Enabled = false;
				BtnBack.Enabled = false;
				// Cancel is disabled during pairing together with the FormClosing guard. This
				// keeps the user on the progress page until the worker reports back.
				BtnCancel.Enabled = false;
			}
			// A speed of 0 stops the marquee animation while the bar is hidden.
			BarStatus.MarqueeAnimationSpeed = ((!Enable) ? 0 : 100);
			BarStatus.Visible = Enable;
			LblStatus.Visible = Enable;
			GC.KeepAlive(this);
		}

		private void Page3([MarshalAs(UnmanagedType.U1)] bool Enable, [MarshalAs(UnmanagedType.U1)] bool Success)
		{
			if (Enable)
			{
				BtnNext.Visible = false;
				BtnSuccess.Visible = true;
				// After success only the OK button is usable. After failure it is disabled, and
				// Back and Cancel are enabled for a retry or an exit.
				BtnSuccess.Enabled = Success;
				BtnCancel.Enabled = !Success;
				BtnBack.Enabled = !Success;
				// Index 0 is keyed "button_ok.png" and index 1 "button_cancel.png" in
				// InitializeComponent.
				ImgStatus.Image = ImagesStatus.Images[Success ? 0 : 1];
			}
			ImgStatus.Visible = Enable;
			LblFinal.Visible = Enable;
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelveRex.BTAuth_FORM));
			PanDevice = new System.Windows.Forms.Panel();
			LblDevice = new System.Windows.Forms.Label();
			ImgDevice = new System.Windows.Forms.PictureBox();
			PanButtons = new System.Windows.Forms.Panel();
			BtnAccept = new System.Windows.Forms.Button();
			BtnBack = new System.Windows.Forms.Button();
			BtnNext = new System.Windows.Forms.Button();
			BtnCancel = new System.Windows.Forms.Button();
			BtnSuccess = new System.Windows.Forms.Button();
			LblPin = new System.Windows.Forms.Label();
			TxtPin = new System.Windows.Forms.TextBox();
			BarStatus = new System.Windows.Forms.ProgressBar();
			LblStatus = new System.Windows.Forms.Label();
			PairWork = new System.ComponentModel.BackgroundWorker();
			ImagesStatus = new System.Windows.Forms.ImageList(components);
			ImgStatus = new System.Windows.Forms.PictureBox();
			LblInfo = new System.Windows.Forms.Label();
			LblFinal = new System.Windows.Forms.Label();
			PanDevice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)ImgDevice).BeginInit();
			PanButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)ImgStatus).BeginInit();
			SuspendLayout();
			PanDevice.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(PanDevice, "PanDevice");
			PanDevice.Controls.Add(LblDevice);
			PanDevice.Controls.Add(ImgDevice);
			PanDevice.Name = "PanDevice";
			PanDevice.Paint += new System.Windows.Forms.PaintEventHandler(PanDevice_Paint);
			resources.ApplyResources(LblDevice, "LblDevice");
			LblDevice.Name = "LblDevice";
			resources.ApplyResources(ImgDevice, "ImgDevice");
			ImgDevice.Name = "ImgDevice";
			ImgDevice.TabStop = false;
			PanButtons.Controls.Add(BtnAccept);
			PanButtons.Controls.Add(BtnBack);
			PanButtons.Controls.Add(BtnNext);
			PanButtons.Controls.Add(BtnCancel);
			PanButtons.Controls.Add(BtnSuccess);
			resources.ApplyResources(PanButtons, "PanButtons");
			PanButtons.Name = "PanButtons";
			PanButtons.Paint += new System.Windows.Forms.PaintEventHandler(PanButtons_Paint);
			BtnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(BtnAccept, "BtnAccept");
			BtnAccept.Name = "BtnAccept";
			BtnAccept.UseVisualStyleBackColor = true;
			resources.ApplyResources(BtnBack, "BtnBack");
			BtnBack.Name = "BtnBack";
			BtnBack.UseVisualStyleBackColor = true;
			BtnBack.Click += new System.EventHandler(BtnBack_Click);
			resources.ApplyResources(BtnNext, "BtnNext");
			BtnNext.Name = "BtnNext";
			BtnNext.UseVisualStyleBackColor = true;
			BtnNext.Click += new System.EventHandler(BtnNext_Click);
			BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(BtnCancel, "BtnCancel");
			BtnCancel.Name = "BtnCancel";
			BtnCancel.UseVisualStyleBackColor = true;
			BtnSuccess.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(BtnSuccess, "BtnSuccess");
			BtnSuccess.Name = "BtnSuccess";
			BtnSuccess.UseVisualStyleBackColor = true;
			resources.ApplyResources(LblPin, "LblPin");
			LblPin.Name = "LblPin";
			resources.ApplyResources(TxtPin, "TxtPin");
			TxtPin.Name = "TxtPin";
			TxtPin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TxtPin_KeyPress);
			TxtPin.TextChanged += new System.EventHandler(TxtPin_TextChanged);
			resources.ApplyResources(BarStatus, "BarStatus");
			BarStatus.MarqueeAnimationSpeed = 0;
			BarStatus.Name = "BarStatus";
			BarStatus.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			resources.ApplyResources(LblStatus, "LblStatus");
			LblStatus.Name = "LblStatus";
			PairWork.DoWork += new System.ComponentModel.DoWorkEventHandler(PairWork_DoWork);
			PairWork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(PairWork_RunWorkerCompleted);
			ImagesStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImagesStatus.ImageStream")));
			ImagesStatus.TransparentColor = System.Drawing.Color.Transparent;
			ImagesStatus.Images.SetKeyName(0, "button_ok.png");
			ImagesStatus.Images.SetKeyName(1, "button_cancel.png");
			resources.ApplyResources(ImgStatus, "ImgStatus");
			ImgStatus.Name = "ImgStatus";
			ImgStatus.TabStop = false;
			resources.ApplyResources(LblInfo, "LblInfo");
			LblInfo.Name = "LblInfo";
			resources.ApplyResources(LblFinal, "LblFinal");
			LblFinal.Name = "LblFinal";
			AcceptButton = BtnNext;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(LblFinal);
			Controls.Add(LblInfo);
			Controls.Add(LblStatus);
			Controls.Add(TxtPin);
			Controls.Add(LblPin);
			Controls.Add(PanButtons);
			Controls.Add(PanDevice);
			Controls.Add(ImgStatus);
			Controls.Add(BarStatus);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name = "BTAuth_FORM";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(BTAuth_FORM_FormClosing);
			PanDevice.ResumeLayout(false);
			PanDevice.PerformLayout();
			((System.ComponentModel.ISupportInitialize)ImgDevice).EndInit();
			PanButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)ImgStatus).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private void BTAuth_FORM_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = PairWork.IsBusy;
			GC.KeepAlive(this);
		}

		private void PanDevice_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.Window, e.ClipRectangle);
			if (PanDevice.BackgroundImage != null)
			{
				Image backgroundImage = PanDevice.BackgroundImage;
				// The image is scaled to the panel height and drawn against the right edge. For
				// example, a 200x100 image in a 50-pixel-high panel has aspect 2.0 and width 100,
				// so it is drawn at x = PanDevice.Width - 100.
				double aspect = backgroundImage.Width / (double)backgroundImage.Height;
				int height = PanDevice.Height;
				int width = (int)Math.Round(height * aspect);
				e.Graphics.DrawImage(backgroundImage, PanDevice.Width - width, 0, width, height);
			}
			// Separator line along the bottom pixel row of the header panel.
			e.Graphics.DrawLine(SystemPens.ButtonShadow, 0, (PanDevice.Height - 1), PanDevice.Width, (PanDevice.Height - 1));
			GC.KeepAlive(this);
		}

		private void PanButtons_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
			e.Graphics.DrawLine(SystemPens.ButtonShadow, 0, 0, PanButtons.Width, 0);
			GC.KeepAlive(this);
		}

		private void TxtPin_TextChanged(object sender, EventArgs e)
		{
			BtnNext.Enabled = TxtPin.Text != string.Empty;
			BtnAccept.Enabled = TxtPin.Text != string.Empty;
			GC.KeepAlive(this);
		}

		private void TxtPin_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits 0 to 9 and backspace get through. For example, '7' is typed, while 'a'
			// or '-' is suppressed by marking the key handled.
			e.Handled = (e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b';
			GC.KeepAlive(this);
		}

		private void BtnNext_Click(object sender, EventArgs e)
		{
			Page1(Enable: false);
			// Page2 disables Next before the worker starts, so a second click cannot call
			// RunWorkerAsync while a run is still busy.
			Page2(Enable: true);
			Page3(Enable: false, Success: false);
			// The PIN text is the worker's argument.
			PairWork.RunWorkerAsync(TxtPin.Text);
			GC.KeepAlive(this);
		}

		private void BtnBack_Click(object sender, EventArgs e)
		{
			Page1(Enable: true);
			Page2(Enable: false);
			Page3(Enable: false, Success: false);
			// Selecting the old PIN means the next keystroke replaces it instead of appending.
			TxtPin.Focus();
			TxtPin.SelectAll();
			GC.KeepAlive(this);
		}

		private void PairWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// e.Result must hold a boxed bool from the DoWork handler, otherwise the cast fails.
			bool success = (bool)e.Result;
			Page1(Enable: false);
			Page2(Enable: false);
			Page3(Enable: true, success);
			if (success)
			{
				LblFinal.Text = rm.GetString("PairSucc");
				BtnSuccess.Focus();
			}
			else
			{
				LblFinal.Text = rm.GetString("PairFail");
				BtnBack.Focus();
			}
			GC.KeepAlive(this);
		}

		private void BTAuth_FORM_OnLoad(object sender, EventArgs e)
		{
			// Starts pairing as soon as the form loads, using whatever PIN text is already
			// present.
			BtnNext.PerformClick();
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// base.Dispose sits in finally, so the form is still disposed if ReleaseManaged or
			// ReleaseUnmanaged throws.
			if (disposing)
			{
				try
				{
					ReleaseManaged();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					ReleaseUnmanaged();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
