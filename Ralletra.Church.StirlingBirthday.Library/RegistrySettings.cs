/*
 * Registers a home screen plugin in the machine registry under Software\Microsoft\CHome, fills it
 * with pages, removes it again, and keeps an AutoUpdate flag for the application. The plugin is
 * recorded in two places: its name in the semicolon-separated "Plugins" value of the CHome key,
 * and a subkey of its own holding display settings and a "Pages" list. Each page is a subkey named
 * PageN. AddHomePagePluginToRegistry must run first, because ClearPages and AddPage throw when the
 * plugin subkey cannot be opened. Each member opens its keys, works on them and closes them again,
 * so no key handle stays open between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Ralletra.Church.StirlingBirthday.Library
{
    public class RegistrySettings
    {
        /// <summary>
        /// Any exception from opening the key, such as a security exception from asking for write
        /// access, is caught and reported as false. The finally block closes the key on every path.
        /// </summary>
        public static Boolean IsCHomeInstalled
        {
            get
            {
                RegistryKey CHomeKey = null;
                try
                {
                    CHomeKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);

                    if (CHomeKey == null)
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (CHomeKey != null)
                    {
                        CHomeKey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the path from the directory of the executing assembly's first module plus the
        /// file name birthday_white.png.
        /// </summary>
        private String HomeScreenIconPath
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + Path.DirectorySeparatorChar + "birthday_white.png";
            }
        }

        /// <summary>
        /// Opens the plugin subkey with write access on every read and closes it at once, so the
        /// result reflects the registry at that moment.
        /// </summary>
        public static Boolean StirlingBirthdayPluginExists
        {
            get
            {
                RegistryKey key = GetStirlingBirthdayKey();
                if (key == null)
                {
                    return false;
                }
                key.Close();
                return true;
            }
        }

        /// <summary>
        /// Adds the plugin name to the Plugins list, then creates the plugin subkey with default
        /// settings only if it does not exist yet. An existing subkey and its pages are left
        /// untouched. Throws when the CHome key is absent.
        /// </summary>
        public void AddHomePagePluginToRegistry()
        {
            if (!IsCHomeInstalled)
            {
                throw new StirlingBirthdayException("Sliding Home Screen Not Found: Unable to add plugin.");
            }

            RegistryKey CHome = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);

            string plugins = "";

            try
            {
                // GetValue returns null when there is no Plugins value, so ToString throws
                // NullReferenceException; the handler below then starts a new list holding only
                // the plugin name.
                plugins = CHome.GetValue("Plugins").ToString();
                // A plugin key removed by hand can leave its entry behind; it is not listed twice.
                if (Array.IndexOf(plugins.Split(';'), Constants.PLUGIN_NAME) < 0)
                {
                    plugins += ";" + Constants.PLUGIN_NAME;
                }
            }
            catch (NullReferenceException)
            {
                plugins = Constants.PLUGIN_NAME;
            }

            // The Plugins value is written on every call, even when the list did not change.
            CHome.SetValue("Plugins", plugins);

            RegistryKey CStirlingBirthday = CHome.OpenSubKey(Constants.PLUGIN_NAME, true);

            if (CStirlingBirthday == null)
            {
                CStirlingBirthday = CHome.CreateSubKey(Constants.PLUGIN_NAME);

                // Starts with an empty page list; AddPage fills it.
                CStirlingBirthday.SetValue("Pages", "");
                CStirlingBirthday.SetValue("CONDENSEDTITLE", Constants.PLUGIN_TITLE);
                CStirlingBirthday.SetValue("LocName", Constants.PLUGIN_TITLE);
                // The same icon path is stored twice, separated by a semicolon.
                CStirlingBirthday.SetValue("ICONPATHS", HomeScreenIconPath + ";" + HomeScreenIconPath);
                CStirlingBirthday.SetValue("DisablePageCounter", 0, RegistryValueKind.DWord);
                CStirlingBirthday.SetValue("Disabled", 0, RegistryValueKind.DWord);
                CStirlingBirthday.SetValue("GUID", Constants.GUID_CWELCOMECENTER_PLUGIN);
            }

            // CStirlingBirthday is never null here, because it was either opened or just created.
            CHome.Close();
            CStirlingBirthday.Close();
        }

        /// <summary>
        /// Does nothing when the plugin subkey is absent, even if its name is still in the Plugins
        /// list. If DeleteSubKeyTree throws, the key is still closed and the exception propagates.
        /// </summary>
        public void RemovePluginFromHomePage()
        {
            if (StirlingBirthdayPluginExists)
            {
                RegistryKey CHomeKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);

                String plugins = CHomeKey.GetValue("Plugins").ToString();

                // Only the first occurrence is removed. Cleanup example: "A;CStirlingBirthday;B"
                // becomes "A;;B", then "A;B"; "A;CStirlingBirthday" becomes "A;", then "A";
                // "CStirlingBirthday;B" becomes ";B", then "B".
                if (plugins.Contains(Constants.PLUGIN_NAME))
                {
                    plugins = plugins.Remove(plugins.IndexOf(Constants.PLUGIN_NAME), Constants.PLUGIN_NAME.Length);

                    // One removal leaves at most one doubled separator, so collapsing a single
                    // ";;" is enough.
                    if (plugins.Contains(";;"))
                    {
                        plugins = plugins.Remove(plugins.IndexOf(";;"), 1);
                    }

                    if (plugins.EndsWith(";"))
                    {
                        plugins = plugins.Substring(0, plugins.Length - 1);
                    }

                    if (plugins.StartsWith(";"))
                    {
                        plugins = plugins.Substring(1);
                    }
                }

                // Written back even when the name was not found.
                CHomeKey.SetValue("Plugins", plugins);

                try
                {
                    CHomeKey.DeleteSubKeyTree(Constants.PLUGIN_NAME);
                }
                finally
                {
                    CHomeKey.Close();
                }
            }
        }

        /// <summary>
        /// Empties the Pages list and deletes every page subkey with its contents. Because AddPage
        /// numbers pages by counting subkeys, the next page added after this is Page1 again.
        /// </summary>
        public void ClearPages()
        {
            if (!StirlingBirthdayPluginExists)
            {
                throw new StirlingBirthdayException("Unable to find Stirling Birthday plugin.");
            }

            RegistryKey key = GetStirlingBirthdayKey();

            key.SetValue("Pages", "");

            String[] pages = key.GetSubKeyNames();

            foreach (String page in pages)
            {
                key.DeleteSubKeyTree(page);
            }

            key.Close();
        }

        /// <summary>
        /// The new page number is SubKeyCount + 1, read before the subkey is created, and it is
        /// used for both the list entry and the subkey name. For example, with Page1 and Page2
        /// present the count is 2, Pages becomes "Page1;Page2;Page3" and the subkey Page3 is
        /// created. This relies on the subkeys being exactly Page1 to PageN.
        /// </summary>
        public void AddPage(String Pictures, String SK2Url, String SK2Text, String ActionUrl, String Text1, String Text2)
        {
            if (!StirlingBirthdayPluginExists)
            {
                throw new StirlingBirthdayException("Unable to find Stirling Birthday plugin.");
            }

            RegistryKey stirlingBirthday = GetStirlingBirthdayKey();

            // With no subkeys, the Pages value is replaced by "Page1" whatever it held before.
            if (stirlingBirthday.SubKeyCount == 0)
            {
                stirlingBirthday.SetValue("Pages", "Page1");
            }
            else
            {
                String pages = stirlingBirthday.GetValue("Pages").ToString() + ";Page" + (stirlingBirthday.SubKeyCount + 1).ToString();
                stirlingBirthday.SetValue("Pages", pages);
            }

            RegistryKey pageKey = stirlingBirthday.CreateSubKey("Page" + (stirlingBirthday.SubKeyCount + 1).ToString());
            pageKey.SetValue("PICTURES", Pictures);
            pageKey.SetValue("SK2URL", SK2Url);
            pageKey.SetValue("SK2TEXT", SK2Text);
            pageKey.SetValue("ACTIONURL", ActionUrl);
            pageKey.SetValue("TEXT1", Text1);
            pageKey.SetValue("TEXT2", Text2);
            pageKey.SetValue("TITLETEXT", Constants.PLUGIN_TITLE);
            pageKey.SetValue("GUID", Constants.GUID_CUSTOM_PAGE);

            pageKey.Close();
            stirlingBirthday.Close();
        }

        /// <summary>
        /// Opens the current user key read-only. Returns the empty string when the key is missing,
        /// and the GetValue default "" when the Scheme value is missing.
        /// </summary>
        public static String GetHomeScreenXMLPath()
        {
            String returnValue = "";

            RegistryKey HomeKey = Registry.CurrentUser.OpenSubKey(@"ControlPanel\Home", false);

            if (HomeKey != null)
            {
                returnValue = Convert.ToString(HomeKey.GetValue("Scheme", ""));
                HomeKey.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Returns null when the plugin subkey does not exist. Callers close the key they get.
        /// </summary>
        private static RegistryKey GetStirlingBirthdayKey()
        {
            return Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + Constants.PLUGIN_NAME, true);
        }

        /// <summary>
        /// Reading this property creates the application key if it is missing. A missing value,
        /// which gives a NullReferenceException, or text that Boolean.Parse rejects both yield
        /// false. The setter stores the bool as its string form, "True" or "False", which the
        /// getter parses back.
        /// </summary>
        public static Boolean AutoUpdate
        {
            get
            {
                RegistryKey AppRegKey = Registry.LocalMachine.OpenSubKey(@"Software\Ralletra\Stirling Birthday", true);

                if (AppRegKey == null)
                {
                    AppRegKey = Registry.LocalMachine.CreateSubKey(@"Software\Ralletra\Stirling Birthday");
                }

                Boolean returnValue;
                
                try
                {
                    returnValue = Boolean.Parse(AppRegKey.GetValue("AutoUpdate").ToString());
                }
                catch
                {
                    returnValue = false;
                }

                AppRegKey.Close();
                return returnValue;
            }
            set
            {
                RegistryKey AppRegKey = Registry.LocalMachine.OpenSubKey(@"Software\Ralletra\Stirling Birthday", true);

                if (AppRegKey == null)
                {
                    AppRegKey = Registry.LocalMachine.CreateSubKey(@"Software\Ralletra\Stirling Birthday");
                }

                AppRegKey.SetValue("AutoUpdate", value);
                AppRegKey.Close();
            }
        }
    }
}
