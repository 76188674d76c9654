namespace Ralletra.Church.StirlingBirthday {
    partial class FormMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows CE Form Designer-generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemLaunchContacts = new System.Windows.Forms.MenuItem();
            this.menuItemMenu = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemViewUpcoming = new System.Windows.Forms.MenuItem();
            this.menuItemViewAll = new System.Windows.Forms.MenuItem();
            this.menuItemHomeScreen = new System.Windows.Forms.MenuItem();
            this.menuItemShowHomeScreenPlugin = new System.Windows.Forms.MenuItem();
            this.menuItemAutoUpdateHomeScreen = new System.Windows.Forms.MenuItem();
            this.menuItemUpdateHome = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.listViewBirthdays = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderYears = new System.Windows.Forms.ColumnHeader();
            this.imageListIcons = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemLaunchContacts);
            this.mainMenu1.MenuItems.Add(this.menuItemMenu);
            // 
            // menuItemLaunchContacts
            // 
            this.menuItemLaunchContacts.Text = "&Details";
            this.menuItemLaunchContacts.Click += new System.EventHandler(this.menuItemLaunchContacts_Click);
            // 
            // menuItemMenu
            // 
            this.menuItemMenu.MenuItems.Add(this.menuItemView);
            this.menuItemMenu.MenuItems.Add(this.menuItemHomeScreen);
            this.menuItemMenu.MenuItems.Add(this.menuItemAbout);
            this.menuItemMenu.MenuItems.Add(this.menuItemExit);
            this.menuItemMenu.Text = "&Menu";
            // 
            // menuItemView
            // 
            this.menuItemView.MenuItems.Add(this.menuItemViewUpcoming);
            this.menuItemView.MenuItems.Add(this.menuItemViewAll);
            this.menuItemView.Text = "&View";
            // 
            // menuItemViewUpcoming
            // 
            this.menuItemViewUpcoming.Checked = true;
            this.menuItemViewUpcoming.Text = "Next 30 Days";
            this.menuItemViewUpcoming.Click += new System.EventHandler(this.menuItemViewUpcoming_Click);
            // 
            // menuItemViewAll
            // 
            this.menuItemViewAll.Text = "All";
            this.menuItemViewAll.Click += new System.EventHandler(this.menuItemViewAll_Click);
            // 
            // menuItemHomeScreen
            // 
            this.menuItemHomeScreen.MenuItems.Add(this.menuItemShowHomeScreenPlugin);
            this.menuItemHomeScreen.MenuItems.Add(this.menuItemAutoUpdateHomeScreen);
            this.menuItemHomeScreen.MenuItems.Add(this.menuItemUpdateHome);
            this.menuItemHomeScreen.Text = "&Home Screen Plugin";
            // 
            // menuItemShowHomeScreenPlugin
            // 
            this.menuItemShowHomeScreenPlugin.Text = "Show &Home Screen Plugin";
            this.menuItemShowHomeScreenPlugin.Click += new System.EventHandler(this.menuItemShowHomeScreenPlugin_Click);
            // 
            // menuItemAutoUpdateHomeScreen
            // 
            this.menuItemAutoUpdateHomeScreen.Text = "&Auto Update Home Screen";
            this.menuItemAutoUpdateHomeScreen.Click += new System.EventHandler(this.menuItemAutoUpdateHomeScreen_Click);
            // 
            // menuItemUpdateHome
            // 
            this.menuItemUpdateHome.Text = "Force &Update Home Screen";
            this.menuItemUpdateHome.Click += new System.EventHandler(this.menuItemUpdateHome_Click);
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Text = "&About";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Text = "E&xit";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // listViewBirthdays
            // 
            this.listViewBirthdays.Columns.Add(this.columnHeaderName);
            this.listViewBirthdays.Columns.Add(this.columnHeaderDate);
            this.listViewBirthdays.Columns.Add(this.columnHeaderYears);
            this.listViewBirthdays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewBirthdays.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.listViewBirthdays.FullRowSelect = true;
            this.listViewBirthdays.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewBirthdays.Location = new System.Drawing.Point(0, 0);
            this.listViewBirthdays.Name = "listViewBirthdays";
            this.listViewBirthdays.Size = new System.Drawing.Size(320, 186);
            this.listViewBirthdays.SmallImageList = this.imageListIcons;
            this.listViewBirthdays.TabIndex = 0;
            this.listViewBirthdays.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 163;
            // 
            // columnHeaderDate
            // 
            this.columnHeaderDate.Text = "Date";
            this.columnHeaderDate.Width = 80;
            // 
            // columnHeaderYears
            // 
            this.columnHeaderYears.Text = "Years";
            this.columnHeaderYears.Width = 65;
            // 
            // imageListIcons
            // 
            this.imageListIcons.Images.Clear();
            this.imageListIcons.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageListIcons.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.listViewBirthdays);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "FormMain";
            this.Text = "Stirling Birthday";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemLaunchContacts;
        private System.Windows.Forms.MenuItem menuItemMenu;
        private System.Windows.Forms.MenuItem menuItemExit;
        private System.Windows.Forms.ListView listViewBirthdays;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderDate;
        private System.Windows.Forms.ImageList imageListIcons;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.MenuItem menuItemViewAll;
        private System.Windows.Forms.MenuItem menuItemViewUpcoming;
        private System.Windows.Forms.ColumnHeader columnHeaderYears;
        private System.Windows.Forms.MenuItem menuItemShowHomeScreenPlugin;
        private System.Windows.Forms.MenuItem menuItemUpdateHome;
        private System.Windows.Forms.MenuItem menuItemAutoUpdateHomeScreen;
        private System.Windows.Forms.MenuItem menuItemHomeScreen;
        private System.Windows.Forms.MenuItem menuItemAbout;
    }
}
