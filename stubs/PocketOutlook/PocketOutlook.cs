// Stand-in for the phone's contacts database, Microsoft.WindowsMobile.PocketOutlook, which only
// the device has. It reads a plain XML contacts file: the one that STUB_CONTACTS names, or else
// contacts.xml beside this assembly. Only the members that Stirling Birthday calls are here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class OutlookSession : IDisposable
    {
        public ContactFolder Contacts { get; private set; }

        public OutlookSession()
        {
            Contacts = new ContactFolder();
        }

        // The contacts file is read whole when the session opens, so no store handle is left to close.
        public void Dispose()
        {
        }
    }

    public class ContactFolder
    {
        public List<Contact> Items { get; private set; }

        public ContactFolder()
        {
            Items = new List<Contact>();
            XmlNodeList nodes = Load();
            for (int i = 0; i < nodes.Count; i++)
            {
                Items.Add(new Contact(new ItemId(i + 1), (XmlElement)nodes[i]));
            }
        }

        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("STUB_CONTACTS");
                if (String.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(ContactFolder).Assembly.Location), "contacts.xml");
                }
                return path;
            }
        }

        internal static XmlNodeList Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            return doc.SelectNodes("contacts/contact");
        }
    }

    /// <summary>
    /// The store numbers its contacts from 1, in file order.
    /// </summary>
    public class ItemId
    {
        private int m_Id;

        public ItemId(int id)
        {
            m_Id = id;
        }

        internal int Value
        {
            get { return m_Id; }
        }

        public override string ToString()
        {
            return m_Id.ToString();
        }
    }

    /// <summary>
    /// Unset dates read as 1 January 1601, as on the device. A picture path is relative to the
    /// contacts file.
    /// </summary>
    public class Contact
    {
        public ItemId ItemId { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public DateTime Birthday { get; private set; }
        public DateTime Anniversary { get; private set; }
        public Bitmap Picture { get; private set; }

        public Contact(ItemId id)
            : this(id, (XmlElement)ContactFolder.Load()[id.Value - 1])
        {
        }

        internal Contact(ItemId id, XmlElement element)
        {
            ItemId = id;
            FirstName = element.GetAttribute("first");
            LastName = element.GetAttribute("last");
            Birthday = ReadDate(element, "birthday");
            Anniversary = ReadDate(element, "anniversary");
            if (element.HasAttribute("picture"))
            {
                string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ContactFolder.FilePath)), element.GetAttribute("picture"));
                using (Image image = Image.FromFile(file))
                {
                    Picture = new Bitmap(image);
                }
            }
        }

        private static DateTime ReadDate(XmlElement element, string name)
        {
            if (!element.HasAttribute(name))
            {
                return new DateTime(1601, 1, 1);
            }
            return XmlConvert.ToDateTime(element.GetAttribute(name), "yyyy-MM-dd");
        }

        /// <summary>
        /// The phone's contact card: a plain dialog with the name and the dates.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using (Form card = new Form())
            {
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.Text = FirstName + " " + LastName;
                if (Birthday.Year > 1601)
                {
                    label.Text += "\nBirthday: " + Birthday.ToShortDateString();
                }
                if (Anniversary.Year > 1601)
                {
                    label.Text += "\nAnniversary: " + Anniversary.ToShortDateString();
                }
                Button ok = new Button();
                ok.Dock = DockStyle.Bottom;
                ok.Text = "OK";
                card.Text = "Contact";
                card.Controls.Add(label);
                card.Controls.Add(ok);
                card.AcceptButton = ok;
                card.CancelButton = ok;
                return card.ShowDialog();
            }
        }
    }
}
