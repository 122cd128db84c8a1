/*
 * Stand-in for Windows' winhttp.dll, so that GetProxy's PAC lookup runs on hosts without it.
 * It holds only the three calls that Win32Api declares: the PAC script is fetched with libcurl and
 * its FindProxyForURL is run with duktape. Strings cross as UTF-16, as CharSet.Unicode passes them.
 */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>
#include <curl/curl.h>
#include <duktape.h>

#define WINHTTP_ACCESS_TYPE_NO_PROXY 1
#define WINHTTP_ACCESS_TYPE_NAMED_PROXY 3

typedef struct
{
    uint32_t dwFlags;
    uint32_t dwAutoDetectFlags;
    const char16_t *lpszAutoConfigUrl;
    void *lpvReserved;
    uint32_t dwReserved;
    int32_t fAutoLogonIfChallenged;
} WINHTTP_AUTOPROXY_OPTIONS;

typedef struct
{
    uint32_t dwAccessType;
    char16_t *lpszProxy;
    char16_t *lpszProxyBypass;
} WINHTTP_PROXY_INFO;

/* The helpers that PAC scripts commonly call. */
static const char pac_helpers[] =
    "function isPlainHostName(host) { return host.indexOf('.') < 0; }\n"
    "function dnsDomainIs(host, domain) {\n"
    "    return host.length >= domain.length && host.substring(host.length - domain.length) == domain; }\n"
    "function shExpMatch(str, exp) {\n"
    "    var re = exp.replace(/[.+^${}()|[\\]\\\\]/g, '\\\\$&').replace(/\\*/g, '.*').replace(/\\?/g, '.');\n"
    "    return new RegExp('^' + re + '$').test(str); }\n";

/* Converts inlen bytes between encodings; the result is malloc'd and zero-terminated. */
static char *convert(const char *to, const char *from, const char *in, size_t inlen)
{
    iconv_t cd = iconv_open(to, from);
    size_t outlen = inlen * 4 + 4;
    char *out = calloc(1, outlen);
    char *inp = (char *)in, *outp = out;
    size_t left = outlen - 4;
    if (cd == (iconv_t)-1 || iconv(cd, &inp, &inlen, &outp, &left) == (size_t)-1)
    {
        free(out);
        out = NULL;
    }
    if (cd != (iconv_t)-1)
    {
        iconv_close(cd);
    }
    return out;
}

static char *to_utf8(const char16_t *s)
{
    size_t n = 0;
    if (s == NULL)
    {
        return NULL;
    }
    while (s[n] != 0)
    {
        n++;
    }
    return convert("UTF-8", "UTF-16LE", (const char *)s, n * sizeof(char16_t));
}

static size_t append(char *data, size_t size, size_t count, void *userdata)
{
    char **script = userdata;
    size_t len = strlen(*script);
    char *grown = realloc(*script, len + size * count + 1);
    if (grown == NULL)
    {
        return 0;
    }
    memcpy(grown + len, data, size * count);
    grown[len + size * count] = 0;
    *script = grown;
    return size * count;
}

/* Fetches the script at url, or gives NULL on any failure, an HTTP error status included. */
static char *fetch(const char *url, const char *agent)
{
    char *script = calloc(1, 1);
    CURL *curl = curl_easy_init();
    CURLcode rc = CURLE_FAILED_INIT;
    if (curl != NULL)
    {
        curl_easy_setopt(curl, CURLOPT_URL, url);
        curl_easy_setopt(curl, CURLOPT_USERAGENT, agent);
        curl_easy_setopt(curl, CURLOPT_PROXY, "");
        curl_easy_setopt(curl, CURLOPT_FOLLOWLOCATION, 1L);
        curl_easy_setopt(curl, CURLOPT_FAILONERROR, 1L);
        curl_easy_setopt(curl, CURLOPT_WRITEFUNCTION, append);
        curl_easy_setopt(curl, CURLOPT_WRITEDATA, &script);
        rc = curl_easy_perform(curl);
        curl_easy_cleanup(curl);
    }
    if (rc != CURLE_OK)
    {
        free(script);
        return NULL;
    }
    return script;
}

/* Runs FindProxyForURL(url, host) and gives its answer, or NULL when the script fails. */
static char *find_proxy(const char *script, const char *url, const char *host)
{
    char *answer = NULL;
    duk_context *ctx = duk_create_heap_default();
    if (ctx == NULL)
    {
        return NULL;
    }
    if (duk_peval_string(ctx, pac_helpers) == 0 && duk_peval_string(ctx, script) == 0)
    {
        duk_pop(ctx);
        if (duk_get_global_string(ctx, "FindProxyForURL") && duk_is_function(ctx, -1))
        {
            duk_push_string(ctx, url);
            duk_push_string(ctx, host);
            if (duk_pcall(ctx, 2) == DUK_EXEC_SUCCESS && duk_is_string(ctx, -1))
            {
                answer = strdup(duk_get_string(ctx, -1));
            }
        }
    }
    duk_destroy_heap(ctx);
    return answer;
}

/* Turns "PROXY a:1; PROXY b:2; DIRECT" into "a:1;b:2"; empty when the answer names no proxy. */
static char *proxy_list(char *answer)
{
    char *list = calloc(1, strlen(answer) + 1);
    char *rest = NULL;
    char *entry = strtok_r(answer, ";", &rest);
    while (entry != NULL)
    {
        char server[1024];
        if (sscanf(entry, " PROXY %1023s", server) == 1)
        {
            if (list[0] != 0)
            {
                strcat(list, ";");
            }
            strcat(list, server);
        }
        entry = strtok_r(NULL, ";", &rest);
    }
    return list;
}

void *WinHttpOpen(const char16_t *pwszUserAgent, uint32_t dwAccessType, const char16_t *pwszProxyName,
                  const char16_t *pwszProxyBypass, uint32_t dwFlags)
{
    char *agent = to_utf8(pwszUserAgent);
    return agent != NULL ? agent : calloc(1, 1);
}

int32_t WinHttpCloseHandle(void *hInternet)
{
    free(hInternet);
    return 1;
}

int32_t WinHttpGetProxyForUrl(void *hSession, const char16_t *lpcwszUrl, WINHTTP_AUTOPROXY_OPTIONS *pAutoProxyOptions,
                              WINHTTP_PROXY_INFO *pProxyInfo)
{
    char *url = to_utf8(lpcwszUrl);
    char *pac_url = to_utf8(pAutoProxyOptions->lpszAutoConfigUrl);
    char *script = url != NULL && pac_url != NULL ? fetch(pac_url, hSession) : NULL;
    char *host = NULL, *answer = NULL, *list = NULL;
    CURLU *parsed = curl_url();
    int32_t ok = 0;
    if (script != NULL && curl_url_set(parsed, CURLUPART_URL, url, 0) == CURLUE_OK
        && curl_url_get(parsed, CURLUPART_HOST, &host, 0) == CURLUE_OK)
    {
        answer = find_proxy(script, url, host);
    }
    if (answer != NULL)
    {
        list = proxy_list(answer);
        pProxyInfo->dwAccessType = list[0] != 0 ? WINHTTP_ACCESS_TYPE_NAMED_PROXY : WINHTTP_ACCESS_TYPE_NO_PROXY;
        pProxyInfo->lpszProxy = list[0] != 0 ? (char16_t *)convert("UTF-16LE", "UTF-8", list, strlen(list)) : NULL;
        pProxyInfo->lpszProxyBypass = NULL;
        ok = 1;
    }
    curl_free(host);
    curl_url_cleanup(parsed);
    free(url);
    free(pac_url);
    free(script);
    free(answer);
    free(list);
    return ok;
}
