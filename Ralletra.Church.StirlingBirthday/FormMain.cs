/*
 * Main window listing birthday and other anniversary items supplied by BusinessLogic, and
 * controlling a home screen plugin. On load it sets the home screen menu items from
 * BusinessLogic.IsCHomeInstalled and the plugin's installed state, creates BusinessLogic and shows
 * the upcoming items. The View items switch between the upcoming and the full list, and each
 * switch rebuilds the ListView through LoadListView. Each row keeps the contact's Outlook id in
 * its Tag, which the Details item and the Enter key parse to open that contact. The remaining
 * items add or remove the plugin, force an update and toggle a stored auto-update setting that
 * schedules a nightly launch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using Ralletra.Church.StirlingBirthday.Library;
using Microsoft.WindowsMobile.PocketOutlook;


namespace Ralletra.Church.StirlingBirthday
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Created in FormMain_Load, and the menu handlers below use it without checking; it stays
        /// null if the constructor threw.
        /// </summary>
        private BusinessLogic m_Logic;

        public FormMain()
        {
            InitializeComponent();
        }


        private void FormMain_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Three menu states: no host means every home screen item is disabled; host
                // without plugin enables only Show; host with plugin enables all and mirrors the
                // stored AutoUpdate setting.
                if (!BusinessLogic.IsCHomeInstalled)
                {
                    menuItemUpdateHome.Enabled = false;
                    menuItemShowHomeScreenPlugin.Checked = false;
                    menuItemShowHomeScreenPlugin.Enabled = false;

                    menuItemAutoUpdateHomeScreen.Checked = false;
                    menuItemAutoUpdateHomeScreen.Enabled = false;
                }
                else
                {
                    menuItemShowHomeScreenPlugin.Enabled = true;

                    if (BusinessLogic.IsStirlingBirthdayPluginInstalled)
                    {
                        menuItemUpdateHome.Enabled = true;
                        menuItemShowHomeScreenPlugin.Checked = true;

                        menuItemAutoUpdateHomeScreen.Enabled = true;
                        menuItemAutoUpdateHomeScreen.Checked = BusinessLogic.AutoUpdate;
                    }
                    else
                    {
                        menuItemUpdateHome.Enabled = false;
                        menuItemShowHomeScreenPlugin.Checked = false;

                        menuItemAutoUpdateHomeScreen.Enabled = false;
                        menuItemAutoUpdateHomeScreen.Checked = false;
                    }
                }

                // Load our contact list
                m_Logic = new BusinessLogic();
                // Starts in the upcoming view, matching the designer, where "Next 30 Days" is
                // checked by default.
                LoadListView(m_Logic.GetBirthdaysForNextXDaysSortedRelativeToToday(UIConstants.NUM_DAYS_TO_SHOW));
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;

                MessageBox.Show(ex.Message, "Stirling Birthday Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                // Without the contacts the menus have nothing to work on. The form is closed once
                // loading has finished.
                if (m_Logic == null)
                {
                    // Reached only when the BusinessLogic constructor threw; if only the list load
                    // failed, the form stays open.
                    BeginInvoke(new MethodInvoker(Close));
                }
            }
            finally
            {
                // A failure while loading is shown, and the wait cursor is still cleared.
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Clears and rebuilds the list in the order given, so sorting is left to BusinessLogic.
        /// Image 0 marks birthdays and image 1 every other item type, matching the two images in
        /// imageListIcons.
        /// </summary>
        private void LoadListView(List<AnniversaryItem> items)
        {
            listViewBirthdays.Items.Clear();

            foreach (AnniversaryItem item in items)
            {
                ListViewItem lvItem = new ListViewItem();
                lvItem.Text = item.LastName + ", " + item.FirstName;

                if (item.ItemType.Equals(AnniversaryItemType.Birthday))
                    lvItem.ImageIndex = 0;
                else
                    lvItem.ImageIndex = 1;

                // Read back as text and parsed with int.Parse when a contact is opened.
                lvItem.Tag = item.OutlookId;

                // Sub Items
                lvItem.SubItems.Add(item.Date.ToShortDateString());
                // Third column, under the "Years" header.
                lvItem.SubItems.Add(item.Years.ToString());

                // Add it
                listViewBirthdays.Items.Add(lvItem);
            }
        }


        private void menuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// The menu item is enabled only while the plugin is shown, as set by FormMain_Load and the
        /// Show toggle.
        /// </summary>
        private void menuItemUpdateHome_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            m_Logic.UpdateHomeScreen(UIConstants.NUM_DAYS_TO_SHOW);

            Cursor.Current = Cursors.Default;
        }


        private void menuItemViewAll_Click(object sender, EventArgs e)
        {
            // The two View items act as a pair; clicking the one already checked does nothing and
            // avoids a reload.
            if (!menuItemViewAll.Checked)
            {
                menuItemViewAll.Checked = true;
                menuItemViewUpcoming.Checked = false;

                LoadListView(m_Logic.GetAllBirthdaysSortedRelativeToToday());
            }
        }


        private void menuItemViewUpcoming_Click(object sender, EventArgs e)
        {
            if (!menuItemViewUpcoming.Checked)
            {
                menuItemViewUpcoming.Checked = true;
                menuItemViewAll.Checked = false;

                LoadListView(m_Logic.GetBirthdaysForNextXDaysSortedRelativeToToday(UIConstants.NUM_DAYS_TO_SHOW));
            }
        }


        private void menuItemShowHomeScreenPlugin_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The installed checks stop the plugin being added twice or removed when absent.
                // If AddHomePagePlugin or RemoveHomePagePlugin throws, the menu updates below are
                // skipped and the menus keep their previous state.
                if (!menuItemShowHomeScreenPlugin.Checked)
                {
                    if (!BusinessLogic.IsStirlingBirthdayPluginInstalled)
                    {
                        m_Logic.AddHomePagePlugin(UIConstants.NUM_DAYS_TO_SHOW);
                    }

                    menuItemShowHomeScreenPlugin.Checked = true;
                    menuItemUpdateHome.Enabled = true;

                    menuItemAutoUpdateHomeScreen.Enabled = true;
                    menuItemAutoUpdateHomeScreen.Checked = BusinessLogic.AutoUpdate;
                }
                else
                {
                    if (BusinessLogic.IsStirlingBirthdayPluginInstalled)
                    {
                        m_Logic.RemoveHomePagePlugin();
                    }

                    menuItemShowHomeScreenPlugin.Checked = false;
                    menuItemUpdateHome.Enabled = false;

                    menuItemAutoUpdateHomeScreen.Enabled = false;
                    menuItemAutoUpdateHomeScreen.Checked = false;
                }
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;

                MessageBox.Show(ex.Message, "Stirling Birthday Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        private void menuItemLaunchContacts_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used. A tag that does not parse, or a contact that
            // fails to open, is ignored and nothing happens.
            if (listViewBirthdays.SelectedIndices.Count > 0)
            {
                try
                {
                    int nId = int.Parse(listViewBirthdays.Items[listViewBirthdays.SelectedIndices[0]].Tag.ToString());
                    OpenContact(nId);
                }
                catch
                {
                }
            }
        }


        private void OpenContact(int id)
        {
            // Builds a Pocket Outlook contact from the stored item id and shows it modally.
            Contact c = new Contact(new ItemId(id));
            c.ShowDialog();
        }


        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so the form sees Enter before the list view; Enter
            // does what Details does.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    if (listViewBirthdays.SelectedIndices.Count > 0)
                    {
                        try
                        {
                            int nId = int.Parse(listViewBirthdays.Items[listViewBirthdays.SelectedIndices[0]].Tag.ToString());
                            OpenContact(nId);
                        }
                        catch
                        {
                        }
                    }
                    break;
            }
        }


        private void menuItemAutoUpdateHomeScreen_Click(object sender, EventArgs e)
        {
            // Turning it off only clears the stored setting; no scheduled run is cancelled here.
            if (menuItemAutoUpdateHomeScreen.Checked)
            {
                menuItemAutoUpdateHomeScreen.Checked = false;
                BusinessLogic.AutoUpdate = false;
            }
            else
            {
                menuItemAutoUpdateHomeScreen.Checked = true;
                BusinessLogic.AutoUpdate = true;

                // Schedule to run at 1 AM in the morning everyday
                string sPath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
                DateTime tTime = DateTime.Today.AddDays(1);

                // Built from tomorrow's date with the time 01:00:00, so clicking at any hour today
                // schedules the next run for 1 AM tomorrow.
                BusinessLogic.ScheduleApplication(sPath, new DateTime(tTime.Year, tTime.Month, tTime.Day, 1, 0, 0));
            }
        }


        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            FormAbout formAbout = new FormAbout();
            formAbout.ShowDialog();
        }


        private void FormMain_Resize(object sender, EventArgs e)
        {
            // Scales the designer widths, set for a 320-pixel form, to the current width. For a
            // width of 480 the factor is 1.5, giving 244, 120 and 97 after truncation.
            float fModifier = Width / 320F;

            columnHeaderName.Width = (int)(163 * fModifier);
            columnHeaderDate.Width = (int)(80 * fModifier);
            columnHeaderYears.Width = (int)(65 * fModifier);
        }
    }
}
