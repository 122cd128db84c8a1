/*
 * Asks WinHTTP which proxy a PAC script picks for a given destination URL. It returns the proxy
 * string, or null when the lookup fails.
 */
using System;

namespace timetableWatcher_V3
{
    public class GetProxy   
    {

        public static string GetProxyForUrlUsingPac(string DestinationUrl, string PacUri)
        {

            // The session handle serves only this one lookup and is closed right after the call,
            // before the result is read.
            IntPtr hSession = Win32Api.WinHttpOpen("User",
                      0, IntPtr.Zero,
                      IntPtr.Zero, 0);

            var options = new Win32Api.WINHTTP_AUTOPROXY_OPTIONS();
            var proxyInfo = new Win32Api.WINHTTP_PROXY_INFO();

            options.dwFlags = Win32Api.WINHTTP_AUTOPROXY_CONFIG_URL;
            options.dwAutoDetectFlags = Win32Api.WINHTTP_AUTO_DETECT_TYPE_DHCP |
                                        Win32Api.WINHTTP_AUTO_DETECT_TYPE_DNS_A;
            options.lpszAutoConfigUrl = PacUri;

            bool result = Win32Api.WinHttpGetProxyForUrl(hSession,
                                  DestinationUrl, ref options, ref proxyInfo);
            Win32Api.WinHttpCloseHandle(hSession);

            if (result)
            {
                // The call fills proxyInfo only on success, so failure returns null instead of
                // throwing.
                return proxyInfo.lpszProxy;
            }
            else
            {
                return null;
            }
        }
    }
}
