/*
 * Reads the current time from a web server's Date response header, through a lazily created
 * singleton component.
 */
using System.Net;
using System;
using UnityEngine;

public class GetDateTime : MonoBehaviour {

    private static GetDateTime mInstance;

    public static GetDateTime GetInstance { get {
            // The first access creates a GameObject named _GetDateTime to host the component;
            // later calls reuse it.
            if (mInstance == null) mInstance = new GameObject("_GetDateTime").AddComponent<GetDateTime>();
            return mInstance;
        }
    }

    /// <summary>
    /// Blocks the caller for up to 3 seconds. Returns the raw header text, or an empty string when
    /// the request fails or no Date header comes back.
    /// </summary>
    public string GetNetDateTime()
    {
        WebRequest request = null;
        WebResponse response = null;
        WebHeaderCollection headerCollection = null;
        string datetime = string.Empty;
        try
        {
            request = WebRequest.Create("https://www.baidu.com/index.php?tn=56060048_4_pg&ch=12");
            request.Timeout = 3000;
            request.Credentials = CredentialCache.DefaultCredentials;
            response = request.GetResponse();
            headerCollection = response.Headers;
            foreach (var temp in headerCollection.AllKeys)
            {
                if (temp == "Date")
                {
                    datetime = headerCollection[temp];
                }
            }
            return datetime;
        }
        catch (Exception)
        {
            return datetime;
        }
        finally
        {
            // Runs on success and failure alike, releasing the request and the response.
            if (request != null)
            {
                request.Abort();
            }
            if (response != null)
            {
                response.Close();
            }
            if (headerCollection != null)
            {
                headerCollection.Clear();
            }
        }
    }
}
