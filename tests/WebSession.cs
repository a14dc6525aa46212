using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// The tests share one database and one site: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ulbempworkplan.Tests
{
    /// <summary>
    /// One browser against the running site: keeps its cookies, follows redirects and posts a
    /// page's form back with every field a browser would send.
    /// </summary>
    public class WebSession
    {
        public const string BaseUrl = "http://127.0.0.1:8080";
        private readonly HttpClient objClient;
        public string Url;
        public string Html;
        public HttpResponseMessage Response;

        public WebSession()
        {
            objClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(BaseUrl) };
        }

        public static WebSession SignedIn(string strUser, string strPass)
        {
            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.Post(new Dictionary<string, string> { ["txtUserName"] = strUser, ["txtUserPass"] = strPass, ["cmdLogin"] = "Login" });
            Assert.EndsWith("/default.aspx", objSession.Url);
            return objSession;
        }

        public string Get(string strPath)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, strPath));
        }

        /// <summary>Posts the current page's form with its fields, changed by the given values.</summary>
        public string Post(Dictionary<string, string> dicValues, string strEventTarget = "")
        {
            Dictionary<string, string> dicForm = FormFields(Html);
            dicForm["__EVENTTARGET"] = strEventTarget;
            foreach (var objPair in dicValues)
                dicForm[objPair.Key] = objPair.Value;
            string strAction = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(Url), strAction)) { Content = new FormUrlEncodedContent(dicForm) });
        }

        /// <summary>Posts the form as the link button or auto-postback control named does.</summary>
        public string PostBack(string strEventTarget, Dictionary<string, string> dicValues = null)
        {
            return Post(dicValues ?? new Dictionary<string, string>(), strEventTarget);
        }

        private string Send(HttpRequestMessage objRequest)
        {
            Response = objClient.SendAsync(objRequest).Result;
            Url = Response.RequestMessage.RequestUri.ToString();
            Html = Response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        /// <summary>The fields a browser sends: inputs, text areas and selects that are not disabled,
        /// checked boxes only, no submit buttons.</summary>
        public static Dictionary<string, string> FormFields(string strHtml)
        {
            Dictionary<string, string> dicForm = new Dictionary<string, string>();
            foreach (Match objInput in Regex.Matches(strHtml, "<input[^>]*>"))
            {
                string strTag = objInput.Value;
                string strType = Attr(strTag, "type") ?? "text";
                string strName = Attr(strTag, "name");
                if (strName == null || strTag.Contains("disabled") || strType == "submit" || strType == "image"
                    || (strType == "checkbox" && !strTag.Contains("checked")))
                    continue;
                dicForm[strName] = Attr(strTag, "value") ?? (strType == "checkbox" ? "on" : "");
            }
            foreach (Match objArea in Regex.Matches(strHtml, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                if (!objArea.Groups[1].Value.Contains("disabled"))
                    dicForm[Attr(objArea.Groups[1].Value, "name")] = WebUtility.HtmlDecode(objArea.Groups[2].Value.TrimStart('\r', '\n'));
            }
            foreach (Match objSelect in Regex.Matches(strHtml, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                if (objSelect.Groups[1].Value.Contains("disabled"))
                    continue;
                var lstOptions = Regex.Matches(objSelect.Groups[2].Value, "<option([^>]*)>").Select(m => m.Groups[1].Value).ToList();
                string strSelected = lstOptions.FirstOrDefault(o => o.Contains("selected")) ?? lstOptions.FirstOrDefault();
                if (strSelected != null)
                    dicForm[Attr(objSelect.Groups[1].Value, "name")] = Attr(strSelected, "value");
            }
            return dicForm;
        }

        public static string Attr(string strTag, string strName)
        {
            Match objMatch = Regex.Match(strTag, "\\s" + strName + "=\"([^\"]*)\"");
            return objMatch.Success ? WebUtility.HtmlDecode(objMatch.Groups[1].Value) : null;
        }

        /// <summary>The text of the element with the given id, such as a label's message.</summary>
        public string Text(string strId)
        {
            return WebUtility.HtmlDecode(Regex.Match(Html, "id=\"" + strId + "\"[^>]*>([^<]*)<").Groups[1].Value);
        }
    }
}
