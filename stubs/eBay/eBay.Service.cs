// Stand-in for the eBay SDK (eBay.Service.*) and for eBay's trading and sign-in services, which
// cannot be had here. Only the members that DraraLin calls. GetItem serves the listing kept as
// eBay\<item id>.xml under the current folder (an ItemType as XmlSerializer writes it, times in
// UTC); FetchToken issues a user token for a secret id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace eBay.Service.Core.Sdk
{
    public class eBayAccount
    {
    }

    public class ApiAccount
    {
        public string Developer, Application, Certificate;
    }

    public class ApiCredential
    {
        public ApiAccount ApiAccount;
        public eBayAccount eBayAccount;
        public string eBayToken;
    }

    public class Int32Collection : List<int>
    {
    }

    public class CallRetry
    {
        public int DelayTime, MaximumRetries;
        public Int32Collection TriggerHttpStatusCodes;
    }

    public class ApiContext
    {
        public string Version, SoapApiServerUrl, EPSServerUrl, SignInUrl, RuleName;
        public int Timeout;
        public bool EnableMetrics;
        public eBay.Service.Core.Soap.SiteCodeType Site;
        public CallRetry CallRetry;
        public ApiCredential ApiCredential;
    }
}

namespace eBay.Service.Core.Soap
{
    public enum SiteCodeType { US }

    public enum DetailLevelCodeType { ReturnAll }

    public enum ListingStatusCodeType { Active, Ended, Completed }

    public class AmountType
    {
        public double Value;
    }

    public class UserType
    {
        public string UserID;
    }

    public class SellingStatusType
    {
        public AmountType CurrentPrice, MinimumToBid;
        public int BidCount;
        public UserType HighBidder;
        public ListingStatusCodeType ListingStatus;
        public bool AdminEnded;
    }

    public class ListingDetailsType
    {
        public string ViewItemURL;
        public DateTime StartTime, EndTime;
    }

    public class ProductListingDetailsType
    {
        public bool IncludeStockPhotoURL;
        public string StockPhotoURL;
    }

    public class PictureDetailsType
    {
        public List<string> PictureURL = new List<string>();
    }

    public class ItemType
    {
        public string ItemID, Title, Description;
        public UserType Seller;
        public SellingStatusType SellingStatus;
        public ListingDetailsType ListingDetails;
        public ProductListingDetailsType ProductListingDetails;
        public PictureDetailsType PictureDetails = new PictureDetailsType();
    }
}

namespace eBay.Service.Call
{
    using eBay.Service.Core.Sdk;
    using eBay.Service.Core.Soap;

    public class GetItemCall
    {
        ApiContext apiContext;
        public List<DetailLevelCodeType> DetailLevelList = new List<DetailLevelCodeType>();

        public GetItemCall(ApiContext apiContext)
        {
            this.apiContext = apiContext;
        }

        // The service refuses a call without a user token, and an item it does not know.
        public ItemType GetItem(string ItemID)
        {
            if (string.IsNullOrEmpty(apiContext.ApiCredential.eBayToken))
                throw new InvalidOperationException("No user token");

            using (FileStream fsItem = File.OpenRead(Path.Combine("eBay", ItemID + ".xml")))
                return (ItemType)new XmlSerializer(typeof(ItemType)).Deserialize(fsItem);
        }
    }

    public class FetchTokenCall
    {
        public FetchTokenCall(ApiContext apiContext)
        {
        }

        public string FetchToken(string SecretID)
        {
            if (string.IsNullOrEmpty(SecretID))
                throw new ArgumentException("No secret id");

            return SecretID + "." + Guid.NewGuid().ToString("N");
        }
    }
}
