using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Xml;
using System.Reflection;

namespace Ralletra.Church.StirlingBirthday.Library
{
    /// <summary>
    /// Contacts are read once, in the constructor; every query below works on that snapshot, so
    /// contact edits show up only in a new instance.
    /// </summary>
    public class BusinessLogic
    {
        private List<AnniversaryItem> m_ContactList = new List<AnniversaryItem>();
        private RegistrySettings m_RegistrySettings;

        /// <summary>
        /// Returns whether Sliding Home Screen is installed.
        /// </summary>
        public static bool IsCHomeInstalled
        {
            get { return RegistrySettings.IsCHomeInstalled; }
        }

        /// <summary>
        /// Determines if StirlingBirthday plugin has been added to Sliding Home Screen.
        /// </summary>
        public static bool IsStirlingBirthdayPluginInstalled
        {
            get { return RegistrySettings.StirlingBirthdayPluginExists; }
        }

        private string m_ImagesPath;
        private string m_AppPath;
        
        /// <summary>
        /// Gets or sets if Auto update is turned on.
        /// </summary>
        public static bool AutoUpdate
        {
            get { return RegistrySettings.AutoUpdate; }
            set { RegistrySettings.AutoUpdate = value; }
        }

        public BusinessLogic()
        {
            // The executable is expected in the same folder as this library; this path is used
            // both to launch the app from a page and for its images folder.
            m_AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + Path.DirectorySeparatorChar + "StirlingBirthday.exe";
            m_ImagesPath = Path.GetDirectoryName(m_AppPath) + Path.DirectorySeparatorChar + "Images";

            OutlookSession session = new OutlookSession();

            AnniversaryItem anniversary;
            AnniversaryItem birthday;

            foreach (Contact contact in session.Contacts.Items)
            {
                // Dates equal to this value are treated as unset and skipped. Because day and
                // month are both 1, the string parses to the same date under either day-first or
                // month-first cultures.
                if (contact.Anniversary != DateTime.Parse("1/1/1601"))
                {
                    // One contact can produce two items, an anniversary and a birthday, with the
                    // same ItemId.
                    if (contact.Picture == null)
                        anniversary = new AnniversaryItem(contact.FirstName, contact.LastName, contact.Anniversary, AnniversaryItemType.Anniversary, contact.ItemId.ToString());
                    else
                        anniversary = new AnniversaryItem(contact.FirstName, contact.LastName, contact.Anniversary, contact.Picture, AnniversaryItemType.Anniversary, contact.ItemId.ToString());

                    m_ContactList.Add(anniversary);

                }

                if (contact.Birthday != DateTime.Parse("1/1/1601"))
                {
                    if (contact.Picture == null)
                        birthday = new AnniversaryItem(contact.FirstName, contact.LastName, contact.Birthday, AnniversaryItemType.Birthday, contact.ItemId.ToString());
                    else
                        birthday = new AnniversaryItem(contact.FirstName, contact.LastName, contact.Birthday, contact.Picture, AnniversaryItemType.Birthday, contact.ItemId.ToString());

                    m_ContactList.Add(birthday);
                }
            }

            session.Dispose();
        }

        /// <summary>
        /// Get all birthdays stored in the Pocket Outlook contacts database.
        /// </summary>
        /// <returns>List of AnniversaryItems</returns>
        public List<AnniversaryItem> GetAllBirthdays()
        {
            // Order by date and then last and first names.
            List<AnniversaryItem> list = m_ContactList.
                OrderBy(item => item.Date.Month).
                ThenBy(item => item.Date.Day).
                ThenBy(item => item.LastName).
                ThenBy(item => item.FirstName).
                ToList();

            return list;
        }

        /// <summary>
        /// Get all birthdays stored in the Pocket Outlook contacts database sorted by ascending relativeness to today.
        /// </summary>
        /// <returns>List of AnniversaryItems sorted by ascending relativeness to today</returns>
        public List<AnniversaryItem> GetAllBirthdaysSortedRelativeToToday()
        {
            // OrderBy is stable, so items on the same day keep contact order, with the anniversary
            // ahead of the birthday for the same contact.
            List<AnniversaryItem> list = m_ContactList.
                OrderBy(item => item.NumDaysUntilDate).
                ToList();

            return list;
        }

        /// <summary>
        /// Get the birthdays coming up in the next X number of days sorted by ascending relativeness to today.
        /// </summary>
        /// <param name="Days">Number of days to look ahead from today</param>
        /// <returns>List of AnniversaryItems sorted by ascending relativeness to today</returns>
        public List<AnniversaryItem> GetBirthdaysForNextXDaysSortedRelativeToToday(int Days)
        {
            // Days is inclusive: 0 keeps only today's dates, 7 keeps today through seven days
            // ahead.
            List<AnniversaryItem> list = m_ContactList.
                Where(item => item.NumDaysUntilDate <= Days).
                OrderBy(item => item.NumDaysUntilDate).
                ToList();

            return list;
        }

        /// <summary>
        /// Get the birthdays coming up in the next X number of days sorted by ascending relativeness to today, limited to the first Max records.
        /// </summary>
        /// <param name="Days">Number of days to look ahead from today</param>
        /// <param name="MaxRecords">Limits list to the number of records specified</param>
        /// <returns>List of AnniversaryItems sorted by ascending relativeness to today</returns>
        public List<AnniversaryItem> GetBirthdaysForNextXDaysSortedRelativeToToday(int Days, int MaxRecords)
        {
            List<AnniversaryItem> list = m_ContactList.
                Where(item => item.NumDaysUntilDate <= Days).
                OrderBy(item => item.NumDaysUntilDate).
                ToList();

            // The list is already nearest-first, so trimming from the end keeps the MaxRecords
            // closest dates. MaxRecords must not be negative.
            if (list.Count > MaxRecords)
            {
                while (list.Count > MaxRecords)
                {
                    list.RemoveAt(list.Count - 1);
                }
            }

            return list;
        }

        /// <summary>
        /// Updates the registry so that Sliding Home Screen will show an updated view of upcoming birthdays.
        /// </summary>
        /// <param name="DaysToShow">The number of days to look ahead when displaying upcoming birthdays.</param>
        public void UpdateHomeScreen(int DaysToShow)
        {
            // RegistrySettings is created on first use by whichever public method runs first.
            if (m_RegistrySettings == null)
            {
                m_RegistrySettings = new RegistrySettings();
            }

            if (RegistrySettings.StirlingBirthdayPluginExists)
            {
                List<AnniversaryItem> ContactList = GetBirthdaysForNextXDaysSortedRelativeToToday(DaysToShow, Constants.MAX_PLUGIN_PAGES);

                // Clear any existing pages so we can start fresh.
                m_RegistrySettings.ClearPages();

                // Clear any images that were previously saved.
                ClearCachedPictures();

                // Add an entry to the list
                foreach (AnniversaryItem item in ContactList)
                {
                    // Pictures are saved only after the images folder has been emptied above, so
                    // the order of those two clears and this loop matters.
                    String ImagePath = item.SavePicture(m_ImagesPath);

                    // For example, "First Last's Birthday".
                    String Title = item.FirstName + " " + item.LastName + "'s ";

                    if (item.ItemType.Equals(AnniversaryItemType.Anniversary))
                    {
                        Title += "Anniversary";
                    }
                    else
                    {
                        Title += "Birthday";
                    }

                    // For example, "3 days - <short date> - 30 Years Old" for a birthday; an
                    // anniversary has no " Old".
                    String Caption = "";
                    if (item.NumDaysUntilDate == 0)
                        Caption += "Today - ";
                    else
                        Caption += item.NumDaysUntilDate + " days - ";

                    Caption += item.Date.ToShortDateString() + " - " + item.Years + " Years";
                    if (item.ItemType.Equals(AnniversaryItemType.Birthday))
                    {
                        Caption += " Old";
                    }

                    m_RegistrySettings.AddPage(ImagePath, m_AppPath, "Launch", m_AppPath, Title, Caption);
                }

                // Update the Sliding Home Screen pages.
                RefreshHomeScreen();
            }
        }

        /// <summary>
        /// Does nothing if the plugin is already registered. Throws StirlingBirthdayException when
        /// Sliding Home Screen is missing.
        /// </summary>
        public void AddHomePagePlugin(int NumberOfDays)
        {
            if (m_RegistrySettings == null)
            {
                m_RegistrySettings = new RegistrySettings();
            }

            if (!RegistrySettings.StirlingBirthdayPluginExists)
            {
                if (!RegistrySettings.IsCHomeInstalled)
                {
                    throw new StirlingBirthdayException("Unable to add Stirling Birthday plugin.  Sliding Home Screen is not installed.");
                }
                m_RegistrySettings.AddHomePagePluginToRegistry();

                AddPluginToHomeScreenXml();

                // UpdateHomeScreen writes pages only when the plugin check passes, so it must
                // follow the registry step above.
                UpdateHomeScreen(NumberOfDays);
            }
        }

        /// <summary>
        /// Quietly does nothing unless both the plugin and Sliding Home Screen are present.
        /// </summary>
        public void RemoveHomePagePlugin()
        {
            if (m_RegistrySettings == null)
            {
                m_RegistrySettings = new RegistrySettings();
            }

            if ((RegistrySettings.StirlingBirthdayPluginExists) && RegistrySettings.IsCHomeInstalled)
            {
                m_RegistrySettings.RemovePluginFromHomePage();

                RemovePluginFromHomeScreenXml();


                // Need to force a refresh of the plugin data.
                RefreshHomeScreen();
            }
        }

        /// <summary>
        /// Deletes every file in the images folder, not only ones written here. A missing folder is
        /// a no-op.
        /// </summary>
        private void ClearCachedPictures()
        {
            if (Directory.Exists(m_ImagesPath))
            {
                string[] FileList = Directory.GetFiles(m_ImagesPath);

                foreach (string FileName in FileList)
                {
                    File.Delete(FileName);
                }
            }
        }

        private void AddPluginToHomeScreenXml()
        {
            string XmlPath = RegistrySettings.GetHomeScreenXMLPath();

            bool FilesChanged = false;

            // An empty path or missing file skips the edit, and any failure inside is swallowed.
            // Either way the registry change stands without the XML one.
            if ((XmlPath.Length > 0) && (File.Exists(XmlPath)))
            {
                try
                {

                    XmlDocument doc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities.
                    doc.XmlResolver = null;
                    doc.Load(XmlPath);

                    // Walks the plugin element and its following sibling elements, skipping
                    // comments.
                    XmlElement element = (XmlElement)doc.SelectSingleNode(@"home/plugin");

                    while (element != null)
                    {
                        if (element.HasAttribute("clsid"))
                        {
                            XmlAttribute attribute = element.GetAttributeNode("clsid");
                            if (attribute != null)
                            {
                                // Ordinal, case-sensitive string match against the clsid text in
                                // the file.
                                if (attribute.Value == Constants.GUID_CHOME)
                                {
                                    XmlElement pluginsElement = (XmlElement)element.SelectSingleNode("Plugins");

                                    if (pluginsElement != null)
                                    {
                                        if (pluginsElement.HasAttribute("Order"))
                                        {
                                            attribute = pluginsElement.GetAttributeNode("Order");
                                            if (attribute != null)
                                            {
                                                // For example, "A;B" becomes
                                                // "A;B;CStirlingBirthday". An entry left behind
                                                // by a plugin key removed by hand is not doubled.
                                                if (Array.IndexOf(attribute.Value.Split(';'), Constants.PLUGIN_NAME) < 0)
                                                {
                                                    attribute.Value += ";" + Constants.PLUGIN_NAME;
                                                    FilesChanged = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        element = (XmlElement)element.SelectSingleNode("following-sibling::*[1]");
                    }
                    // The original attributes, such as read-only, are put back after saving. If
                    // Save throws, the file is left as Normal.
                    if (FilesChanged)
                    {
                        // File must be have attribute property changed to be saved
                        FileInfo fileInfo = new FileInfo(XmlPath);
                        FileAttributes fileAttributes = fileInfo.Attributes;
                        fileInfo.Attributes = FileAttributes.Normal;

                        // Save XML files
                        doc.Save(XmlPath);
                        fileInfo.Attributes = fileAttributes;
                    }
                }
                catch (System.Exception)
                {
                    // Not worried about it.
                }
            }
        }

        private void RemovePluginFromHomeScreenXml()
        {
            string XmlPath = RegistrySettings.GetHomeScreenXMLPath();

            bool FilesChanged = false;

            if ((XmlPath.Length > 0) && (File.Exists(XmlPath)))
            {
                try
                {

                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(XmlPath);

                    XmlElement element = (XmlElement)doc.SelectSingleNode(@"home/plugin");

                    while (element != null)
                    {
                        if (element.HasAttribute("clsid"))
                        {
                            XmlAttribute attribute = element.GetAttributeNode("clsid");
                            if (attribute != null)
                            {
                                if (attribute.Value == Constants.GUID_CHOME)
                                {
                                    XmlElement pluginsElement = (XmlElement)element.SelectSingleNode("Plugins");

                                    if (pluginsElement != null)
                                    {
                                        if (pluginsElement.HasAttribute("Order"))
                                        {
                                            attribute = pluginsElement.GetAttributeNode("Order");
                                            if (attribute != null)
                                            {
                                                if (attribute.Value.Contains(Constants.PLUGIN_NAME))
                                                {
                                                    // Removes only the first occurrence. For example,
                                                    // "A;CStirlingBirthday;B" becomes "A;;B", and the
                                                    // next step makes it "A;B".
                                                    attribute.Value = attribute.Value.Remove(attribute.Value.IndexOf(Constants.PLUGIN_NAME), Constants.PLUGIN_NAME.Length);
                                                    
                                                    if (attribute.Value.Contains(";;"))
                                                    {
                                                        // Drops one semicolon from the first doubled pair
                                                        // only.
                                                        attribute.Value = attribute.Value.Remove(attribute.Value.IndexOf(";;"), 1);
                                                    }

                                                    // For example, "A;" becomes "A" when the plugin was
                                                    // last in the order.
                                                    if (attribute.Value.EndsWith(";"))
                                                    {
                                                        attribute.Value = attribute.Value.Substring(0, attribute.Value.Length - 1);
                                                    }

                                                    // "CStirlingBirthday;A" becomes ";A", then "A".
                                                    if (attribute.Value.StartsWith(";"))
                                                    {
                                                        attribute.Value = attribute.Value.Substring(1);
                                                    }

                                                    FilesChanged = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        element = (XmlElement)element.SelectSingleNode("following-sibling::*[1]");
                    }
                    if (FilesChanged)
                    {
                        // File must be have attribute property changed to be saved
                        FileInfo fileInfo = new FileInfo(XmlPath);
                        FileAttributes fileAttributes = fileInfo.Attributes;
                        fileInfo.Attributes = FileAttributes.Normal;

                        // Save XML files
                        doc.Save(XmlPath);
                        fileInfo.Attributes = fileAttributes;
                    }
                }
                catch (System.Exception)
                {
                    // Not worried about it.
                }
            }
        }

        /// <summary>
        /// Tells Sliding Home Screen to reload its plugin data.
        /// </summary>
        private void RefreshHomeScreen()
        {
            Guid clsid = new Guid(Constants.GUID_CHOME);
            Win32API.SHOnPluginDataChange(ref clsid);
        }

        /// <summary>
        /// Schedule an application to run at the given time.
        /// </summary>
        /// <param name="fileName">The path to the application to run.</param>
        /// <param name="startTime">The time to run the application.</param>
        /// <returns>True or False, whether the application was successfully scheduled.</returns>
        public static bool ScheduleApplication(string fileName, DateTime startTime)
        {
            // Utilize the Win32 PInvoke to Schedule an application.
            return Win32API.ScheduleApplication(fileName, startTime);
        }
    }
}
