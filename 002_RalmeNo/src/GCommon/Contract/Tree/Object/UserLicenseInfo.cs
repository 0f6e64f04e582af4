/*
 * A license entry with SKU id and part number, marked only for XmlSerializer under the root name
 * TenantUserLicenseObjectNode.
 */
using System.Xml.Serialization;


namespace RalmeNo.GCommon.Contract.Tree.Object
{
    [XmlRoot("TenantUserLicenseObjectNode")]
    public class UserLicenseInfo
    {
     
        public string SkuId { get; set; }
        
        public string SkuPartNumber { get; set; }
    }
}
