/*
 * Declares callback delegate types, each taking one response object, and an interface whose
 * implementers receive a success call, with or without a string-keyed dictionary of values, or an
 * AmazonException on error.
 */
using JsonFx.Json;


namespace com.amazon.device.iap.cpt
{
    public delegate void GetUserDataResponseDelegate(GetUserDataResponse eventName);
    public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse eventName);
    public delegate void PurchaseResponseDelegate(PurchaseResponse eventName);
    public delegate void GetProductDataResponseDelegate(GetProductDataResponse eventName);
    
    
    public interface IDelegator
    {
        void ExecuteSuccess();

        void ExecuteSuccess(System.Collections.Generic.Dictionary<string, object> objDict);

        void ExecuteError(AmazonException e);
    }
}
