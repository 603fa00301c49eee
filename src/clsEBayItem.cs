/*
 * Fetches one eBay listing with full detail for a given item ID, using the user's token, and
 * stores it in a public field. On any failure it plays the offline sound and leaves the field
 * null.
 */
using eBay.Service.Call;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;

using DraraLin.Properties;


namespace DraraLin
{
    public class clsEBayItem
    {
        public string strItemID;
        public string strUserToken;
        public ItemType eBayItem;
        
        public void GeteBayItemThread()
        {
            ApiContext apiContext;
            apiContext = clsEbayHelper.GetApiContext(strUserToken);
            apiContext.Site = SiteCodeType.US;
            apiContext.CallRetry = clsEbayHelper.GetCallRetry();
            GetItemCall apiCall = new GetItemCall(apiContext);
            apiCall.DetailLevelList.Add(DetailLevelCodeType.ReturnAll);

            // Callers must set strItemID and strUserToken first. The method takes no arguments, so
            // it can be used as a thread start.
            try
            {
                eBayItem = apiCall.GetItem(strItemID);                
            }
            catch 
            {
                clsShared.PlaySound(Settings.Default.sndOffLine);
                eBayItem = null;
            } //offline
        }
    }
}
