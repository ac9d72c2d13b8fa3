/*
 * Modal dialog that asks for one line of text, with an optional image docked on the left. All
 * static Show overloads funnel into the five-argument one. It builds the form, applies any
 * non-null title, prompt, default text and image over the designer defaults, shows it and disposes
 * it. It returns the typed text on OK and null on cancel or close.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BlueCiuccNET
{
    public class InputBox : Form
    {
        private System.ComponentModel.Container components;
        private PictureBox Img;
        private Label Lbl;
        private TextBox Txt;
        private Button BtnAccept;
        private Button BtnCancel;

        public static string Show(IWin32Window owner, string title, string prompt, string default_text, System.Drawing.Image img)
        {
            using (InputBox ib = new InputBox())
            {
                if (img != null) ib.setImage(img);
                if (title != null) ib.Text = title;
                if (prompt != null) ib.Lbl.Text = prompt;
                if (default_text != null) ib.Txt.Text = default_text;
                if (ib.ShowDialog(owner) == DialogResult.OK) return ib.Txt.Text; else return null;
            }
        }

        public static string Show(IWin32Window owner, string title, string prompt, string default_text)
        {
            return Show(owner, title, prompt, default_text, null);
        }

        public static string Show(IWin32Window owner, string title, string prompt, System.Drawing.Image img)
        {
            return Show(owner, title, prompt, null, img);
        }

        public static string Show(IWin32Window owner, string title, string prompt)
        {
            return Show(owner, title, prompt, null, null);
        }

        public static string Show(string title, string prompt, string default_text, System.Drawing.Image img)
        {
            return Show(null, title, prompt, default_text, img);
        }

        public static string Show(string title, string prompt, string default_text)
        {
            return Show(null, title, prompt, default_text, null);
        }

        public static string Show(string title, string prompt, System.Drawing.Image img)
        {
            return Show(null, title, prompt, null, img);
        }

        public static string Show(string title, string prompt)
        {
            return Show(null, title, prompt, null, null);
        }

        /// <summary>
        /// If InitializeComponent throws, the partly built form is disposed before the exception
        /// leaves the constructor.
        /// </summary>
        protected InputBox()
        {
            bool completed = false;

            try
            {
                InitializeComponent();
                completed = true;
            }
            finally
            {
                if (!completed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Widens the form and shifts the label, text box and buttons right, so the picture box,
        /// sized to the image width plus 6, fits beside them. With a 32-pixel image the box is 38
        /// wide; since the label starts at x 12, everything moves 26 pixels and the form grows by
        /// 26.
        /// </summary>
        protected void setImage(System.Drawing.Image AnImage)
        {
            int imwd = AnImage.Width + 6;
            Img.Image = AnImage;
            Img.Width = imwd;
            int wd = imwd - Lbl.Location.X;
            Size = new Size(Size.Width + wd, Size.Height);
            Lbl.Location = new Point(Lbl.Location.X + wd, Lbl.Location.Y);
            Txt.Location = new Point(Txt.Location.X + wd, Txt.Location.Y);
            BtnAccept.Location = new Point(BtnAccept.Location.X + wd, BtnAccept.Location.Y);
            BtnCancel.Location = new Point(BtnCancel.Location.X + wd, BtnCancel.Location.Y);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Enter triggers BtnAccept and Escape triggers BtnCancel through AcceptButton and
        /// CancelButton. The picture box starts 1 pixel wide, so without setImage it takes almost
        /// no room.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(InputBox));
            this.Lbl = new System.Windows.Forms.Label();
            this.Txt = new System.Windows.Forms.TextBox();
            this.BtnAccept = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.Img = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.Img).BeginInit();
            this.SuspendLayout();
            //
            // Lbl
            //
            this.Lbl.AutoSize = true;
            this.Lbl.Location = new System.Drawing.Point(12, 9);
            this.Lbl.Name = "Lbl";
            this.Lbl.Size = new System.Drawing.Size(0, 13);
            this.Lbl.TabIndex = 0;
            this.Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Txt
            //
            this.Txt.Location = new System.Drawing.Point(12, 25);
            this.Txt.Name = "Txt";
            this.Txt.Size = new System.Drawing.Size(280, 20);
            this.Txt.TabIndex = 1;
            //
            // BtnAccept
            //
            this.BtnAccept.Image = (System.Drawing.Image)res.GetObject("BtnAccept.Image");
            this.BtnAccept.Location = new System.Drawing.Point(136, 51);
            this.BtnAccept.Name = "BtnAccept";
            this.BtnAccept.Size = new System.Drawing.Size(75, 23);
            this.BtnAccept.TabIndex = 2;
            this.BtnAccept.UseVisualStyleBackColor = true;
            this.BtnAccept.Click += new System.EventHandler(this.BtnAccept_Click);
            //
            // BtnCancel
            //
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Image = (System.Drawing.Image)res.GetObject("BtnCancel.Image");
            this.BtnCancel.Location = new System.Drawing.Point(217, 51);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            //
            // Img
            //
            this.Img.Dock = System.Windows.Forms.DockStyle.Left;
            this.Img.Location = new System.Drawing.Point(0, 0);
            this.Img.Name = "Img";
            this.Img.Size = new System.Drawing.Size(1, 84);
            this.Img.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Img.TabIndex = 4;
            this.Img.TabStop = false;
            //
            // InputBox
            //
            this.AcceptButton = this.BtnAccept;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(304, 84);
            this.Controls.Add(this.Img);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnAccept);
            this.Controls.Add(this.Txt);
            this.Controls.Add(this.Lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = (System.Drawing.Icon)res.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)this.Img).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void BtnAccept_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, which ends ShowDialog in Show with
            // OK.
            DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The managed path releases the components container and then the base form, and the
        /// finally runs the base even if that fails. The finalizer path only calls the base.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
