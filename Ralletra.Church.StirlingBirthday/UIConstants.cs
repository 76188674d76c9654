namespace Ralletra.Church.StirlingBirthday
{
    public class UIConstants
    {
        /// <summary>
        /// The "Next 30 Days" menu text and the literal 30 used elsewhere are not tied to this
        /// value.
        /// </summary>
        public const int NUM_DAYS_TO_SHOW = 30;
    }
}
