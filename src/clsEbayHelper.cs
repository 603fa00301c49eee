/*
 * Builds eBay SDK call settings. A base context carries the API version, timeout, server URLs and
 * developer, application and certificate IDs taken from Program. GetApiContext then adds a user's
 * token to that base. GetCallRetry builds a retry policy that callers attach separately, as
 * clsEBayItem does.
 */
using System;

using eBay.Service.Call;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;

namespace DraraLin
{
    static class clsEbayHelper
    {
        public static CallRetry GetCallRetry()
        {
            CallRetry callRetry = new CallRetry();
            // Retries wait 1000 ms between attempts, up to 2 retries, and fire only on HTTP status
            // 502 or 404.
            callRetry.DelayTime = 1000;
            callRetry.MaximumRetries = 2;
            callRetry.TriggerHttpStatusCodes = new Int32Collection();
            callRetry.TriggerHttpStatusCodes.Add(502);
            callRetry.TriggerHttpStatusCodes.Add(404);
            return callRetry;
        }

        public static ApiContext GetApiContext(string eBayToken)
        {
            ApiContext apiContext = GetGenericApiContext();
            // A fresh eBayAccount replaces the one the base context set, so only the token
            // identifies the user.
            eBayAccount eBayAccount = new eBayAccount();
            ApiCredential apiCredential = apiContext.ApiCredential;
            apiCredential.eBayAccount = eBayAccount;
            apiCredential.eBayToken = eBayToken;
            return apiContext;
        }

        private static ApiContext GetGenericApiContext()
        {
            ApiContext apiContext = new ApiContext();
            apiContext.Version = "581";
            // Timeout is in milliseconds, so 60000 gives each call one minute.
            apiContext.Timeout = 60000;
            apiContext.SoapApiServerUrl = Program.SoapApiServerUrl;
            apiContext.EPSServerUrl = "http://msa-e1.ebay.com/ws/eBayISAPI.dll?EpsBasicApp";
            apiContext.SignInUrl = Program.SignInUrl;
            ApiAccount apiAccount = new ApiAccount();
            apiAccount.Developer = Program.DeveloperID;
            apiAccount.Application = Program.ApplicationID;
            apiAccount.Certificate = Program.CertificateID;

            ApiCredential apiCredential = new ApiCredential();
            apiCredential.ApiAccount = apiAccount;
            apiCredential.eBayAccount = new eBayAccount();
            apiContext.ApiCredential = apiCredential;

            apiContext.EnableMetrics = false;
            apiContext.RuleName = "";
            return apiContext;
        }
    }
}
