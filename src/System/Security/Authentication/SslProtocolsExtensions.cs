namespace System.Security.Authentication
{
    /// <summary>
    /// Code can name TLS 1.1 and 1.2 through this class as constants. Because they are const, their
    /// values are copied into the calling code at compile time.
    /// </summary>
    public static class SslProtocolsExtensions
    {
        //
        // Summary:
        //     Specifies the Tls 1.2 security protocol. This field is constant.
        public const SslProtocols Tls12 = SslProtocols.Tls12;
        // Summary:
        //     Specifies the Tls 1.1 security protocol. This field is constant.
        public const SslProtocols Tls11 = SslProtocols.Tls11;
    }
}
