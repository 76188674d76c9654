/*
 * Drives the program's forms and its AppRunAtTime command-line mode, reading private controls by
 * field name through TestContacts. Forms are shown and pumped once with DoEvents so their list is
 * filled before assertions. Menu actions go through PerformClick, as a user's tap would.
 * Scheduling is observed through the notifications file that TestContacts exposes. The
 * command-line mode runs as a separate mono process, so registry values are flushed to disk first.
 * The About test puts a script named iexplore at the front of PATH to capture the link the form
 * opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsMobile.PocketOutlook;
using Ralletra.Church.StirlingBirthday.Library;
using Xunit;

namespace Ralletra.Church.StirlingBirthday.Tests
{
    public class ProgramTests
    {
        private static FormMain OpenMain()
        {
            FormMain form = new FormMain();
            form.Show();
            // Processing queued messages once after Show lets the form populate its list before
            // callers read it.
            Application.DoEvents();
            return form;
        }

        private static string[] Rows(FormMain form)
        {
            // Each row becomes name|date|years|image index; in these tests, birthdays show image 0
            // and Sam's anniversary shows image 1.
            return TestContacts.Field<ListView>(form, "listViewBirthdays").Items.Cast<ListViewItem>()
                .Select(row => row.Text + "|" + row.SubItems[1].Text + "|" + row.SubItems[2].Text + "|" + row.ImageIndex).ToArray();
        }

        private static void Click(FormMain form, string menuItem)
        {
            // Menu items are private fields, fetched by name and clicked directly.
            TestContacts.Field<MenuItem>(form, menuItem).PerformClick();
        }

        [Fact]
        public void MainWindowListsTheNext30DaysAndScalesColumns()
        {
            TestContacts.WriteDefault();
            using (FormMain form = OpenMain())
            {
                string[] rows = Rows(form);

                Assert.Equal(5, rows.Length);
                // Names read "Last, First"; Tess's birthday today heads the list, and her years
                // column shows 30.
                Assert.Equal("Today, Tess|" + TestContacts.Today.AddYears(-30).ToShortDateString() + "|30|0", rows[0]);
                Assert.Equal("Soon, Sam|" + TestContacts.Today.AddDays(5).AddYears(-10).ToShortDateString() + "|10|1", rows[1]);
                // The remaining rows follow nearest-first order, as in the library's 30-day list.
                Assert.Equal(new[] { "Soon, Sam", "Adams, Bob", "Adams, Amy" }, rows.Skip(2).Select(row => row.Split('|')[0]));

                // Widening the form must rescale the columns; the test pins the widths that result
                // at 480.
                form.Width = 480;
                Assert.Equal(244, TestContacts.Field<ColumnHeader>(form, "columnHeaderName").Width);
                Assert.Equal(97, TestContacts.Field<ColumnHeader>(form, "columnHeaderYears").Width);
            }
        }

        [Fact]
        public void ViewAllAndBackToNext30Days()
        {
            TestContacts.WriteDefault();
            using (FormMain form = OpenMain())
            {
                Click(form, "menuItemViewAll");
                string[] all = Rows(form);

                Assert.Equal(6, all.Length);
                Assert.StartsWith("Today, Tess|", all[0]);
                // Pat's birthday was yesterday, so it sorts last and shows 21, the age at the next
                // occurrence rather than the 20 reached yesterday.
                Assert.Equal("Past, Pat|" + TestContacts.Today.AddDays(-1).AddYears(-20).ToShortDateString() + "|21|0", all[5]);

                Click(form, "menuItemViewUpcoming");
                // Switching back restores the five-entry 30-day view.
                Assert.Equal(5, Rows(form).Length);
            }
        }

        [Fact]
        public void DetailsFindsTheContactOfTheRow()
        {
            TestContacts.WriteDefault();
            using (FormMain form = OpenMain())
            {
                // Nothing selected: no card opens, so the click returns.
                Click(form, "menuItemLaunchContacts");

                // The row's Tag holds the contact's item id as text; opening the contact by that
                // id shows row 1 belongs to Sam Soon.
                string id = TestContacts.Field<ListView>(form, "listViewBirthdays").Items[1].Tag.ToString();
                Contact contact = new Contact(new ItemId(int.Parse(id)));

                Assert.Equal("Sam", contact.FirstName);
                Assert.Equal("Soon", contact.LastName);
            }
        }

        [Fact]
        public void AutoUpdateSchedulesTheProgramForOneInTheMorning()
        {
            TestContacts.WriteDefault();
            using (FormMain form = OpenMain())
            {
                Click(form, "menuItemAutoUpdateHomeScreen");

                Assert.True(BusinessLogic.AutoUpdate);
                string exe = Path.Combine(TestContacts.OutputFolder, "StirlingBirthday.exe");
                // Switching on writes one line: the executable path, the AppRunAtTime argument and
                // 01:00 on the following day.
                Assert.Equal(new[] { exe + "\tAppRunAtTime\t" + TestContacts.Today.AddDays(1).ToString("yyyy-MM-dd") + " 01:00:00" }, File.ReadAllLines(TestContacts.Notifications));

                Click(form, "menuItemAutoUpdateHomeScreen");

                Assert.False(BusinessLogic.AutoUpdate);
                // Switching off adds no second line, so the file still holds exactly one.
                Assert.Single(File.ReadAllLines(TestContacts.Notifications));
            }
        }

        [Fact]
        public void AboutShowsTitleVersionAndCopyrightAndOpensTheLink()
        {
            string browserLog = Path.Combine(TestContacts.Folder, "browser.txt");
            string browser = Path.Combine(TestContacts.Folder, "iexplore");
            File.WriteAllText(browser, "#!/bin/sh\necho \"$@\" > " + browserLog + "\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first makes this script the iexplore found on PATH; the colon is
            // the Unix separator.
            Environment.SetEnvironmentVariable("PATH", TestContacts.Folder + ":" + path);

            using (FormAbout about = new FormAbout())
            {
                Assert.Equal("Stirling Birthday", TestContacts.Field<Label>(about, "labelTitle").Text);
                Assert.Equal("Version 1.0.0", TestContacts.Field<Label>(about, "labelVersion").Text);
                Assert.Equal("Copyright © Ralletra Church", TestContacts.Field<Label>(about, "labelCopyright").Text);

                // The link handler is private, so it is invoked by reflection with a null sender.
                about.GetType().GetMethod("linkLabelSChurch_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(about, new object[] { null, EventArgs.Empty });
            }
            Environment.SetEnvironmentVariable("PATH", path);

            // The browser is a separate process, so the test polls up to 50 times at 100 ms, about
            // five seconds, for the log.
            for (int i = 0; i < 50 && !File.Exists(browserLog); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("http://www.maker-site.example", File.ReadAllText(browserLog).Trim());
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            TestContacts.WriteDefault();
            FormMain form = OpenMain();

            Click(form, "menuItemExit");

            // Exit disposes the form rather than merely hiding it.
            Assert.True(form.IsDisposed);
        }

        private static int RunAtTime()
        {
            // Mono writes registry values to disk lazily; the child process must see them.
            Registry.LocalMachine.OpenSubKey(@"Software\Ralletra\Stirling Birthday").Flush();
            ProcessStartInfo start = new ProcessStartInfo("mono", "StirlingBirthday.exe AppRunAtTime");
            start.WorkingDirectory = TestContacts.OutputFolder;
            start.UseShellExecute = false;
            // Without DISPLAY, the child process has no graphical display to connect to.
            start.EnvironmentVariables.Remove("DISPLAY");
            using (Process run = Process.Start(start))
            {
                run.WaitForExit();
                return run.ExitCode;
            }
        }

        [Fact]
        public void AppRunAtTimeRewritesPagesAndReschedulesWhileAutoUpdateIsOn()
        {
            TestContacts.WriteDefault();
            using (TestContacts.InstallHomeScreen())
            {
                new BusinessLogic().AddHomePagePlugin(30);
            }
            // Deleting a page gives the scheduled run something visible to rebuild.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\CHome\CStirlingBirthday\Page1");
            BusinessLogic.AutoUpdate = true;

            Assert.Equal(0, RunAtTime());

            Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\CStirlingBirthday\Page1"));
            // EndsWith tolerates any path prefix; with AutoUpdate on, the run reschedules itself
            // for 01:00 tomorrow.
            Assert.EndsWith("StirlingBirthday.exe\tAppRunAtTime\t" + TestContacts.Today.AddDays(1).ToString("yyyy-MM-dd") + " 01:00:00", File.ReadAllLines(TestContacts.Notifications).Single());

            BusinessLogic.AutoUpdate = false;

            Assert.Equal(0, RunAtTime());
            // With AutoUpdate off, the run still exits with 0 and adds no new schedule line.
            Assert.Single(File.ReadAllLines(TestContacts.Notifications));
        }
    }
}
