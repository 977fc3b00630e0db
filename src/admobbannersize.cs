/// <summary>
/// Size enum for Admob banners
/// </summary>
public enum AdmobBannerSize
{
   /// <summary>
   /// Explicit values run from 0 to 4, so Banner is the default when unassigned.
   /// </summary>
   Banner = 0,
   MediumRectangle = 1,
   IABBanner = 2,
   Leaderboard = 3,
   SmartBanner = 4
}
