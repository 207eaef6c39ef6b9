namespace Validation
{
    /// <summary>The machine's network identity as written into the diagnostics report.</summary>
    public class NetworkInfo
    {
        public string HostName = "";
        public string IpAddress = "";
        public string MacAddress = "";
        public string Gateway = "";
        public string DnsServer = "";
    }
}
