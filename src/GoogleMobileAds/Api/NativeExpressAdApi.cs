/*
 * Ad screen positions and native ad types, where NativeAdType has only CustomTemplate.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }



    public enum NativeAdType
    {
        CustomTemplate,
    }


}  // namespace
