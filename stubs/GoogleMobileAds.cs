// Stand-in for Google Mobile Ads: GrabEmScript only names its namespace and shows no ad.
namespace GoogleMobileAds.Api { }
