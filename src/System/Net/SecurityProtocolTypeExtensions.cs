using System.Security.Authentication;

namespace System.Net
{
    /// <summary>
    /// Each SecurityProtocolType value is cast from the matching SslProtocols value because both
    /// enums use the same flag numbers. SystemDefault is zero, so OR-ing it with other flags adds
    /// nothing.
    /// </summary>
    public static class SecurityProtocolTypeExtensions
    {
        //
        // Summary:
        //     Specifies the Tls 1.2 security protocol. This field is constant.
        public const SecurityProtocolType Tls12 = (SecurityProtocolType)SslProtocols.Tls12;
        //
        // Summary:
        //     Specifies the Tls 1.1 security protocol. This field is constant.
        public const SecurityProtocolType Tls11 = (SecurityProtocolType)SslProtocols.Tls11;
        //
        // Summary:
        //     Specifies the system default security protocol. This field is constant. Since
        //     System.Net.ServicePointManager.SecurityProtocol defaults to SecurityProtocolType.SystemDefault,
        //     this type is usually used to revert to the default value.
        public const SecurityProtocolType SystemDefault = (SecurityProtocolType)0;
    }
}
