/*
 * Fixed identifiers for the Sliding Home Screen plugin: class IDs, its name, title and page cap.
 */
using System;

namespace Ralletra.Church.StirlingBirthday.Library
{
    public static class Constants
    {
        /// <summary>
        /// Matched against clsid attributes in the home XML; also the Guid sent to refresh.
        /// </summary>
        public const String GUID_CHOME = "{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}";
        public const String GUID_CTESTUIPLUGIN_PLUGIN = "{3255042D-AE66-4cf7-AD1D-718C3004DBE9}";
        public const String GUID_CUSTOM_PAGE = "{2F710F22-9F19-43fa-8F35-9927D246B078}";
        public const String GUID_CWELCOMECENTER_PLUGIN = "{C5A51777-B837-447d-8947-FAF3FF9D570B}";
        public const String GUID_SETTINGS_PLUGIN = "{1DE8DD6B-D74D-4d2e-A8C3-72439F2B8402}";
        public const String PLUGIN_NAME = "CStirlingBirthday";
        public const String PLUGIN_TITLE = "Stirling Birthday";
        /// <summary>
        /// Caps upcoming dates written as pages.
        /// </summary>
        public const int MAX_PLUGIN_PAGES = 20;
    }
}
