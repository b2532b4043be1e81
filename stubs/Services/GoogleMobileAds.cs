// Stand-in for the Google Mobile Ads plugin: the two types that src/GoogleMobileAds names (nothing calls them).
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class CustomNativeTemplateAd
    {
    }
}
