using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelveRex
{
	public partial class BTDevice_FORM : System.Windows.Forms.Form
	{
		protected CRegKeyBT regx;

		#region Main Form Dynamic Unmanaged Variables

		private System.Windows.Forms.ImageList Stars;
		private System.Windows.Forms.StatusStrip Statusbar;
		private System.Windows.Forms.ToolStripStatusLabel StatusCount;
		private System.Windows.Forms.ToolStripStatusLabel StatusText;
		private System.Windows.Forms.ToolStripProgressBar StatusProgress;
		private System.Windows.Forms.ImageList StatusImg;
		private System.Windows.Forms.ToolStripMenuItem ServMenuItem0;
		private System.Windows.Forms.ContextMenuStrip CapMenu;
		private System.Windows.Forms.ToolStripMenuItem CapMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem InfoMenuItemA;
		private System.Windows.Forms.ToolStripSeparator InfoMenuItemNull;
		private System.Windows.Forms.ToolStripMenuItem InfoMenuItemB;
		private System.Windows.Forms.ToolStripMenuItem InfoMenuItemC;
		private System.Windows.Forms.ContextMenuStrip ServMenu;
		private System.Windows.Forms.ToolStripMenuItem ServMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem ServMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem ServMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem ServMenuItem4;
		private System.Windows.Forms.ImageList LargeIcon;
		private System.Windows.Forms.ImageList SmallIcon;
		private System.Windows.Forms.ContextMenuStrip InfoMenu;
		private System.Windows.Forms.ToolStripMenuItem InfoMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem InfoMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem InfoMenuItem1;
		private System.Windows.Forms.ImageList OnOff;
		private System.Windows.Forms.ListView ListInfo;
		private System.Windows.Forms.ColumnHeader ListInfoCol1;
		private System.Windows.Forms.ColumnHeader ListInfoCol2;
		private System.Windows.Forms.ListView ListCOD;
		private System.Windows.Forms.ColumnHeader ListCODCol1;
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.TabControl Pages;
		private System.Windows.Forms.TabPage PageInfo;
		private System.ComponentModel.BackgroundWorker ServWork;
		private System.Windows.Forms.TabPage PageServ;
		private System.Windows.Forms.ToolStrip ToolInfo;
		private System.Windows.Forms.ToolStripButton InfoRefresh;
		private System.Windows.Forms.ToolStripSeparator InfoSeparator1;
		private System.Windows.Forms.ToolStripButton BtnAuthenticate;
		private System.Windows.Forms.ToolStrip ToolServ;
		private System.Windows.Forms.ToolStripSplitButton ServView;
		private System.Windows.Forms.ToolStripMenuItem ServViewItem1;
		private System.Windows.Forms.ToolStripMenuItem ServViewItem2;
		private System.Windows.Forms.ToolStripMenuItem ServViewItem3;
		private System.Windows.Forms.ToolStripMenuItem ServViewItem4;
		private System.Windows.Forms.ToolStripMenuItem ServViewItem5;
		private System.Windows.Forms.ToolStripSeparator ServSeparator2;
		private System.Windows.Forms.ToolStripButton ServRefresh;
		private System.Windows.Forms.ToolStripButton ServCache;
		private System.Windows.Forms.ToolStripButton BtnDeauthenticate;
		private System.Windows.Forms.ListView ListServ;
		private System.Windows.Forms.ColumnHeader ServColumn1;
		private System.Windows.Forms.ColumnHeader ServColumn3;
		private System.Windows.Forms.ColumnHeader ServColumn4;
		private System.Windows.Forms.ColumnHeader ServColumn2;

		// Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeAll();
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
					DisposeUnmanagedOnly();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		// DisposeAll
		private void DisposeAll()
		{
			DeleteManaged();
			DeleteUnmanaged();

			// call Dispose for all components
			if (components != null)
			{
				components.Dispose();
			}
			GC.KeepAlive(this);
		}

		// DisposeUnmanagedOnly
		private void DisposeUnmanagedOnly()
		{
			DeleteUnmanaged();
		}

		// DeleteManaged
		private void DeleteManaged()
		{
			// free managed resources

			if (rm != null)
			{
				var disposable = rm as System.IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (img_y != null)
			{
				img_y.Dispose();
			}
			if (img_n != null)
			{
				img_n.Dispose();
			}
			if (SSort != null)
			{
				var disposable = SSort as System.IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			GC.KeepAlive(this);
		}
		#endregion

		#region Main Form Holder Unmanaged Variables

		static int dtLocal;
		static int dtRemote;
		static int dtGeneric;

		System.Resources.ResourceManager rm;

		Image img_y;
		Image img_n;

		// Holders
		ServiceSorter SSort;

		// Class info
		EDeviceInfo pag;

		unsafe std.error* err;
		unsafe BlueCiuccW32.BTDevice* dev;
		int type;

		// BTDevice_FORM
		static BTDevice_FORM()
		{
			dtGeneric = 3;
			dtRemote = 2;
			dtLocal = 1;
		}

		#endregion

		#region Main Form Window hooks

		// OpenConfig
		private void OpenConfig()
		{
			ServCache.Checked =
				regx.getDWord("CacheServices", false);
			ChangeView((View)regx.getDWord("ListviewServices", View.Details));
			GC.KeepAlive(this);
		}

		// SaveConfig
		private void SaveConfig()
		{
			regx.setDWord("CacheServices", ServCache.Checked);
			regx.setDWord("ListviewServices", ListServ.View);
			GC.KeepAlive(this);
		}

		// hasDetails
		[return: System.Runtime.InteropServices.MarshalAs(
			System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool hasDetails()
		{
			return ((pag & EDeviceInfo.hDetails) != EDeviceInfo.hNone);
		}

		// hasServices
		[return: System.Runtime.InteropServices.MarshalAs(
			System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool hasServices()
		{
			return ((pag & EDeviceInfo.hServices) != EDeviceInfo.hNone);
		}

		// DevName
		private unsafe string DevName()
		{
			string s;
			if (dev->iName.isEmpty())
			{
				s = rm.GetString("unnamed");
			}
			else
			{
				s = BlueCiuccNET.@base.toStr(&dev->iName);
			}
			GC.KeepAlive(this);
			return s;
		}

		// SortIconHeaderServices
		private void SortIconHeaderServices()
		{
			// Set the sort image on the column header.
			BlueCiuccNET.ListViewHelper.SetHeaderSortImage(
				ListServ, SSort.ColNo, SSort.isAsc);
			GC.KeepAlive(this);
		}

		// ChangeView
		private void ChangeView(View v)
		{
			if (ListServ.View != v)
			{
				ListServ.BeginUpdate();
				ListServ.View = v;
				if (v != View.Tile)
				{
					if (!(ListServ.Columns.Contains(ServColumn4)))
					{
						ListServ.Columns.Add(ServColumn4);
					}
				}
				else
				{
					ListServ.Columns.Remove(ServColumn4);
				}
				BlueCiuccNET.ListViewHelper.SetColumnWidth(ListServ, 0, ServColumn1.Width);
				if (v == View.Details)
				{
					SortIconHeaderServices();
				}
				BlueCiuccNET.ListViewHelper.DoubleBuffer(ListServ);
				ListServ.EndUpdate();
				Refresh();
			}
		}

		private void setStatusText(
			[System.Runtime.InteropServices.MarshalAs(
				System.Runtime.InteropServices.UnmanagedType.U1)]bool Busy,
			string Message)
		{
			int j = (Busy ? 0 : 1);
			StatusText.Image = StatusImg.Images[j];
			StatusText.Text = rm.GetString(Message);
			GC.KeepAlive(this);
		}

		// setStatusCount
		private unsafe void setStatusCount()
		{
			string z;
			string s;
			uint t;
			std.service_vector* obj = &dev->iServices;
			t = (uint)(obj->end - obj->beg);
			if (t == 1)
			{
				s = "ServicesCount_1";
			}
			else
			{
				s = "ServicesCount_X";
			}
			z = rm.GetString(s);
			StatusCount.Text = string.Format(z, t);
			GC.KeepAlive(this);
		}
		#endregion

		#region Windows Form Designer Code

		// InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BTDevice_FORM));
			this.Pages = new System.Windows.Forms.TabControl();
			this.PageInfo = new System.Windows.Forms.TabPage();
			this.ListInfo = new System.Windows.Forms.ListView();
			this.ListInfoCol1 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.ListInfoCol2 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.InfoMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.InfoMenuItemA = new System.Windows.Forms.ToolStripMenuItem();
			this.InfoMenuItemB = new System.Windows.Forms.ToolStripMenuItem();
			this.InfoMenuItemC = new System.Windows.Forms.ToolStripMenuItem();
			this.InfoMenuItemNull = new System.Windows.Forms.ToolStripSeparator();
			this.InfoMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.InfoMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.InfoMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.ListCOD = new System.Windows.Forms.ListView();
			this.ListCODCol1 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.CapMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CapMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.Stars = new System.Windows.Forms.ImageList(this.components);
			this.ToolInfo = new System.Windows.Forms.ToolStrip();
			this.InfoRefresh = new System.Windows.Forms.ToolStripButton();
			this.InfoSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnAuthenticate = new System.Windows.Forms.ToolStripButton();
			this.BtnDeauthenticate = new System.Windows.Forms.ToolStripButton();
			this.PageServ = new System.Windows.Forms.TabPage();
			this.ListServ = new System.Windows.Forms.ListView();
			this.ServColumn1 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.ServColumn2 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.ServColumn3 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.ServColumn4 = ((System.Windows.Forms.ColumnHeader)((new System.Windows.Forms.ColumnHeader())));
			this.ServMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ServMenuItem0 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.LargeIcon = new System.Windows.Forms.ImageList(this.components);
			this.SmallIcon = new System.Windows.Forms.ImageList(this.components);
			this.ToolServ = new System.Windows.Forms.ToolStrip();
			this.ServView = new System.Windows.Forms.ToolStripSplitButton();
			this.ServViewItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServViewItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServViewItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServViewItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServViewItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.ServSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ServRefresh = new System.Windows.Forms.ToolStripButton();
			this.ServCache = new System.Windows.Forms.ToolStripButton();
			this.OnOff = new System.Windows.Forms.ImageList(this.components);
			this.ServWork = new System.ComponentModel.BackgroundWorker();
			this.StatusImg = new System.Windows.Forms.ImageList(this.components);
			this.Statusbar = new System.Windows.Forms.StatusStrip();
			this.StatusCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.Pages.SuspendLayout();
			this.PageInfo.SuspendLayout();
			this.InfoMenu.SuspendLayout();
			this.CapMenu.SuspendLayout();
			this.ToolInfo.SuspendLayout();
			this.PageServ.SuspendLayout();
			this.ServMenu.SuspendLayout();
			this.ToolServ.SuspendLayout();
			this.Statusbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// Pages
			// 
			this.Pages.Controls.Add(this.PageInfo);
			this.Pages.Controls.Add(this.PageServ);
			resources.ApplyResources(this.Pages, "Pages");
			this.Pages.Name = "Pages";
			this.Pages.SelectedIndex = 0;
			// 
			// PageInfo
			// 
			this.PageInfo.Controls.Add(this.ListInfo);
			this.PageInfo.Controls.Add(this.ListCOD);
			this.PageInfo.Controls.Add(this.ToolInfo);
			resources.ApplyResources(this.PageInfo, "PageInfo");
			this.PageInfo.Name = "PageInfo";
			this.PageInfo.UseVisualStyleBackColor = true;
			// 
			// ListInfo
			// 
			resources.ApplyResources(this.ListInfo, "ListInfo");
			this.ListInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ListInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListInfoCol1,
            this.ListInfoCol2});
			this.ListInfo.ContextMenuStrip = this.InfoMenu;
			this.ListInfo.FullRowSelect = true;
			this.ListInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListInfo.MultiSelect = false;
			this.ListInfo.Name = "ListInfo";
			this.ListInfo.OwnerDraw = true;
			this.ListInfo.UseCompatibleStateImageBehavior = false;
			this.ListInfo.View = System.Windows.Forms.View.Details;
			this.ListInfo.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.ListInfo_DrawItem);
			this.ListInfo.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.ListInfo_DrawSubItem);
			this.ListInfo.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.ListInfo_DrawColumnHeader);
			// 
			// ListInfoCol1
			// 
			resources.ApplyResources(this.ListInfoCol1, "ListInfoCol1");
			// 
			// ListInfoCol2
			// 
			resources.ApplyResources(this.ListInfoCol2, "ListInfoCol2");
			// 
			// InfoMenu
			// 
			this.InfoMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InfoMenuItemA,
            this.InfoMenuItemB,
            this.InfoMenuItemC,
            this.InfoMenuItemNull,
            this.InfoMenuItem1,
            this.InfoMenuItem2,
            this.InfoMenuItem3});
			this.InfoMenu.Name = "InfoMenu";
			resources.ApplyResources(this.InfoMenu, "InfoMenu");
			this.InfoMenu.Opening += new System.ComponentModel.CancelEventHandler(this.InfoMenu_Opening);
			// 
			// InfoMenuItemA
			// 
			this.InfoMenuItemA.Name = "InfoMenuItemA";
			resources.ApplyResources(this.InfoMenuItemA, "InfoMenuItemA");
			this.InfoMenuItemA.Click += new System.EventHandler(this.InfoMenuItemA_Click);
			// 
			// InfoMenuItemB
			// 
			this.InfoMenuItemB.Name = "InfoMenuItemB";
			resources.ApplyResources(this.InfoMenuItemB, "InfoMenuItemB");
			this.InfoMenuItemB.Click += new System.EventHandler(this.InfoMenuItemB_Click);
			// 
			// InfoMenuItemC
			// 
			this.InfoMenuItemC.Name = "InfoMenuItemC";
			resources.ApplyResources(this.InfoMenuItemC, "InfoMenuItemC");
			this.InfoMenuItemC.Click += new System.EventHandler(this.InfoMenuItemC_Click);
			// 
			// InfoMenuItemNull
			// 
			this.InfoMenuItemNull.Name = "InfoMenuItemNull";
			resources.ApplyResources(this.InfoMenuItemNull, "InfoMenuItemNull");
			// 
			// InfoMenuItem1
			// 
			this.InfoMenuItem1.Name = "InfoMenuItem1";
			resources.ApplyResources(this.InfoMenuItem1, "InfoMenuItem1");
			this.InfoMenuItem1.Click += new System.EventHandler(this.InfoMenuItem1_Click);
			// 
			// InfoMenuItem2
			// 
			this.InfoMenuItem2.Name = "InfoMenuItem2";
			resources.ApplyResources(this.InfoMenuItem2, "InfoMenuItem2");
			this.InfoMenuItem2.Click += new System.EventHandler(this.InfoMenuItem2_Click);
			// 
			// InfoMenuItem3
			// 
			this.InfoMenuItem3.Name = "InfoMenuItem3";
			resources.ApplyResources(this.InfoMenuItem3, "InfoMenuItem3");
			this.InfoMenuItem3.Click += new System.EventHandler(this.InfoMenuItem3_Click);
			// 
			// ListCOD
			// 
			resources.ApplyResources(this.ListCOD, "ListCOD");
			this.ListCOD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ListCOD.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListCODCol1});
			this.ListCOD.ContextMenuStrip = this.CapMenu;
			this.ListCOD.FullRowSelect = true;
			this.ListCOD.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListCOD.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ListCOD.Items8")))});
			this.ListCOD.MultiSelect = false;
			this.ListCOD.Name = "ListCOD";
			this.ListCOD.SmallImageList = this.Stars;
			this.ListCOD.UseCompatibleStateImageBehavior = false;
			this.ListCOD.View = System.Windows.Forms.View.Details;
			// 
			// ListCODCol1
			// 
			resources.ApplyResources(this.ListCODCol1, "ListCODCol1");
			// 
			// CapMenu
			// 
			this.CapMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CapMenuItem1});
			this.CapMenu.Name = "CapMenu";
			resources.ApplyResources(this.CapMenu, "CapMenu");
			// 
			// CapMenuItem1
			// 
			this.CapMenuItem1.Name = "CapMenuItem1";
			resources.ApplyResources(this.CapMenuItem1, "CapMenuItem1");
			this.CapMenuItem1.Click += new System.EventHandler(this.CapMenuItem1_Click);
			// 
			// Stars
			// 
			this.Stars.ImageStream = ((System.Windows.Forms.ImageListStreamer)((resources.GetObject("Stars.ImageStream"))));
			this.Stars.TransparentColor = System.Drawing.Color.Transparent;
			this.Stars.Images.SetKeyName(0, "star_grey.png");
			this.Stars.Images.SetKeyName(1, "star_yellow.png");
			// 
			// ToolInfo
			// 
			this.ToolInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InfoRefresh,
            this.InfoSeparator1,
            this.BtnAuthenticate,
            this.BtnDeauthenticate});
			resources.ApplyResources(this.ToolInfo, "ToolInfo");
			this.ToolInfo.Name = "ToolInfo";
			// 
			// InfoRefresh
			// 
			resources.ApplyResources(this.InfoRefresh, "InfoRefresh");
			this.InfoRefresh.Name = "InfoRefresh";
			this.InfoRefresh.Click += new System.EventHandler(this.InfoRefresh_Click);
			// 
			// InfoSeparator1
			// 
			this.InfoSeparator1.Name = "InfoSeparator1";
			resources.ApplyResources(this.InfoSeparator1, "InfoSeparator1");
			// 
			// BtnAuthenticate
			// 
			resources.ApplyResources(this.BtnAuthenticate, "BtnAuthenticate");
			this.BtnAuthenticate.Name = "BtnAuthenticate";
			this.BtnAuthenticate.Click += new System.EventHandler(this.BtnAuthenticate_Click);
			// 
			// BtnDeauthenticate
			// 
			resources.ApplyResources(this.BtnDeauthenticate, "BtnDeauthenticate");
			this.BtnDeauthenticate.Name = "BtnDeauthenticate";
			this.BtnDeauthenticate.Click += new System.EventHandler(this.BtnDeauthenticate_Click);
			// 
			// PageServ
			// 
			this.PageServ.Controls.Add(this.ListServ);
			this.PageServ.Controls.Add(this.ToolServ);
			resources.ApplyResources(this.PageServ, "PageServ");
			this.PageServ.Name = "PageServ";
			this.PageServ.UseVisualStyleBackColor = true;
			// 
			// ListServ
			// 
			this.ListServ.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ServColumn1,
            this.ServColumn2,
            this.ServColumn3,
            this.ServColumn4});
			this.ListServ.ContextMenuStrip = this.ServMenu;
			resources.ApplyResources(this.ListServ, "ListServ");
			this.ListServ.FullRowSelect = true;
			this.ListServ.LargeImageList = this.LargeIcon;
			this.ListServ.MultiSelect = false;
			this.ListServ.Name = "ListServ";
			this.ListServ.OwnerDraw = true;
			this.ListServ.ShowGroups = false;
			this.ListServ.ShowItemToolTips = true;
			this.ListServ.SmallImageList = this.SmallIcon;
			this.ListServ.UseCompatibleStateImageBehavior = false;
			this.ListServ.View = System.Windows.Forms.View.Details;
			this.ListServ.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.ListServ_DrawItem);
			this.ListServ.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.ListServ_DrawSubItem);
			this.ListServ.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListServ_ColumnClick);
			this.ListServ.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.ListServ_DrawColumnHeader);
			// 
			// ServColumn1
			// 
			resources.ApplyResources(this.ServColumn1, "ServColumn1");
			// 
			// ServColumn2
			// 
			resources.ApplyResources(this.ServColumn2, "ServColumn2");
			// 
			// ServColumn3
			// 
			resources.ApplyResources(this.ServColumn3, "ServColumn3");
			// 
			// ServColumn4
			// 
			resources.ApplyResources(this.ServColumn4, "ServColumn4");
			// 
			// ServMenu
			// 
			this.ServMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ServMenuItem0,
            this.ServMenuItem1,
            this.ServMenuItem2,
            this.ServMenuItem3,
            this.ServMenuItem4});
			this.ServMenu.Name = "ServMenu";
			resources.ApplyResources(this.ServMenu, "ServMenu");
			this.ServMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ServMenu_Opening);
			// 
			// ServMenuItem0
			// 
			this.ServMenuItem0.Name = "ServMenuItem0";
			resources.ApplyResources(this.ServMenuItem0, "ServMenuItem0");
			this.ServMenuItem0.Click += new System.EventHandler(this.ServMenuItem0_Click);
			// 
			// ServMenuItem1
			// 
			this.ServMenuItem1.Name = "ServMenuItem1";
			resources.ApplyResources(this.ServMenuItem1, "ServMenuItem1");
			this.ServMenuItem1.Click += new System.EventHandler(this.ServMenuCommon_Click);
			// 
			// ServMenuItem2
			// 
			this.ServMenuItem2.Name = "ServMenuItem2";
			resources.ApplyResources(this.ServMenuItem2, "ServMenuItem2");
			this.ServMenuItem2.Click += new System.EventHandler(this.ServMenuCommon_Click);
			// 
			// ServMenuItem3
			// 
			this.ServMenuItem3.Name = "ServMenuItem3";
			resources.ApplyResources(this.ServMenuItem3, "ServMenuItem3");
			this.ServMenuItem3.Click += new System.EventHandler(this.ServMenuCommon_Click);
			// 
			// ServMenuItem4
			// 
			this.ServMenuItem4.Name = "ServMenuItem4";
			resources.ApplyResources(this.ServMenuItem4, "ServMenuItem4");
			this.ServMenuItem4.Click += new System.EventHandler(this.ServMenuCommon_Click);
			// 
			// LargeIcon
			// 
			this.LargeIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)((resources.GetObject("LargeIcon.ImageStream"))));
			this.LargeIcon.TransparentColor = System.Drawing.Color.Transparent;
			this.LargeIcon.Images.SetKeyName(0, "");
			this.LargeIcon.Images.SetKeyName(1, "");
			this.LargeIcon.Images.SetKeyName(2, "");
			this.LargeIcon.Images.SetKeyName(3, "");
			this.LargeIcon.Images.SetKeyName(4, "");
			this.LargeIcon.Images.SetKeyName(5, "folder_network.png");
			this.LargeIcon.Images.SetKeyName(6, "exchange.png");
			this.LargeIcon.Images.SetKeyName(7, "");
			this.LargeIcon.Images.SetKeyName(8, "");
			this.LargeIcon.Images.SetKeyName(9, "");
			this.LargeIcon.Images.SetKeyName(10, "");
			this.LargeIcon.Images.SetKeyName(11, "");
			this.LargeIcon.Images.SetKeyName(12, "fax.png");
			// 
			// SmallIcon
			// 
			this.SmallIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)((resources.GetObject("SmallIcon.ImageStream"))));
			this.SmallIcon.TransparentColor = System.Drawing.Color.Transparent;
			this.SmallIcon.Images.SetKeyName(0, "gears.png");
			this.SmallIcon.Images.SetKeyName(1, "gears_view.png");
			this.SmallIcon.Images.SetKeyName(2, "clients.png");
			this.SmallIcon.Images.SetKeyName(3, "modem_earth.png");
			this.SmallIcon.Images.SetKeyName(4, "keyboard_cordless.png");
			this.SmallIcon.Images.SetKeyName(5, "folder_network.png");
			this.SmallIcon.Images.SetKeyName(6, "exchange.png");
			this.SmallIcon.Images.SetKeyName(7, "plug.png");
			this.SmallIcon.Images.SetKeyName(8, "user_headset.png");
			this.SmallIcon.Images.SetKeyName(9, "flash.png");
			this.SmallIcon.Images.SetKeyName(10, "earth_network.png");
			this.SmallIcon.Images.SetKeyName(11, "loudspeaker_network.png");
			this.SmallIcon.Images.SetKeyName(12, "fax.png");
			// 
			// ToolServ
			// 
			this.ToolServ.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ServRefresh,
            this.ServSeparator2,
            this.ServCache,
            this.ServView});
			resources.ApplyResources(this.ToolServ, "ToolServ");
			this.ToolServ.Name = "ToolServ";
			// 
			// ServView
			// 
			this.ServView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ServViewItem1,
            this.ServViewItem2,
            this.ServViewItem3,
            this.ServViewItem4,
            this.ServViewItem5});
			resources.ApplyResources(this.ServView, "ServView");
			this.ServView.Name = "ServView";
			this.ServView.ButtonClick += new System.EventHandler(this.ServView_ButtonClick);
			this.ServView.DropDownOpening += new System.EventHandler(this.ServView_DropDownOpening);
			// 
			// ServViewItem1
			// 
			resources.ApplyResources(this.ServViewItem1, "ServViewItem1");
			this.ServViewItem1.Name = "ServViewItem1";
			this.ServViewItem1.Click += new System.EventHandler(this.ServViewItem1_Click);
			// 
			// ServViewItem2
			// 
			resources.ApplyResources(this.ServViewItem2, "ServViewItem2");
			this.ServViewItem2.Name = "ServViewItem2";
			this.ServViewItem2.Click += new System.EventHandler(this.ServViewItem2_Click);
			// 
			// ServViewItem3
			// 
			resources.ApplyResources(this.ServViewItem3, "ServViewItem3");
			this.ServViewItem3.Name = "ServViewItem3";
			this.ServViewItem3.Click += new System.EventHandler(this.ServViewItem3_Click);
			// 
			// ServViewItem4
			// 
			resources.ApplyResources(this.ServViewItem4, "ServViewItem4");
			this.ServViewItem4.Name = "ServViewItem4";
			this.ServViewItem4.Click += new System.EventHandler(this.ServViewItem4_Click);
			// 
			// ServViewItem5
			// 
			resources.ApplyResources(this.ServViewItem5, "ServViewItem5");
			this.ServViewItem5.Name = "ServViewItem5";
			this.ServViewItem5.Click += new System.EventHandler(this.ServViewItem5_Click);
			// 
			// ServSeparator2
			// 
			this.ServSeparator2.Name = "ServSeparator2";
			resources.ApplyResources(this.ServSeparator2, "ServSeparator2");
			// 
			// ServRefresh
			// 
			resources.ApplyResources(this.ServRefresh, "ServRefresh");
			this.ServRefresh.Name = "ServRefresh";
			this.ServRefresh.Click += new System.EventHandler(this.ServRefresh_Click);
			// 
			// ServCache
			// 
			this.ServCache.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.ServCache.CheckOnClick = true;
			resources.ApplyResources(this.ServCache, "ServCache");
			this.ServCache.Name = "ServCache";
			// 
			// OnOff
			// 
			this.OnOff.ImageStream = ((System.Windows.Forms.ImageListStreamer)((resources.GetObject("OnOff.ImageStream"))));
			this.OnOff.TransparentColor = System.Drawing.Color.Transparent;
			this.OnOff.Images.SetKeyName(0, "OFF.png");
			this.OnOff.Images.SetKeyName(1, "ON.png");
			// 
			// ServWork
			// 
			this.ServWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ServWork_DoWork);
			this.ServWork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ServWork_RunWorkerCompleted);
			// 
			// StatusImg
			// 
			this.StatusImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)((resources.GetObject("StatusImg.ImageStream"))));
			this.StatusImg.TransparentColor = System.Drawing.Color.Transparent;
			this.StatusImg.Images.SetKeyName(0, "trafficlight_red.png");
			this.StatusImg.Images.SetKeyName(1, "trafficlight_green.png");
			// 
			// Statusbar
			// 
			this.Statusbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusCount,
            this.StatusText,
            this.StatusProgress});
			resources.ApplyResources(this.Statusbar, "Statusbar");
			this.Statusbar.Name = "Statusbar";
			// 
			// StatusCount
			// 
			this.StatusCount.Name = "StatusCount";
			resources.ApplyResources(this.StatusCount, "StatusCount");
			// 
			// StatusText
			// 
			resources.ApplyResources(this.StatusText, "StatusText");
			this.StatusText.Name = "StatusText";
			this.StatusText.Spring = true;
			// 
			// StatusProgress
			// 
			this.StatusProgress.Name = "StatusProgress";
			resources.ApplyResources(this.StatusProgress, "StatusProgress");
			// 
			// BTDevice_FORM
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Pages);
			this.Controls.Add(this.Statusbar);
			this.Name = "BTDevice_FORM";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BTDevice_FORM_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BTDevice_FORM_FormClosing);
			this.Pages.ResumeLayout(false);
			this.PageInfo.ResumeLayout(false);
			this.PageInfo.PerformLayout();
			this.InfoMenu.ResumeLayout(false);
			this.CapMenu.ResumeLayout(false);
			this.ToolInfo.ResumeLayout(false);
			this.ToolInfo.PerformLayout();
			this.PageServ.ResumeLayout(false);
			this.PageServ.PerformLayout();
			this.ServMenu.ResumeLayout(false);
			this.ToolServ.ResumeLayout(false);
			this.ToolServ.PerformLayout();
			this.Statusbar.ResumeLayout(false);
			this.Statusbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Main Form Unmanaged TYPEs

		public enum EDeviceInfo
		{
			/// <summary>
			/// None
			/// </summary>
			hNone = 0,

			/// <summary>
			/// Has Details
			/// </summary>
			hDetails = 1 << 0,

			/// <summary>
			/// Has Services
			/// </summary>
			hServices = 1 << 1,

			/// <summary>
			/// Has Details and Services
			/// </summary>
			All = hDetails | hServices
		}

		#endregion

		#region Main Form Unmanaged Methods

		// BTDevice_FORM_FormClosing
		private void BTDevice_FORM_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			e.Cancel = ServWork.IsBusy;
			if (e.Cancel)
			{
				MessageBox.Show(rm.GetString("anInquiry"), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			GC.KeepAlive(this);
		}

		// BTDevice_FORM_FormClosed
		private void BTDevice_FORM_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			SaveConfig();
		}

		// ListInfo_DrawColumnHeader
		private void ListInfo_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		// ListInfo_DrawItem
		private void ListInfo_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
		{
			if ((type == dtRemote) &&
				((e.ItemIndex >= 4) && (e.ItemIndex <= 6)))
			{
				e.DrawDefault = false;
			}
			else
			{
				e.DrawDefault = true;
			}
			GC.KeepAlive(this);
		}

		// ListInfo_DrawSubItem
		private unsafe void ListInfo_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
		{
			bool on; System.Drawing.Image image;
			bool selected = ((e.ItemState & ListViewItemStates.Selected) != 0);
			Rectangle rectangle = e.Bounds;
			if (e.ColumnIndex == 0)
			{
				rectangle.X += 4;
				rectangle.Width -= 4;
			}
			SolidBrush solidBrush;
			if (selected)
			{
				solidBrush = (SolidBrush)SystemBrushes.Highlight;
			}
			else
			{
				solidBrush = (SolidBrush)SystemBrushes.Window;
			}
			e.Graphics.FillRectangle(solidBrush, rectangle);
			if (e.ColumnIndex == 1)
			{
				switch ((type == dtRemote) ? e.ItemIndex : -1)
				{
				case 4: { on = ((BlueCiuccW32.BTRemoteDevice*)dev)->genericHIDService(); break; }
				case 5: { on = ((BlueCiuccW32.BTRemoteDevice*)dev)->a2dpService(); break; }
				case 6: { on = ((BlueCiuccW32.BTRemoteDevice*)dev)->hfpService(); break; }
				default: { on = false; break; }
				}
				if (on)
				{
					image = img_y;
				}
				else
				{
					image = img_n;
				}
				int top = (rectangle.Height - image.Height) / 2;
				e.Graphics.DrawImage(image, rectangle.X + 3, (rectangle.Y + top), image.Width, image.Height);
				int shift = image.Width + 3;
				rectangle.X += shift;
				rectangle.Width -= shift;
			}
			StringFormat stringFormat = new StringFormat();
			stringFormat.LineAlignment = StringAlignment.Center;
			Brush brush;
			if (selected)
			{
				brush = SystemBrushes.HighlightText;
			}
			else
			{
				brush = SystemBrushes.WindowText;
			}
			e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, brush, rectangle, stringFormat);
			stringFormat.Dispose();
			if ((e.ColumnIndex == 1) &&
				((e.ItemState & ListViewItemStates.Focused) != 0))
			{
				Color color = solidBrush.Color;
				Pen pen = new Pen(Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B));
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				e.Graphics.DrawRectangle(pen,
					(e.Item.Bounds.X + 4), (e.Item.Bounds.Y),
					(e.Item.Bounds.Width - 5), (e.Item.Bounds.Height - 1));
				pen.Dispose();
			}

			e.DrawDefault = false;
			GC.KeepAlive(this);
		}

		// BtnAuthenticate_Click
		private unsafe void BtnAuthenticate_Click(object sender, System.EventArgs e)
		{
			if (BTAuth_FORM.AuthenticateDevice(this, dev))
			{
				InfoRefresh_Click(sender, e);
			}
		}

		// BtnDeauthenticate_Click
		private unsafe void BtnDeauthenticate_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(rm.GetString("DeauthMex"), Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (dev->deauthenticate())
				{
					InfoRefresh_Click(sender, e);
				}
			}
		}

		// InfoMenu_Opening
		private void InfoMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool b = (ListInfo.SelectedItems.Count > 0);
			InfoMenuItem1.Enabled = b;
			InfoMenuItem2.Enabled = b;
			InfoMenuItem3.Enabled = b;
			GC.KeepAlive(this);
		}

		// InfoMenuItemA_Click
		private void InfoMenuItemA_Click(object sender, System.EventArgs e)
		{
			int i;
			string clip = "";
			for (i = 0; i < ListInfo.Items.Count; i++)
			{
				if (i != 0)
				{
					clip += "\r\n";
				}
				clip += ListInfo.Items[i].SubItems[0].Text + " " +
							ListInfo.Items[i].SubItems[1].Text;
			}
			setClipboard(clip);
		}

		// InfoMenuItemB_Click
		private void InfoMenuItemB_Click(object sender, System.EventArgs e)
		{
			int i;
			string clip = "";
			for (i = 0; i < ListInfo.Items.Count; i++)
			{
				if (i != 0)
				{
					clip += "\r\n";
				}
				clip += ListInfo.Items[i].SubItems[0].Text;
			}
			setClipboard(clip);
		}

		// InfoMenuItemC_Click
		private void InfoMenuItemC_Click(object sender, System.EventArgs e)
		{
			int i;
			string clip = "";
			for (i = 0; i < ListInfo.Items.Count; i++)
			{
				if (i != 0)
				{
					clip += "\r\n";
				}
				clip += ListInfo.Items[i].SubItems[1].Text;
			}
			setClipboard(clip);
		}

		// InfoMenuItem1_Click
		private void InfoMenuItem1_Click(object sender, System.EventArgs e)
		{
			setClipboard(ListInfo.SelectedItems[0].SubItems[0].Text + " " +
				ListInfo.SelectedItems[0].SubItems[1].Text);
			GC.KeepAlive(this);
		}

		// InfoMenuItem2_Click
		private void InfoMenuItem2_Click(object sender, System.EventArgs e)
		{
			setClipboard(ListInfo.SelectedItems[0].SubItems[0].Text);
			GC.KeepAlive(this);
		}

		// InfoMenuItem3_Click
		private void InfoMenuItem3_Click(object sender, System.EventArgs e)
		{
			setClipboard(ListInfo.SelectedItems[0].SubItems[1].Text);
			GC.KeepAlive(this);
		}

		// CapMenuItem1_Click
		private void CapMenuItem1_Click(object sender, System.EventArgs e)
		{
			int i;
			string clip = "";
			for (i = 0; i < ListCOD.Items.Count; i++)
			{
				if (ListCOD.Items[i].ImageIndex == 1)
				{
					if (clip != string.Empty)
					{
						clip += ", ";
					}
					clip += ListCOD.Items[i].Text;
				}
			}
			setClipboard(clip);
		}

		// ServRefresh_Click
		private void ServRefresh_Click(object sender, System.EventArgs e)
		{
			// Start the asynchronous operation.
			StatusProgress.Style = ProgressBarStyle.Marquee;
			setStatusText(true, "BusyService");
			ServRefresh.Enabled = false;
			ServWork.RunWorkerAsync(ServCache.Checked);
			GC.KeepAlive(this);
		}

		// ServWork_RunWorkerCompleted
		private unsafe void ServWork_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			StatusProgress.Style = ProgressBarStyle.Blocks;
			setStatusText(false, "Ready");
			ServRefresh.Enabled = true;
			if (!((bool)(e.Result)))
			{
				MessageBox.Show(BlueCiuccNET.@base.toStr(err), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				RefreshServices();
			}
		}

		// ServViewItem1_Click
		private void ServViewItem1_Click(object sender, System.EventArgs e)
		{
			ChangeView(View.LargeIcon);
		}

		// ServViewItem2_Click
		private void ServViewItem2_Click(object sender, System.EventArgs e)
		{
			ChangeView(View.SmallIcon);
		}

		// ServViewItem3_Click
		private void ServViewItem3_Click(object sender, System.EventArgs e)
		{
			ChangeView(View.Details);
		}

		// ServViewItem4_Click
		private void ServViewItem4_Click(object sender, System.EventArgs e)
		{
			ChangeView(View.List);
		}

		// ServViewItem5_Click
		private void ServViewItem5_Click(object sender, System.EventArgs e)
		{
			ChangeView(View.Tile);
		}

		// ServView_DropDownOpening
		private void ServView_DropDownOpening(object sender, System.EventArgs e)
		{
			int i;

			for (i = 0; i < ServView.DropDownItems.Count; i++)
			{
				((ToolStripMenuItem)(ServView.DropDownItems[i])).Checked = false;
			}

			switch (ListServ.View)
			{
			case View.LargeIcon: { ServViewItem1.Checked = true; break; }
			case View.Details: { ServViewItem3.Checked = true; break; }
			case View.SmallIcon: { ServViewItem2.Checked = true; break; }
			case View.List: { ServViewItem4.Checked = true; break; }
			case View.Tile: { ServViewItem5.Checked = true; break; }
			}
			GC.KeepAlive(this);
		}

		// ServView_ButtonClick
		private void ServView_ButtonClick(object sender, System.EventArgs e)
		{
			switch (ListServ.View)
			{
			case View.LargeIcon: { ChangeView(View.SmallIcon); break; }
			case View.Details: { ChangeView(View.List); break; }
			case View.SmallIcon: { ChangeView(View.Details); break; }
			case View.List: { ChangeView(View.Tile); break; }
			case View.Tile: { ChangeView(View.LargeIcon); break; }
			}
		}

		// ListServ_DrawColumnHeader
		private void ListServ_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		// ListServ_DrawItem
		private void ListServ_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		// ListServ_DrawSubItem
		private void ListServ_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = true;
			GC.KeepAlive(this);
		}

		// ListServ_ColumnClick
		private void ListServ_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			SSort.SortColumn(e.Column);
			SortIconHeaderServices();
			ListServ.Sort();
			GC.KeepAlive(this);
		}

		// ServMenu_Opening
		private void ServMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool b = (ListServ.SelectedItems.Count > 0);
			int i;
			for (i = 0; i < ServMenu.Items.Count; i++)
			{
				ServMenu.Items[i].Enabled = b;
			}
			GC.KeepAlive(this);
		}

		// ServMenuItem0_Click
		private void ServMenuItem0_Click(object sender, System.EventArgs e)
		{
			if (ListServ.SelectedItems[0].SubItems[1].Text != string.Empty)
			{
				setClipboard(ListServ.SelectedItems[0].SubItems[0].Text + " (" +
					ListServ.SelectedItems[0].SubItems[1].Text + ") " +
					ListServ.SelectedItems[0].SubItems[2].Text + ":" +
					ListServ.SelectedItems[0].SubItems[3].Text);
			}
			else
			{
				setClipboard(ListServ.SelectedItems[0].SubItems[0].Text + " " +
					ListServ.SelectedItems[0].SubItems[2].Text + ":" +
					ListServ.SelectedItems[0].SubItems[3].Text);
			}
			GC.KeepAlive(this);
		}

		// ServMenuCommon_Click
		private void ServMenuCommon_Click(object sender, System.EventArgs e)
		{
			int column = (int)((ToolStripMenuItem)sender).Tag;
			setClipboard(ListServ.SelectedItems[0].SubItems[column].Text);
			GC.KeepAlive(this);
		}
		#endregion
	}
}
