namespace Validation
{
    /// <summary>
    /// The update mirror: whether updates are fetched from it first, its server and the session
    /// reference it expects.
    /// </summary>
    public static class ProxySettings
    {
        public static bool bInternetUpdate;
        public static string serBmeSql;
        public static int SessionRef;
    }
}
