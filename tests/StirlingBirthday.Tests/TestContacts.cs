using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralletra.Church.StirlingBirthday.Tests
{
    /// <summary>
    /// Points HKLM (MONO_REGISTRY_PATH), the contacts stand-in and the notification queue at files
    /// of this test run before anything reads them, and writes the contacts a test needs.
    /// </summary>
    public static class TestContacts
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "stirling-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Notifications = Path.Combine(Folder, "notifications.txt");
        public static readonly string OutputFolder = Path.GetDirectoryName(typeof(TestContacts).Assembly.Location);
        public static readonly DateTime Today = DateTime.Today;

        static TestContacts()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Environment.SetEnvironmentVariable("STUB_CONTACTS", Path.Combine(Folder, "contacts.xml"));
            Environment.SetEnvironmentVariable("STUB_NOTIFICATIONS", Notifications);
        }

        /// <summary>
        /// Tess today, Sam's anniversary in 5 days and birthday in 10, Bob and Amy Adams also in
        /// 10, Pat yesterday. Tess and Sam have pictures. The registry starts without the host.
        /// </summary>
        public static void WriteDefault()
        {
            Write(
                Contact("Tess", "Today", Today.AddYears(-30), null, true),
                Contact("Sam", "Soon", Today.AddDays(10).AddYears(-40), Today.AddDays(5).AddYears(-10), true),
                Contact("Bob", "Adams", Today.AddDays(10).AddYears(-35), null, false),
                Contact("Amy", "Adams", Today.AddDays(10).AddYears(-25), null, false),
                Contact("Pat", "Past", Today.AddDays(-1).AddYears(-20), null, false));
        }

        public static XElement Contact(string first, string last, DateTime? birthday, DateTime? anniversary, bool picture)
        {
            XElement contact = new XElement("contact", new XAttribute("first", first), new XAttribute("last", last));
            if (birthday.HasValue)
                contact.Add(new XAttribute("birthday", birthday.Value.ToString("yyyy-MM-dd")));
            if (anniversary.HasValue)
                contact.Add(new XAttribute("anniversary", anniversary.Value.ToString("yyyy-MM-dd")));
            if (picture)
                contact.Add(new XAttribute("picture", Path.Combine(OutputFolder, "pictures", "blank.png")));
            return contact;
        }

        public static void Write(params XElement[] contacts)
        {
            new XElement("contacts", contacts).Save(Environment.GetEnvironmentVariable("STUB_CONTACTS"));
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\CHome", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Ralletra", false);
            File.Delete(Notifications);
        }

        /// <summary>
        /// Runs the Sliding Home Screen stand-in's install; Dispose puts the HKCU Scheme value it
        /// sets back as it was.
        /// </summary>
        public static IDisposable InstallHomeScreen()
        {
            SchemeRestorer restorer = new SchemeRestorer();
            SlidingHomeScreen.Program.Main(new[] { "install" });
            return restorer;
        }

        private class SchemeRestorer : IDisposable
        {
            private readonly bool m_HadControlPanel = Registry.CurrentUser.OpenSubKey("ControlPanel") != null;
            private readonly bool m_HadHome = Registry.CurrentUser.OpenSubKey(@"ControlPanel\Home") != null;
            private readonly object m_Scheme = Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\Home", "Scheme", null);

            // Mono drops a key's handle when any other handle on it closes, so the key is opened here.
            public void Dispose()
            {
                if (m_Scheme != null)
                    Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\Home", "Scheme", m_Scheme);
                else if (m_HadHome)
                    using (RegistryKey home = Registry.CurrentUser.OpenSubKey(@"ControlPanel\Home", true))
                        home.DeleteValue("Scheme", false);
                else
                    Registry.CurrentUser.DeleteSubKeyTree(m_HadControlPanel ? @"ControlPanel\Home" : "ControlPanel", false);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
