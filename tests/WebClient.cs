using System;
using Xunit;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

// The web tests share one started program and its year-115 list (Default.aspx counts its rows): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace approved.Tests
{
    /// <summary>
    /// A browser-like HTTP client for the started program (APPROVED_URL, default http://127.0.0.1:8080/Frmapproved_approved): keeps cookies
    /// (the session), GETs a page, reads its form (hidden __VIEWSTATE / __EVENTVALIDATION and every field a browser
    /// would send: no disabled fields, no unticked boxes, a select's selected option) and posts it back with a button
    /// and changed fields, as WebForms expects.
    /// </summary>
    public sealed class WebClient : IDisposable
    {
        public static readonly string BaseUrl = (Environment.GetEnvironmentVariable("APPROVED_URL") ?? "http://127.0.0.1:8080/Frmapproved_approved").TrimEnd('/');

        readonly HttpClient http;

        /// <summary>The last page's address and HTML.</summary>
        public Uri Url { get; private set; }
        public string Html { get; private set; }

        public WebClient()
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true })
            { Timeout = TimeSpan.FromSeconds(120) };
        }

        /// <summary>GET a path such as "/Default.aspx?MenuID=M01" (or an absolute URL).</summary>
        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Resolve(path)));
        }

        /// <summary>POST plain form fields (e.g. an ajax page); returns the body.</summary>
        public string Post(string path, IDictionary<string, string> form)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, Resolve(path)) { Content = new FormUrlEncodedContent(form) });
        }

        /// <summary>Post the last page's form back, as if <paramref name="button"/> (its name) was clicked; a null value in
        /// <paramref name="changes"/> removes the field (e.g. unticks a box).</summary>
        public string PostBack(string button, IDictionary<string, string> changes = null)
        {
            var fields = Fields();
            if (button != null)
                fields[button] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>").Value, "value") ?? "";
            foreach (var c in changes ?? new Dictionary<string, string>())
                if (c.Value == null) fields.Remove(c.Key); else fields[c.Key] = c.Value;
            string action = Attr(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? Url.PathAndQuery;
            return Post(new Uri(Url, action).ToString(), fields);
        }

        /// <summary>The fields the last page's form would post (name to value).</summary>
        /// <summary>Form fields from name, value pairs.</summary>
        public static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                if (name == null || Disabled(tag) || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\schecked\\b")) continue;
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null || Disabled(m.Groups[1].Value)) continue;
                var options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(o => o.Value).ToList();
                string selected = options.FirstOrDefault(o => Regex.IsMatch(o, "\\sselected\\b")) ?? options.FirstOrDefault();
                if (selected != null) fields[name] = Attr(selected, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                if (Attr(m.Groups[1].Value, "name") != null && !Disabled(m.Groups[1].Value))
                    fields[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return fields;
        }

        /// <summary>An attribute of the first tag with the given id in the last page (HTML-decoded), or null.</summary>
        public string AttrOf(string id, string attribute)
        {
            return Attr(Regex.Match(Html, "<[a-z]+[^>]*\\sid=\"" + Regex.Escape(id) + "\"[^>]*>").Value, attribute);
        }

        /// <summary>An attribute's value in one tag (HTML-decoded), or null.</summary>
        public static string Attr(string tag, string attribute)
        {
            var m = Regex.Match(tag ?? "", "\\s" + Regex.Escape(attribute) + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        static bool Disabled(string tag)
        {
            return Regex.IsMatch(tag, "\\sdisabled\\b", RegexOptions.IgnoreCase);
        }

        Uri Resolve(string path)
        {
            // a page's own links already start with the pages' folder (/Frmapproved_approved/...)
            string folder = new Uri(BaseUrl).AbsolutePath.TrimEnd('/') + "/";
            return path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(path)
                : path.StartsWith(folder, StringComparison.OrdinalIgnoreCase) ? new Uri(new Uri(BaseUrl), path) : new Uri(BaseUrl + path);
        }

        string Send(HttpRequestMessage request)
        {
            using (var response = http.SendAsync(request).GetAwaiter().GetResult())
            {
                Url = response.RequestMessage.RequestUri;
                Html = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
                return Html;
            }
        }

        public void Dispose()
        {
            http.Dispose();
        }
    }
}
