/*
 * Tags each contact date; home screen titles and captions branch on it.
 */
namespace Ralletra.Church.StirlingBirthday.Library
{
    public enum AnniversaryItemType
    {
        Birthday,
        Anniversary,
        Undefined
    };
}
