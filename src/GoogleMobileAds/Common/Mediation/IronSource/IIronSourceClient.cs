namespace GoogleMobileAds.Common.Mediation.IronSource
{
    /// <summary>
    /// Interface containing consent information for IronSource
    /// </summary>
	public interface IIronSourceClient
	{
		void SetConsent(bool consent);
	}

}
