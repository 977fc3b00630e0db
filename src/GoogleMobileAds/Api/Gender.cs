/*
 * Gender enum: Unknown is zero, then Male is one and Female two.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }
}  // namespace
