// Stand-in for the phone's Sliding Home Screen, which is not on this machine.
// "install" puts the host in place: the HKLM Software\Microsoft\CHome key with a short Plugins
// list, a home XML file (home.xml beside this program) whose plugin element lists them in its
// Order, and HKCU ControlPanel\Home "Scheme" pointing at that file.
// "show" prints what the home screen would show: the Plugins list, the XML's Order and the pages
// of the CStirlingBirthday plugin.
using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace SlidingHomeScreen
{
    public static class Program
    {
        private const string CHomeKey = @"Software\Microsoft\CHome";
        private const string Plugins = "CWelcomeCenter;CSettings";

        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "install")
            {
                Install();
                return 0;
            }
            if (args.Length == 1 && args[0] == "show")
            {
                return Show();
            }
            Console.Error.WriteLine("usage: SlidingHomeScreen.exe install|show");
            return 2;
        }

        private static void Install()
        {
            string xmlPath = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "home.xml");
            File.WriteAllText(xmlPath,
                "<home>\n" +
                "  <plugin clsid=\"{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}\" name=\"CHome\">\n" +
                "    <Plugins Order=\"" + Plugins + "\" />\n" +
                "  </plugin>\n" +
                "</home>\n");

            using (RegistryKey chome = Registry.LocalMachine.CreateSubKey(CHomeKey))
            {
                chome.SetValue("Plugins", Plugins);
            }
            using (RegistryKey home = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Home"))
            {
                home.SetValue("Scheme", xmlPath);
            }
            Console.WriteLine("Sliding Home Screen installed: " + xmlPath);
        }

        private static int Show()
        {
            using (RegistryKey chome = Registry.LocalMachine.OpenSubKey(CHomeKey))
            {
                if (chome == null)
                {
                    Console.WriteLine("Sliding Home Screen is not installed.");
                    return 1;
                }
                Console.WriteLine("Plugins: " + chome.GetValue("Plugins"));

                using (RegistryKey home = Registry.CurrentUser.OpenSubKey(@"ControlPanel\Home"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load((string)home.GetValue("Scheme"));
                    Console.WriteLine("Order: " + ((XmlElement)doc.SelectSingleNode("home/plugin/Plugins")).GetAttribute("Order"));
                }

                using (RegistryKey plugin = chome.OpenSubKey("CStirlingBirthday"))
                {
                    if (plugin == null)
                    {
                        return 0;
                    }
                    foreach (string page in plugin.GetValue("Pages", "").ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        using (RegistryKey values = plugin.OpenSubKey(page))
                        {
                            Console.WriteLine(values == null ? page + ": missing" : page + ": " + values.GetValue("TEXT1") + " | " + values.GetValue("TEXT2") + " | " + values.GetValue("PICTURES"));
                        }
                    }
                }
            }
            return 0;
        }
    }
}
