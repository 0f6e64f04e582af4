/*
 * Plain login result holding an ID and a URL.
 */
namespace RalmeNo.GCommon.Contract.Server.Login
{
    public class AadLoginResult
    {
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
