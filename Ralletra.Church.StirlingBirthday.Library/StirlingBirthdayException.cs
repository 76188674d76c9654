using System;

namespace Ralletra.Church.StirlingBirthday.Library
{
    /// <summary>
    /// Thrown when the home screen plugin cannot be added or found; the message is shown to the user.
    /// </summary>
    public class StirlingBirthdayException : Exception
    {
        public StirlingBirthdayException(String message)
            : base(message)
        {
        }
    }
}
