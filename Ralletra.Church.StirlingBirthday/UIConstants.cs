namespace Ralletra.Church.StirlingBirthday
{
    public class UIConstants
    {
        /// <summary>
        /// The "Next 30 Days" menu text is not tied to this value.
        /// </summary>
        public const int NUM_DAYS_TO_SHOW = 30;
    }
}
