using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

namespace Ralletra.Church.StirlingBirthday
{
    public partial class FormAbout : Form {
        public FormAbout() {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();

            // Only the first attribute found is used, and the false argument skips inherited
            // attributes; if none is present the label keeps its placeholder text.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0) {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute) attributes[0];
                labelTitle.Text = titleAttribute.Title;
            }

            attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length > 0) {
                AssemblyCopyrightAttribute copyrightAttribute = (AssemblyCopyrightAttribute) attributes[0];
                labelCopyright.Text = copyrightAttribute.Copyright;
            }

            Version version = assembly.GetName().Version;
            labelVersion.Text = "Version " + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();
        }


        private void menuItemOK_Click(object sender, EventArgs e) {
            Close();
        }

        private void LaunchIE(string sURL) {
            try {
                // Any exception from starting the process is caught and shown as an error message
                // naming the link.
                Process.Start("iexplore", sURL);
            } catch {
                MessageBox.Show("Error loading " + sURL, "Stirling Birthday Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

        }

        private void linkLabelSChurch_Click(object sender, EventArgs e) {
            LaunchIE("http://www.maker-site.example");
        }
    }
}
