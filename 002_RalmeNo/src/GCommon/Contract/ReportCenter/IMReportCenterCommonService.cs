/*
 * WCF contract with one operation that answers yes or no for a given farm name, web application
 * URL and site URL.
 */
using System.ServiceModel;

namespace RalmeNo.GCommon.Contract.ReportCenter
{
    [ServiceContract(Namespace = "http://www.ralmeno.com")]
    public interface IMReportCenterCommonService
    {
        [OperationContract]
        bool IsItemCachingSettingConfigured(string farmName, string webAppUrl, string siteUrl);
    }
}
