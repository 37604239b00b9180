/*
 * Defines a client contract that passes GDPR consent to InMobi as string key-value pairs.
 */
using System.Collections.Generic;


namespace GoogleMobileAds.Common.Mediation.InMobi
{
    /// <summary>
    /// Native interface
    /// </summary>
    public interface IInMobiClient
    {
        void UpdateGDPRConsent(Dictionary<string,string> consentObject);
    }

   
}
