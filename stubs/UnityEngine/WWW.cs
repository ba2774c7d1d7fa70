// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP request (a POST of the form's fields as
// application/x-www-form-urlencoded) made by HttpClient on a background task. The
// standard proxy variables (http_proxy...) apply as HttpClient reads them. A coroutine that
// yields the WWW resumes in the next frame with the answer: the frame loop waits for it (at most
// 30 s of real time), so game time does not depend on how long the server takes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        string body, failure;
        readonly Task request;

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(async () =>
            {
                try
                {
                    using var reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    body = await reply.Content.ReadAsStringAsync();
                    if (!reply.IsSuccessStatusCode) failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
                catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; body = ""; }
                finally { done = true; }
            });
        }
        internal bool Wait() { request.Wait(TimeSpan.FromSeconds(30)); return done; }
        public float progress => done ? 1f : 0f;
        public string error => done ? failure : null;
        public string text => done ? body ?? "" : "";
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
    }
}
