using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// Form posts to the web server. The request runs in the background and is not awaited; a failure
/// is only logged. The default handler goes through the proxy set in http_proxy, if any.
/// </summary>
public static class Http
{
    static readonly HttpClient client = new HttpClient();

    public static void Post(string url, Dictionary<string, string> form)
    {
        Task.Run(async () =>
        {
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form)))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Debug.LogWarning("Http.Post " + url + " failed: " + (int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Http.Post " + url + " failed: " + e.Message);
            }
        });
    }
}
