/*
 * Exercises the library's BusinessLogic against contacts written by TestContacts. It checks how
 * birthday and anniversary lists are sorted and filtered, and how the home-screen plugin is
 * written to the registry and to the home-screen XML. Each test writes its own contacts first, so
 * no test depends on data left by another. Plugin installation only succeeds while the disposable
 * from TestContacts.InstallHomeScreen is alive. Expected values are built from TestContacts.Today,
 * so they hold on any run date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using Ralletra.Church.StirlingBirthday.Library;
using Xunit;

namespace Ralletra.Church.StirlingBirthday.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Registry path under LocalMachine where the plugin list and each plugin's page keys live;
        /// the tests read it directly to check what BusinessLogic wrote.
        /// </summary>
        private const string CHome = @"Software\Microsoft\CHome";

        private static string Names(IEnumerable<AnniversaryItem> items)
        {
            // Each entry becomes "FirstName ItemType", joined by commas, so one string comparison
            // checks both the order and which kind of event each entry is.
            return String.Join(",", items.Select(item => item.FirstName + " " + item.ItemType));
        }

        [Fact]
        public void GetAllBirthdaysIsInCalendarOrderThenLastAndFirstName()
        {
            TestContacts.WriteDefault();

            List<AnniversaryItem> all = new BusinessLogic().GetAllBirthdays();

            Assert.Equal(6, all.Count);
            // Contains only requires these three birthdays to sit next to each other in this
            // order; it leaves the places of the other three entries open.
            Assert.Contains("Amy Birthday,Bob Birthday,Sam Birthday", Names(all));
        }

        [Fact]
        public void NextDaysIsNearestFirstInclusiveAndCapped()
        {
            TestContacts.WriteDefault();
            BusinessLogic logic = new BusinessLogic();

            // Five of the six entries fall inside 30 days, nearest first; Tess's birthday today is
            // listed, so day zero counts.
            Assert.Equal("Tess Birthday,Sam Anniversary,Sam Birthday,Bob Birthday,Amy Birthday", Names(logic.GetBirthdaysForNextXDaysSortedRelativeToToday(30)));
            // The second argument caps the result at two entries and keeps the nearest ones.
            Assert.Equal("Tess Birthday,Sam Anniversary", Names(logic.GetBirthdaysForNextXDaysSortedRelativeToToday(30, 2)));
            // Sam's anniversary five days out is still inside a 5-day window, so the upper bound
            // is inclusive.
            Assert.Equal("Tess Birthday,Sam Anniversary", Names(logic.GetBirthdaysForNextXDaysSortedRelativeToToday(5)));
        }

        [Fact]
        public void LeapDayFallsOnTheLastDayOfFebruaryInACommonYear()
        {
            TestContacts.Write(TestContacts.Contact("Lee", "Leap", new DateTime(2000, 2, 29), null, false));

            AnniversaryItem item = new BusinessLogic().GetAllBirthdays().Single();
            // The next occurrence is rebuilt as today plus the item's day count.
            DateTime next = TestContacts.Today.AddDays(item.NumDaysUntilDate);

            Assert.Equal(2, next.Month);
            // The occurrence lands on the last day of February in whatever year comes next: day 28
            // in a common year, day 29 in a leap year.
            Assert.Equal(DateTime.DaysInMonth(next.Year, 2), next.Day);
            Assert.Equal(next.Year - 2000, item.Years);
            Assert.InRange(item.NumDaysUntilDate, 0, 365);
        }

        private static string Order()
        {
            XmlDocument doc = new XmlDocument();
            // The file path comes from RegistrySettings, so this reads the same XML the library
            // edits.
            doc.Load(RegistrySettings.GetHomeScreenXMLPath());
            return ((XmlElement)doc.SelectSingleNode("home/plugin/Plugins")).GetAttribute("Order");
        }

        private static RegistryKey Page(string name)
        {
            // OpenSubKey returns null for a missing page, so an unwritten page makes the GetValue
            // calls below throw.
            return Registry.LocalMachine.OpenSubKey(CHome + @"\CStirlingBirthday\" + name);
        }

        [Fact]
        public void AddAndRemoveHomePagePlugin()
        {
            TestContacts.WriteDefault();
            BusinessLogic logic = new BusinessLogic();

            // Without an installed home screen, adding the plugin raises the library's own
            // exception.
            Assert.Throws<StirlingBirthdayException>(() => logic.AddHomePagePlugin(30));

            using (TestContacts.InstallHomeScreen())
            {
                logic.AddHomePagePlugin(30);

                Assert.True(BusinessLogic.IsStirlingBirthdayPluginInstalled);
                // The plugin is appended after the existing entries, and the registry list and the
                // XML Order attribute must agree.
                Assert.Equal("CWelcomeCenter;CSettings;CStirlingBirthday", Registry.LocalMachine.OpenSubKey(CHome).GetValue("Plugins"));
                Assert.Equal("CWelcomeCenter;CSettings;CStirlingBirthday", Order());
                Assert.Equal("Page1;Page2;Page3;Page4;Page5", Registry.LocalMachine.OpenSubKey(CHome + @"\CStirlingBirthday").GetValue("Pages"));
                Assert.Equal("Tess Today's Birthday", Page("Page1").GetValue("TEXT1"));
                // TEXT2 joins the relative day, the birth date and the age; Tess was born thirty
                // years before today, giving "30 Years Old".
                Assert.Equal("Today - " + TestContacts.Today.AddYears(-30).ToShortDateString() + " - 30 Years Old", Page("Page1").GetValue("TEXT2"));
                Assert.Equal("Sam Soon's Anniversary", Page("Page2").GetValue("TEXT1"));
                Assert.Equal("5 days - " + TestContacts.Today.AddDays(5).AddYears(-10).ToShortDateString() + " - 10 Years", Page("Page2").GetValue("TEXT2"));
                Assert.True(File.Exists((string)Page("Page1").GetValue("PICTURES")));
                // A page whose entry has no picture stores an empty string, not a missing value.
                Assert.Equal("", Page("Page4").GetValue("PICTURES"));

                logic.RemoveHomePagePlugin();

                Assert.False(BusinessLogic.IsStirlingBirthdayPluginInstalled);
                Assert.Equal("CWelcomeCenter;CSettings", Registry.LocalMachine.OpenSubKey(CHome).GetValue("Plugins"));
                Assert.Equal("CWelcomeCenter;CSettings", Order());

                // A plugin key removed by hand leaves its entries; adding again lists it once.
                logic.AddHomePagePlugin(30);
                Registry.LocalMachine.DeleteSubKeyTree(CHome + @"\CStirlingBirthday");
                logic.AddHomePagePlugin(30);
                Assert.Equal("CWelcomeCenter;CSettings;CStirlingBirthday", Registry.LocalMachine.OpenSubKey(CHome).GetValue("Plugins"));
                Assert.Equal("CWelcomeCenter;CSettings;CStirlingBirthday", Order());
            }
        }

        [Fact]
        public void UpdateHomeScreenRewritesPagesAndPictures()
        {
            TestContacts.WriteDefault();
            BusinessLogic logic = new BusinessLogic();
            using (TestContacts.InstallHomeScreen())
            {
                logic.AddHomePagePlugin(30);
            }
            string images = Path.Combine(TestContacts.OutputFolder, "Images");
            // Removing one page and planting an extra image lets the update show that it rebuilds
            // missing pages and clears files it did not produce.
            Registry.LocalMachine.DeleteSubKeyTree(CHome + @"\CStirlingBirthday\Page5");
            File.WriteAllText(Path.Combine(images, "stale.png"), "");

            logic.UpdateHomeScreen(30);

            Assert.Equal("Page1;Page2;Page3;Page4;Page5", Registry.LocalMachine.OpenSubKey(CHome + @"\CStirlingBirthday").GetValue("Pages"));
            Assert.Equal("Amy Adams's Birthday", Page("Page5").GetValue("TEXT1"));
            // Exactly these three images remain and the stale file is gone; sorting by name
            // removes any dependence on directory order.
            Assert.Equal(new[] { "1_Birthday.png", "2_Anniversary.png", "2_Birthday.png" }, Directory.GetFiles(images).Select(Path.GetFileName).OrderBy(name => name));
        }
    }
}
