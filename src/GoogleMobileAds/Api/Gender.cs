namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender of a user.
    /// </summary>
    public enum Gender
    {
      /// <summary>
      /// Unknown is 0, so Male and Female become 1 and 2 implicitly.
      /// </summary>
      Unknown = 0,

      Male,

      Female
    }
}
