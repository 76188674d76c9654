using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Ralletra.Church.StirlingBirthday.Library
{
    /// <summary>
    /// One date of one contact, a birthday or an anniversary. Date is the date as stored in the
    /// contact; NumDaysUntilDate and Years are taken from its next occurrence on or after today.
    /// </summary>
    public class AnniversaryItem
    {
        public String FirstName { get; private set; }
        public String LastName { get; private set; }
        public DateTime Date { get; private set; }
        public AnniversaryItemType ItemType { get; private set; }
        public String OutlookId { get; private set; }

        private Bitmap m_Picture;

        public AnniversaryItem(String firstName, String lastName, DateTime date, AnniversaryItemType itemType, String outlookId)
        {
            FirstName = firstName;
            LastName = lastName;
            Date = date;
            ItemType = itemType;
            OutlookId = outlookId;
        }

        public AnniversaryItem(String firstName, String lastName, DateTime date, Bitmap picture, AnniversaryItemType itemType, String outlookId)
            : this(firstName, lastName, date, itemType, outlookId)
        {
            m_Picture = picture;
        }

        /// <summary>
        /// Days from today to the next occurrence of the date; 0 when it falls today.
        /// </summary>
        public int NumDaysUntilDate
        {
            get { return (NextOccurrence - DateTime.Today).Days; }
        }

        /// <summary>
        /// Years completed at the next occurrence of the date.
        /// </summary>
        public int Years
        {
            get { return NextOccurrence.Year - Date.Year; }
        }

        /// <summary>
        /// A 29 February date falls on 28 February in a common year.
        /// </summary>
        private DateTime NextOccurrence
        {
            get
            {
                DateTime today = DateTime.Today;
                DateTime next = OccurrenceIn(today.Year);

                if (next < today)
                {
                    next = OccurrenceIn(today.Year + 1);
                }

                return next;
            }
        }

        private DateTime OccurrenceIn(int year)
        {
            return new DateTime(year, Date.Month, Math.Min(Date.Day, DateTime.DaysInMonth(year, Date.Month)));
        }

        /// <summary>
        /// Saves the picture into Folder, creating it when missing, and returns the file's path; an
        /// item without a picture saves nothing and returns an empty string. The item type is part
        /// of the name, as a contact's birthday and anniversary share one OutlookId.
        /// </summary>
        public String SavePicture(String Folder)
        {
            if (m_Picture == null)
            {
                return "";
            }

            Directory.CreateDirectory(Folder);

            String path = Folder + Path.DirectorySeparatorChar + OutlookId + "_" + ItemType + ".png";
            m_Picture.Save(path, ImageFormat.Png);

            return path;
        }
    }
}
