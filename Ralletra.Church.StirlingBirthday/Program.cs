using System;
using System.Windows.Forms;
using System.Reflection;
using Ralletra.Church.StirlingBirthday.Library;

namespace Ralletra.Church.StirlingBirthday
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main(string[] args)
        {
            // If there are no args, launch the app - else, just do what we need to and don't launch!
            string sPath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;

            // Only an exact first argument of "AppRunAtTime" selects the run without a form; no
            // argument or any other argument opens FormMain.
            bool bNoInterface = false;
            if (args.Length > 0)
            {
                if (args[0].Equals("AppRunAtTime"))
                {
                    bNoInterface = true;
                }
            }

            if (!bNoInterface)
            {
                Application.Run(new FormMain());
            }
            else
            {
                // The home screen is refreshed only when the plugin is present.
                if (BusinessLogic.IsStirlingBirthdayPluginInstalled)
                {
                    BusinessLogic oLogic = new BusinessLogic();
                    oLogic.UpdateHomeScreen(UIConstants.NUM_DAYS_TO_SHOW);
                }

                // Each headless run books the next one for 01:00 tomorrow, so the nightly chain
                // stops once AutoUpdate is false.
                if (BusinessLogic.AutoUpdate)
                {
                    DateTime tTime = DateTime.Today.AddDays(1);

                    BusinessLogic.ScheduleApplication(sPath, new DateTime(tTime.Year, tTime.Month, tTime.Day, 1, 0, 0));
                }
            }
        }
    }
}
