using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelveRex
{
	unsafe partial class BTNetwork_FORM
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DeleteManaged();
					DeleteUnmanaged();

					if (components != null)
					{
						components.Dispose();
					}

					GC.KeepAlive(this);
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
					DeleteUnmanaged();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BTNetwork_FORM));
			CODIcons_LARGE = new System.Windows.Forms.ImageList(this.components);
			CODIcons_SMALL = new System.Windows.Forms.ImageList(this.components);
			ToolUser = new System.Windows.Forms.ToolStrip();
			BtnCancel = new System.Windows.Forms.ToolStripButton();
			BtnAccept = new System.Windows.Forms.ToolStripButton();
			Pages = new System.Windows.Forms.TabControl();
			PageRemote = new System.Windows.Forms.TabPage();
			ListRemote = new System.Windows.Forms.ListView();
			RemoteColumn1 = new System.Windows.Forms.ColumnHeader();
			RemoteColumn2 = new System.Windows.Forms.ColumnHeader();
			RemoteColumn3 = new System.Windows.Forms.ColumnHeader();
			RemoteColumn4 = new System.Windows.Forms.ColumnHeader();
			RemoteColumn5 = new System.Windows.Forms.ColumnHeader();
			RemoteColumn6 = new System.Windows.Forms.ColumnHeader();
			RemoteColumn7 = new System.Windows.Forms.ColumnHeader();
			DeviceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			DeviceMenuDetails = new System.Windows.Forms.ToolStripMenuItem();
			DeviceMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			DeviceMenuCopyStr = new System.Windows.Forms.ToolStripMenuItem();
			DeviceMenuCopyInt = new System.Windows.Forms.ToolStripMenuItem();
			DeviceMenuCopyHex = new System.Windows.Forms.ToolStripMenuItem();
			ToolRemote = new System.Windows.Forms.ToolStrip();
			RemoteDetails = new System.Windows.Forms.ToolStripButton();
			RemoteView = new System.Windows.Forms.ToolStripSplitButton();
			RemoteViewItem1 = new System.Windows.Forms.ToolStripMenuItem();
			RemoteViewItem2 = new System.Windows.Forms.ToolStripMenuItem();
			RemoteViewItem3 = new System.Windows.Forms.ToolStripMenuItem();
			RemoteViewItem4 = new System.Windows.Forms.ToolStripMenuItem();
			RemoteViewItem5 = new System.Windows.Forms.ToolStripMenuItem();
			RemoteSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			RemoteRefresh = new System.Windows.Forms.ToolStripButton();
			RemoteCache = new System.Windows.Forms.ToolStripButton();
			PageLocal = new System.Windows.Forms.TabPage();
			ListLocal = new System.Windows.Forms.ListView();
			LocalColumn1 = new System.Windows.Forms.ColumnHeader();
			LocalColumn2 = new System.Windows.Forms.ColumnHeader();
			LocalColumn3 = new System.Windows.Forms.ColumnHeader();
			LocalColumn4 = new System.Windows.Forms.ColumnHeader();
			ToolLocal = new System.Windows.Forms.ToolStrip();
			LocalDetails = new System.Windows.Forms.ToolStripButton();
			LocalView = new System.Windows.Forms.ToolStripSplitButton();
			LocalViewItem1 = new System.Windows.Forms.ToolStripMenuItem();
			LocalViewItem2 = new System.Windows.Forms.ToolStripMenuItem();
			LocalViewItem3 = new System.Windows.Forms.ToolStripMenuItem();
			LocalViewItem4 = new System.Windows.Forms.ToolStripMenuItem();
			LocalViewItem5 = new System.Windows.Forms.ToolStripMenuItem();
			LocalSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			LocalRefresh = new System.Windows.Forms.ToolStripButton();
			LocalWork = new System.ComponentModel.BackgroundWorker();
			RemoteWork = new System.ComponentModel.BackgroundWorker();
			StatusImg = new System.Windows.Forms.ImageList(this.components);
			StateImg = new System.Windows.Forms.ImageList(this.components);
			Statusbar = new System.Windows.Forms.StatusStrip();
			StatusCount = new System.Windows.Forms.ToolStripStatusLabel();
			StatusText = new System.Windows.Forms.ToolStripStatusLabel();
			StatusProgress = new System.Windows.Forms.ToolStripProgressBar();
			OnOff = new System.Windows.Forms.ImageList(this.components);
			ToolUser.SuspendLayout();
			Pages.SuspendLayout();
			PageRemote.SuspendLayout();
			DeviceMenu.SuspendLayout();
			ToolRemote.SuspendLayout();
			PageLocal.SuspendLayout();
			ToolLocal.SuspendLayout();
			Statusbar.SuspendLayout();
			SuspendLayout();
			// 
			// CODIcons_LARGE
			// 
			CODIcons_LARGE.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(CODIcons_LARGE, "CODIcons_LARGE");
			CODIcons_LARGE.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// CODIcons_SMALL
			// 
			CODIcons_SMALL.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(CODIcons_SMALL, "CODIcons_SMALL");
			CODIcons_SMALL.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ToolUser
			// 
			resources.ApplyResources(ToolUser, "ToolUser");
			ToolUser.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			ToolUser.Items.AddRange(new ToolStripItem[] { BtnCancel, BtnAccept });
			ToolUser.Name = "ToolUser";
			ToolUser.ShowItemToolTips = false;
			// 
			// BtnCancel
			// 
			BtnCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(BtnCancel, "BtnCancel");
			BtnCancel.Name = "BtnCancel";
			BtnCancel.Click += BtnCancel_Click;
			// 
			// BtnAccept
			// 
			BtnAccept.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(BtnAccept, "BtnAccept");
			BtnAccept.Name = "BtnAccept";
			BtnAccept.Click += BtnAccept_Click;
			// 
			// Pages
			// 
			Pages.Controls.Add(PageRemote);
			Pages.Controls.Add(PageLocal);
			resources.ApplyResources(Pages, "Pages");
			Pages.Name = "Pages";
			Pages.SelectedIndex = 0;
			Pages.Selected += Pages_Selected;
			// 
			// PageRemote
			// 
			PageRemote.Controls.Add(ListRemote);
			PageRemote.Controls.Add(ToolRemote);
			resources.ApplyResources(PageRemote, "PageRemote");
			PageRemote.Name = "PageRemote";
			PageRemote.UseVisualStyleBackColor = true;
			// 
			// ListRemote
			// 
			ListRemote.Columns.AddRange(new ColumnHeader[] { RemoteColumn1, RemoteColumn2, RemoteColumn3, RemoteColumn4, RemoteColumn5, RemoteColumn6, RemoteColumn7 });
			ListRemote.ContextMenuStrip = DeviceMenu;
			resources.ApplyResources(ListRemote, "ListRemote");
			ListRemote.FullRowSelect = true;
			ListRemote.LargeImageList = CODIcons_LARGE;
			ListRemote.MultiSelect = false;
			ListRemote.Name = "ListRemote";
			ListRemote.OwnerDraw = true;
			ListRemote.ShowGroups = false;
			ListRemote.ShowItemToolTips = true;
			ListRemote.SmallImageList = CODIcons_SMALL;
			ListRemote.UseCompatibleStateImageBehavior = false;
			ListRemote.View = System.Windows.Forms.View.Details;
			ListRemote.DrawItem += ListRemote_DrawItem;
			ListRemote.DoubleClick += ListViews_DoubleClick;
			ListRemote.SelectedIndexChanged += ListViews_SelectedIndexChanged;
			ListRemote.DrawSubItem += ListRemote_DrawSubItem;
			ListRemote.ColumnClick += ListRemote_ColumnClick;
			ListRemote.DrawColumnHeader += ListRemote_DrawColumnHeader;
			ListRemote.Leave += ListViews_Leave;
			// 
			// RemoteColumn1
			// 
			resources.ApplyResources(RemoteColumn1, "RemoteColumn1");
			// 
			// RemoteColumn2
			// 
			resources.ApplyResources(RemoteColumn2, "RemoteColumn2");
			// 
			// RemoteColumn3
			// 
			resources.ApplyResources(RemoteColumn3, "RemoteColumn3");
			// 
			// RemoteColumn4
			// 
			resources.ApplyResources(RemoteColumn4, "RemoteColumn4");
			// 
			// RemoteColumn5
			// 
			resources.ApplyResources(RemoteColumn5, "RemoteColumn5");
			// 
			// RemoteColumn6
			// 
			resources.ApplyResources(RemoteColumn6, "RemoteColumn6");
			// 
			// RemoteColumn7
			// 
			resources.ApplyResources(RemoteColumn7, "RemoteColumn7");
			// 
			// DeviceMenu
			// 
			DeviceMenu.Items.AddRange(new ToolStripItem[] { DeviceMenuDetails, DeviceMenuSeparator1, DeviceMenuCopyStr, DeviceMenuCopyInt, DeviceMenuCopyHex });
			DeviceMenu.Name = "DeviceMenu";
			resources.ApplyResources(DeviceMenu, "DeviceMenu");
			DeviceMenu.Opening += DeviceMenu_Opening;
			// 
			// DeviceMenuDetails
			// 
			DeviceMenuDetails.Name = "DeviceMenuDetails";
			resources.ApplyResources(DeviceMenuDetails, "DeviceMenuDetails");
			DeviceMenuDetails.Click += DeviceMenuDetails_Click;
			// 
			// DeviceMenuSeparator1
			// 
			DeviceMenuSeparator1.Name = "DeviceMenuSeparator1";
			resources.ApplyResources(DeviceMenuSeparator1, "DeviceMenuSeparator1");
			// 
			// DeviceMenuCopyStr
			// 
			DeviceMenuCopyStr.Name = "DeviceMenuCopyStr";
			resources.ApplyResources(DeviceMenuCopyStr, "DeviceMenuCopyStr");
			DeviceMenuCopyStr.Click += DeviceMenuCopyStr_Click;
			// 
			// DeviceMenuCopyInt
			// 
			DeviceMenuCopyInt.Name = "DeviceMenuCopyInt";
			resources.ApplyResources(DeviceMenuCopyInt, "DeviceMenuCopyInt");
			DeviceMenuCopyInt.Click += DeviceMenuCopyInt_Click;
			// 
			// DeviceMenuCopyHex
			// 
			DeviceMenuCopyHex.Name = "DeviceMenuCopyHex";
			resources.ApplyResources(DeviceMenuCopyHex, "DeviceMenuCopyHex");
			DeviceMenuCopyHex.Click += DeviceMenuCopyHex_Click;
			// 
			// ToolRemote
			// 
			ToolRemote.Items.AddRange(new ToolStripItem[] { RemoteDetails, RemoteRefresh, RemoteSeparator2, RemoteCache, RemoteView });
			resources.ApplyResources(ToolRemote, "ToolRemote");
			ToolRemote.Name = "ToolRemote";
			// 
			// RemoteDetails
			// 
			resources.ApplyResources(RemoteDetails, "RemoteDetails");
			RemoteDetails.Name = "RemoteDetails";
			RemoteDetails.Click += DeviceDetails_Click;
			// 
			// RemoteView
			// 
			RemoteView.DropDownItems.AddRange(new ToolStripItem[] { RemoteViewItem1, RemoteViewItem2, RemoteViewItem3, RemoteViewItem4, RemoteViewItem5 });
			resources.ApplyResources(RemoteView, "RemoteView");
			RemoteView.Name = "RemoteView";
			RemoteView.ButtonClick += RemoteView_ButtonClick;
			RemoteView.DropDownOpening += RemoteView_DropDownOpening;
			// 
			// RemoteViewItem1
			// 
			resources.ApplyResources(RemoteViewItem1, "RemoteViewItem1");
			RemoteViewItem1.Name = "RemoteViewItem1";
			RemoteViewItem1.Click += RemoteViewItem1_Click;
			// 
			// RemoteViewItem2
			// 
			resources.ApplyResources(RemoteViewItem2, "RemoteViewItem2");
			RemoteViewItem2.Name = "RemoteViewItem2";
			RemoteViewItem2.Click += RemoteViewItem2_Click;
			// 
			// RemoteViewItem3
			// 
			resources.ApplyResources(RemoteViewItem3, "RemoteViewItem3");
			RemoteViewItem3.Name = "RemoteViewItem3";
			RemoteViewItem3.Click += RemoteViewItem3_Click;
			// 
			// RemoteViewItem4
			// 
			resources.ApplyResources(RemoteViewItem4, "RemoteViewItem4");
			RemoteViewItem4.Name = "RemoteViewItem4";
			RemoteViewItem4.Click += RemoteViewItem4_Click;
			// 
			// RemoteViewItem5
			// 
			resources.ApplyResources(RemoteViewItem5, "RemoteViewItem5");
			RemoteViewItem5.Name = "RemoteViewItem5";
			RemoteViewItem5.Click += RemoteViewItem5_Click;
			// 
			// RemoteSeparator2
			// 
			RemoteSeparator2.Name = "RemoteSeparator2";
			resources.ApplyResources(RemoteSeparator2, "RemoteSeparator2");
			// 
			// RemoteRefresh
			// 
			resources.ApplyResources(RemoteRefresh, "RemoteRefresh");
			RemoteRefresh.Name = "RemoteRefresh";
			RemoteRefresh.Click += RemoteRefresh_Click;
			// 
			// RemoteCache
			// 
			RemoteCache.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			RemoteCache.CheckOnClick = true;
			resources.ApplyResources(RemoteCache, "RemoteCache");
			RemoteCache.Name = "RemoteCache";
			// 
			// PageLocal
			// 
			PageLocal.Controls.Add(ListLocal);
			PageLocal.Controls.Add(ToolLocal);
			resources.ApplyResources(PageLocal, "PageLocal");
			PageLocal.Name = "PageLocal";
			PageLocal.UseVisualStyleBackColor = true;
			// 
			// ListLocal
			// 
			ListLocal.Columns.AddRange(new ColumnHeader[] { LocalColumn1, LocalColumn2, LocalColumn3, LocalColumn4 });
			ListLocal.ContextMenuStrip = DeviceMenu;
			resources.ApplyResources(ListLocal, "ListLocal");
			ListLocal.FullRowSelect = true;
			ListLocal.LargeImageList = CODIcons_LARGE;
			ListLocal.MultiSelect = false;
			ListLocal.Name = "ListLocal";
			ListLocal.OwnerDraw = true;
			ListLocal.ShowGroups = false;
			ListLocal.ShowItemToolTips = true;
			ListLocal.SmallImageList = CODIcons_SMALL;
			ListLocal.UseCompatibleStateImageBehavior = false;
			ListLocal.View = System.Windows.Forms.View.Details;
			ListLocal.DrawItem += ListLocal_DrawItem;
			ListLocal.DoubleClick += ListViews_DoubleClick;
			ListLocal.SelectedIndexChanged += ListViews_SelectedIndexChanged;
			ListLocal.DrawSubItem += ListLocal_DrawSubItem;
			ListLocal.ColumnClick += ListLocal_ColumnClick;
			ListLocal.DrawColumnHeader += ListLocal_DrawColumnHeader;
			ListLocal.Leave += ListViews_Leave;
			// 
			// LocalColumn1
			// 
			resources.ApplyResources(LocalColumn1, "LocalColumn1");
			// 
			// LocalColumn2
			// 
			resources.ApplyResources(LocalColumn2, "LocalColumn2");
			// 
			// LocalColumn3
			// 
			resources.ApplyResources(LocalColumn3, "LocalColumn3");
			// 
			// LocalColumn4
			// 
			resources.ApplyResources(LocalColumn4, "LocalColumn4");
			// 
			// ToolLocal
			// 
			ToolLocal.Items.AddRange(new ToolStripItem[] { LocalDetails, LocalRefresh, LocalSeparator2, LocalView });
			resources.ApplyResources(ToolLocal, "ToolLocal");
			ToolLocal.Name = "ToolLocal";
			// 
			// LocalDetails
			// 
			resources.ApplyResources(LocalDetails, "LocalDetails");
			LocalDetails.Name = "LocalDetails";
			LocalDetails.Click += DeviceDetails_Click;
			// 
			// LocalView
			// 
			LocalView.DropDownItems.AddRange(new ToolStripItem[] { LocalViewItem1, LocalViewItem2, LocalViewItem3, LocalViewItem4, LocalViewItem5 });
			resources.ApplyResources(LocalView, "LocalView");
			LocalView.Name = "LocalView";
			LocalView.ButtonClick += LocalView_ButtonClick;
			LocalView.DropDownOpening += LocalView_DropDownOpening;
			// 
			// LocalViewItem1
			// 
			resources.ApplyResources(LocalViewItem1, "LocalViewItem1");
			LocalViewItem1.Name = "LocalViewItem1";
			LocalViewItem1.Click += LocalViewItem1_Click;
			// 
			// LocalViewItem2
			// 
			resources.ApplyResources(LocalViewItem2, "LocalViewItem2");
			LocalViewItem2.Name = "LocalViewItem2";
			LocalViewItem2.Click += LocalViewItem2_Click;
			// 
			// LocalViewItem3
			// 
			resources.ApplyResources(LocalViewItem3, "LocalViewItem3");
			LocalViewItem3.Name = "LocalViewItem3";
			LocalViewItem3.Click += LocalViewItem3_Click;
			// 
			// LocalViewItem4
			// 
			resources.ApplyResources(LocalViewItem4, "LocalViewItem4");
			LocalViewItem4.Name = "LocalViewItem4";
			LocalViewItem4.Click += LocalViewItem4_Click;
			// 
			// LocalViewItem5
			// 
			resources.ApplyResources(LocalViewItem5, "LocalViewItem5");
			LocalViewItem5.Name = "LocalViewItem5";
			LocalViewItem5.Click += LocalViewItem5_Click;
			// 
			// LocalSeparator2
			// 
			LocalSeparator2.Name = "LocalSeparator2";
			resources.ApplyResources(LocalSeparator2, "LocalSeparator2");
			// 
			// LocalRefresh
			// 
			resources.ApplyResources(LocalRefresh, "LocalRefresh");
			LocalRefresh.Name = "LocalRefresh";
			LocalRefresh.Click += LocalRefresh_Click;		
			// 
			// LocalWork
			// 
			LocalWork.DoWork += LocalWork_DoWork;
			LocalWork.RunWorkerCompleted += LocalWork_RunWorkerCompleted;
			// 
			// RemoteWork
			// 
			RemoteWork.DoWork += RemoteWork_DoWork;
			RemoteWork.RunWorkerCompleted += RemoteWork_RunWorkerCompleted;
			// 
			// StatusImg
			//
			StatusImg.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("StatusImg.ImageStream");
			StatusImg.TransparentColor = System.Drawing.Color.Transparent;
			StatusImg.Images.SetKeyName(0, "trafficlight_red.png");
			StatusImg.Images.SetKeyName(1, "trafficlight_green.png");
			// 
			// StateImg
			// 
			StateImg.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("StateImg.ImageStream");
			StateImg.TransparentColor = System.Drawing.Color.Transparent;
			StateImg.Images.SetKeyName(0, "forbidden.png");
			StateImg.Images.SetKeyName(1, "check.png");
			// 
			// Statusbar
			// 
			Statusbar.Items.AddRange(new ToolStripItem[] { StatusCount, StatusText, StatusProgress });
			resources.ApplyResources(Statusbar, "Statusbar");
			Statusbar.Name = "Statusbar";
			// 
			// StatusCount
			// 
			StatusCount.Name = "StatusCount";
			resources.ApplyResources(StatusCount, "StatusCount");
			// 
			// StatusText
			// 
			resources.ApplyResources(StatusText, "StatusText");
			StatusText.Name = "StatusText";
			StatusText.Spring = true;
			// 
			// StatusProgress
			// 
			StatusProgress.Name = "StatusProgress";
			resources.ApplyResources(StatusProgress, "StatusProgress");
			// 
			// OnOff
			//
			OnOff.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("OnOff.ImageStream");
			OnOff.TransparentColor = System.Drawing.Color.Transparent;
			OnOff.Images.SetKeyName(0, "OFF.png");
			OnOff.Images.SetKeyName(1, "ON.png");
			// 
			// BTNetwork_FORM
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(Pages);
			Controls.Add(Statusbar);
			Controls.Add(ToolUser);
			Name = "BTNetwork_FORM";
			FormClosed += BTNetwork_FORM_FormClosed;
			FormClosing += BTNetwork_FORM_FormClosing;
			ToolUser.ResumeLayout(false);
			ToolUser.PerformLayout();
			Pages.ResumeLayout(false);
			PageRemote.ResumeLayout(false);
			PageRemote.PerformLayout();
			DeviceMenu.ResumeLayout(false);
			ToolRemote.ResumeLayout(false);
			ToolRemote.PerformLayout();
			PageLocal.ResumeLayout(false);
			PageLocal.PerformLayout();
			ToolLocal.ResumeLayout(false);
			ToolLocal.PerformLayout();
			Statusbar.ResumeLayout(false);
			Statusbar.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}

		#region Eventi

		private void BTNetwork_FORM_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = isInquiry();

			if (e.Cancel)
				MessageBox.Show(rm.GetString("anInquiry"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			GC.KeepAlive(this);
			return;
		}

		private void BTNetwork_FORM_FormClosed(object sender, FormClosedEventArgs e)
		{
			SaveConfig();

			if (DialogResult != DialogResult.OK) Sel = null;
		}
		#endregion

		#region Dettagli

		private void DeviceDetails_Click(object sender, EventArgs e)
		{
			SelectedDeviceInfo();
		}
		#endregion

		#region Locale

		private void LocalRefresh_Click(object sender, EventArgs e)
		{
			if (!Net->IsInquiring)
			{
				StatusProgress.Style = ProgressBarStyle.Marquee;
				setStatusText(true, "BusyLocal");
				LocalRefresh.Enabled = false;
				LocalWork.RunWorkerAsync();
			}
			else MessageBox.Show(rm.GetString("isInquiring"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

			GC.KeepAlive(this);
		}

		private void LocalWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			StatusProgress.Style = ProgressBarStyle.Blocks;
			setStatusText(false, "Ready");
			LocalRefresh.Enabled = true;

			if ((bool)e.Result)
			{
				RefreshLocalDevices();
				if ((*DevLoc).begin() == (*DevLoc).end())
					MessageBox.Show(string.Format(rm.GetString("DeviceLocCount_X"), 0), rm.GetString("BusyLocal"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else MessageBox.Show(BlueCiuccNET.@base.toStr(err), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

			GC.KeepAlive(this);
		}

		private void LocalViewItem1_Click(object sender, EventArgs e)
		{
			ChangeViewLocal(View.LargeIcon);
		}

		private void LocalViewItem2_Click(object sender, EventArgs e)
		{
			ChangeViewLocal(View.SmallIcon);
		}

		private void LocalViewItem3_Click(object sender, EventArgs e)
		{
			ChangeViewLocal(View.Details);
		}

		private void LocalViewItem4_Click(object sender, EventArgs e)
		{
			ChangeViewLocal(View.List);
		}

		private void LocalViewItem5_Click(object sender, EventArgs e)
		{
			ChangeViewLocal(View.Tile);
		}

		private void LocalView_DropDownOpening(object sender, EventArgs e)
		{
			for (int itr = 0; itr < LocalView.DropDownItems.Count; itr++)
				((ToolStripMenuItem)LocalView.DropDownItems[itr]).Checked = false;

			switch (ListLocal.View)
			{
				case View.LargeIcon: LocalViewItem1.Checked = true; break;
				case View.Details: LocalViewItem3.Checked = true; break;
				case View.SmallIcon: LocalViewItem2.Checked = true; break;
				case View.List: LocalViewItem4.Checked = true; break;
				case View.Tile: LocalViewItem5.Checked = true; break;
			}

			GC.KeepAlive(this);
		}

		private void LocalView_ButtonClick(object sender, EventArgs e)
		{
			switch (ListLocal.View)
			{
				case View.LargeIcon: ChangeViewLocal(View.SmallIcon); break;
				case View.Details: ChangeViewLocal(View.List); break;
				case View.SmallIcon: ChangeViewLocal(View.Details); break;
				case View.List: ChangeViewLocal(View.Tile); break;
				case View.Tile: ChangeViewLocal(View.LargeIcon); break;
			}
		}

		#endregion

		#region Remoto
		
		private void RemoteRefresh_Click(object sender, EventArgs e)
		{
			if (!Net->IsInquiring)
			{
				StatusProgress.Style = ProgressBarStyle.Marquee;
				setStatusText(true, "BusyRemote");
				RemoteRefresh.Enabled = false;
				RemoteWork.RunWorkerAsync(RemoteCache.Checked);
			}
			else MessageBox.Show(rm.GetString("isInquiring"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

			GC.KeepAlive(this);
		}

		private void RemoteWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			StatusProgress.Style = ProgressBarStyle.Blocks;
			setStatusText(false, "Ready");
			RemoteRefresh.Enabled = true;

			if ((bool)e.Result)
			{
				RefreshRemoteDevices();
				if((*DevRem).begin() == (*DevRem).end())
					MessageBox.Show(string.Format(rm.GetString("DeviceRemCount_X"), 0), rm.GetString("BusyRemote"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				string etext = BlueCiuccNET.@base.toStr(err);
				if(!CheckBTHardwareMessage(etext))
					MessageBox.Show(etext, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			GC.KeepAlive(this);
		}

		private void RemoteViewItem1_Click(object sender, EventArgs e)
		{
			ChangeViewRemote(View.LargeIcon);
		}

		private void RemoteViewItem2_Click(object sender, EventArgs e)
		{
			ChangeViewRemote(View.SmallIcon);
		}

		private void RemoteViewItem3_Click(object sender, EventArgs e)
		{
			ChangeViewRemote(View.Details);
		}

		private void RemoteViewItem4_Click(object sender, EventArgs e)
		{
			ChangeViewRemote(View.List);
		}

		private void RemoteViewItem5_Click(object sender, EventArgs e)
		{
			ChangeViewRemote(View.Tile);
		}

		private void RemoteView_DropDownOpening(object sender, EventArgs e)
		{
			for (int itr = 0; itr < RemoteView.DropDownItems.Count; itr++)
				((ToolStripMenuItem)RemoteView.DropDownItems[itr]).Checked = false;

			switch (ListRemote.View)
			{
				case View.LargeIcon: RemoteViewItem1.Checked = true; break;
				case View.Details: RemoteViewItem3.Checked = true; break;
				case View.SmallIcon: RemoteViewItem2.Checked = true; break;
				case View.List: RemoteViewItem4.Checked = true; break;
				case View.Tile: RemoteViewItem5.Checked = true; break;
			}

			GC.KeepAlive(this);
		}

		private void RemoteView_ButtonClick(object sender, EventArgs e)
		{
			switch (ListRemote.View)
			{
				case View.LargeIcon: ChangeViewRemote(View.SmallIcon); break;
				case View.Details: ChangeViewRemote(View.List); break;
				case View.SmallIcon: ChangeViewRemote(View.Details); break;
				case View.List: ChangeViewRemote(View.Tile); break;
				case View.Tile: ChangeViewRemote(View.LargeIcon); break;
			}
		}

		#endregion

		#region Eventi ListView

		private void ListLocal_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		private void ListLocal_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		private void ListLocal_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		private void ListRemote_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		private void ListRemote_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = (ListRemote.View != View.Details);
			GC.KeepAlive(this);
		}

		private void ListLocal_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			LSort.SortColumn(e.Column);
			ListLocal.Sort();
			SortIconHeaderLocal();
		}

		private void ListRemote_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			RSort.SortColumn(e.Column);
			ListRemote.Sort();
			SortIconHeaderRemote();
		}

		private void ListViews_Leave(object sender, EventArgs e)
		{
			if (hasRemote()) ListRemote.SelectedItems.Clear();
			if (hasLocal()) ListLocal.SelectedItems.Clear();
			CheckSelected();
		}

		private void ListViews_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckSelected();
		}

		private void Pages_Selected(object sender, TabControlEventArgs e)
		{
			setStatusCount();
		}

		private void ListViews_DoubleClick(object sender, EventArgs e)
		{
			if (choose)
			{
				BlueCiuccW32.BTService* service = this.service;
				if (service != null)
				{
					BlueCiuccW32.BTDevice* Sel = this.Sel;
					if (Sel != null && Sel->Operational(service))
						BtnAccept_Click(sender, e);
				}
				else BtnAccept_Click(sender, e);
			}
			else SelectedDeviceInfo();
		}

		private void BtnAccept_Click(object sender, EventArgs e)
		{
			if (isInquiry()) MessageBox.Show(rm.GetString("anInquiry"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			else DialogResult = DialogResult.OK;
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			if (!isInquiry())
			{
				Sel = null;
				DialogResult = DialogResult.Cancel;
			}
			else MessageBox.Show(rm.GetString("anInquiry"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			GC.KeepAlive(this);
		}
		#endregion

		#region Eventi Menù contestuale

		private void DeviceMenu_Opening(object sender, CancelEventArgs e)
		{
			for (int itr = 0; itr < DeviceMenu.Items.Count; itr++)
				DeviceMenu.Items[itr].Enabled = (Sel != null);

			GC.KeepAlive(this);
		}

		private void DeviceMenuDetails_Click(object sender, EventArgs e)
		{
			SelectedDeviceInfo();
		}

		private void DeviceMenuCopyInt_Click(object sender, EventArgs e)
		{
			BlueCiuccW32.BTDevice* Sel = this.Sel;
			if(Sel != null)
			{
				setClipboard(Sel->Get().ID.Raw().ToString("D"));
			}

			GC.KeepAlive(this);
		}

		private void DeviceMenuCopyHex_Click(object sender, EventArgs e)
		{
			BlueCiuccW32.BTDevice* Sel = this.Sel;
			if (Sel != null)
			{
				setClipboard("0x" + Sel->Get().ID.Raw().ToString("X12"));
			}

			GC.KeepAlive(this);
		}

		#endregion

		private ToolStrip ToolUser;
		private TabControl Pages;
		private TabPage PageLocal;
		private StatusStrip Statusbar;
		private ImageList CODIcons_SMALL;
		private ImageList CODIcons_LARGE;
		private ListView ListLocal;
		private ColumnHeader LocalColumn1;
		private ColumnHeader LocalColumn2;
		private ContextMenuStrip DeviceMenu;
		private ToolStripMenuItem DeviceMenuDetails;
		private ToolStripSeparator DeviceMenuSeparator1;
		private ToolStripMenuItem DeviceMenuCopyStr;
		private ToolStripMenuItem DeviceMenuCopyInt;
		private ToolStripMenuItem DeviceMenuCopyHex;
		private ToolStrip ToolLocal;
		private ToolStripButton LocalRefresh;
		private ToolStripButton LocalDetails;
		private ToolStripStatusLabel StatusCount;
		private ToolStripStatusLabel StatusText;
		private ToolStripProgressBar StatusProgress;
		private TabPage PageRemote;
		private ToolStrip ToolRemote;
		private ToolStripButton RemoteDetails;
		private ToolStripButton RemoteRefresh;
		private ToolStripSeparator LocalSeparator2;
		private ToolStripSplitButton LocalView;
		private ColumnHeader LocalColumn3;
		private ColumnHeader LocalColumn4;
		private ToolStripSplitButton RemoteView;
		private ToolStripMenuItem RemoteViewItem1;
		private ToolStripMenuItem RemoteViewItem2;
		private ToolStripMenuItem RemoteViewItem3;
		private ToolStripMenuItem RemoteViewItem4;
		private ToolStripMenuItem RemoteViewItem5;
		private ToolStripMenuItem LocalViewItem1;
		private ToolStripMenuItem LocalViewItem2;
		private ToolStripMenuItem LocalViewItem3;
		private ToolStripMenuItem LocalViewItem4;
		private ToolStripMenuItem LocalViewItem5;
		private ToolStripButton BtnAccept;
		private ToolStripButton BtnCancel;
		private ToolStripSeparator RemoteSeparator2;
		private ToolStripButton RemoteCache;
		private BackgroundWorker LocalWork;
		private BackgroundWorker RemoteWork;
		private ListView ListRemote;
		private ColumnHeader RemoteColumn1;
		private ColumnHeader RemoteColumn2;
		private ColumnHeader RemoteColumn3;
		private ColumnHeader RemoteColumn4;
		private ColumnHeader RemoteColumn5;
		private ColumnHeader RemoteColumn6;
		private ColumnHeader RemoteColumn7;
		private ImageList StatusImg;
		private System.Windows.Forms.ImageList OnOff;
		private ImageList StateImg;
		#endregion
	}
}
