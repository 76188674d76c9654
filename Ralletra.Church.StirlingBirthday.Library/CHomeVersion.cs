/*
 * Two version values, Standard and Neo, for the CHome host.
 */
namespace Ralletra.Church.StirlingBirthday.Library
{
    public enum CHomeVersion { Standard, Neo };
}
