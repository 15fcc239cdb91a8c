/*
 * Derives every portal endpoint from the environment's Domain and AuthenticationServerPath. With
 * Domain d and path p, ServiceUrl points at host services.d under servicehosts/p, and the token,
 * user-info and end-session endpoints append connect/token, connect/userinfo and
 * connect/endsession to it. BaseUrl keeps its trailing slash so that relative request paths
 * resolve beneath it.
 */
using TelroVo.OneClick.Connector.Configuration;

namespace TelroVo.OneClick.Connector
{
    internal static class ConfigurationExtensions
    {
        public static string ServiceUrl(this EnvironmentConfiguration configuration)
        {
            return $"https://services.{configuration.Domain}/servicehosts/{configuration.AuthenticationServerPath}";
        }

        public static string TokenEndpoint(this EnvironmentConfiguration configuration)
        {
            return $"{ServiceUrl(configuration)}/connect/token";
        }

        public static string UserInfoEndpoint(this EnvironmentConfiguration configuration)
        {
            return $"{ServiceUrl(configuration)}/connect/userinfo";
        }

        public static string EndSessionEndpoint(this EnvironmentConfiguration configuration)
        {
            return $"{ServiceUrl(configuration)}/connect/endsession";
        }

        public static string BaseUrl(this EnvironmentConfiguration configuration)
        {
            return $"https://services.{configuration.Domain}/servicehosts/";
        }

        public static string SsoUrl(this EnvironmentConfiguration configuration)
        {
            return $"https://services.{configuration.Domain}/servicehosts/{configuration.AuthenticationServerPath}/connect/authorize";
        }
    }
}
