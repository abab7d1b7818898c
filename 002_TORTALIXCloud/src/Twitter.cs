/*
 * Calls Twitter's v1.1 and v2 REST endpoints with a bearer token and returns parts of the parsed
 * JSON. Every public request method fills a parameter dictionary and passes it to SendRequest.
 * SendRequest spaces requests using the shared _LastRequest time and retries through _Retryer only
 * while the error says Too Many Requests. It also turns error responses into exceptions that carry
 * the API's message. Paged calls store their continuation token in the shared _NextCode, so a
 * caller reads NextCode or IsMoreResults after each page and passes the token back before making
 * any other paged call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using TORTALIX.General;

namespace TORTALIX.Cloud
{
    public class Twitter
    {
        private string _Token;
        private string _DevEnvironmentLabel;
        /// <summary>
        /// Chooses the page size in Search: 100 when true, 500 otherwise.
        /// </summary>
        private bool _UsingFreeAccount;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first request never waits.
        /// </summary>
        private DateTime _LastRequest;
        /// <summary>
        /// Holds the continuation token from the latest Search, GetUserFollowerIds or
        /// GetUserFollowers call, or null when there are no more pages; each of those calls
        /// overwrites it.
        /// </summary>
        private string _NextCode;
        Retryer _Retryer = new Retryer();                               // used to retry if Twitter is busy

        public Twitter(string Token, string DevEnvironmentLabel)
        {
            _Token = Token;
            _DevEnvironmentLabel = DevEnvironmentLabel;
            _Retryer.Error += Retryer_Error;
        }
        private void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            // The handler can only narrow the decision, so a retry that is already refused stays
            // refused.
            if (!e.AllowRetry) { return; }
            // The message of a 429 WebException contains this text; any other error stops the
            // retries.
            e.AllowRetry = e.Ex.Message.Contains("Too Many Requests");      // Request limit reached
        }
        /// <summary>
        /// Returns the raw response body. DelaySeconds is the minimum gap since this instance's
        /// previous request, and it is applied before every attempt, retries included.
        /// </summary>
        private string SendRequest(string Url, bool Post = false, int DelaySeconds = 1, Dictionary<string, object> Parameters = null)
        {                                                               // DelaySecond is to respect Twitter limits (see doc on each end-point)
            // Prepare request
            if (Parameters != null)
            {
                // A POST keeps the URL unchanged and sends the parameters as a JSON body instead.
                if (!Post) { Url = WebTools.MakeUrl(Url, Parameters); }             // For a GET, add parameters to URL
            }
            // A factory is used rather than one request because an HttpWebRequest can be sent only
            // once, so each retry attempt needs a new request with its body written again.
            Func<HttpWebRequest> MakeRequest = () =>
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
                if (Post)
                {
                    Request.Method = "POST";
                }
                else
                {
                    Request.Method = "GET";
                }
                Request.Headers.Add("Authorization", "Bearer " + _Token);
                Request.ContentType = "application/json; charset=utf-8";
                if (Parameters != null)
                {
                    if (Post)
                    {                                                           // For a POST, add parameters as JSON in the request body
                        string PostData = JsonTools.Serialize(Parameters);
                        byte[] ByteArray = Encoding.UTF8.GetBytes(PostData.ToString());
                        Request.ContentLength = ByteArray.Length;
                        using (Stream Stream = Request.GetRequestStream())
                        {
                            Stream.Write(ByteArray, 0, ByteArray.Length);
                            Stream.Close();
                        }
                    }
                }
                return Request;
            };

            // Send request, get response
            string ResponseText = null;
            try
            {
                // The wait runs inside the retried action, so retries are spaced the same way as
                // first attempts.
                _Retryer.Call(() =>
                {
                    WaitSinceLastRequest(DelaySeconds);
                    HttpWebRequest Request = MakeRequest();
                    // GetResponse throws a WebException for error status codes, which is how API
                    // errors reach the catch below.
                    HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();
                    Stream Stream = Response.GetResponseStream();
                    StreamReader Reader = new StreamReader(Stream);
                    ResponseText = Reader.ReadToEnd();
                    Response.Close();
                });
            }
            catch (WebException ex)
            {
                // No response means a transport failure such as a timeout; it is rethrown
                // unchanged.
                if (ex.Response == null) { throw; }
                using (HttpWebResponse Response = (HttpWebResponse)ex.Response)
                {
                    Stream Stream = Response.GetResponseStream();
                    StreamReader Reader = new StreamReader(Stream);
                    string Text = Reader.ReadToEnd();
                    // Three error bodies are understood: {"error":"text"},
                    // {"error":{"message":...}} and {"errors":[{"message":...}]}, and only the
                    // first entry of errors is used. Any other body is reported as raw text.
                    Dictionary<string, object> Result = JsonTools.Deserialize(Text);
                    if (Result.ContainsKey("error"))
                    {
                        if (Result["error"] is string) { Text = Result["error"].ToString(); } else
                        {
                            Result = (Dictionary<string, object>)Result["error"];
                            if (Result.ContainsKey("message")) { Text = Result["message"].ToString(); }
                        }
                    }
                    else if (Result.ContainsKey("errors"))
                    {
                        Result = (Dictionary<string, object>)((ArrayList)Result["errors"])[0];
                        if (Result.ContainsKey("message")) { Text = Result["message"].ToString(); }
                    }
                    throw new Exception("Twitter API error: " + Text);
                }
            }

            return ResponseText;
        }

        public bool UsingFreeAccount
        {
            get { return _UsingFreeAccount; }
            set { _UsingFreeAccount = value; }
        }
        private void WaitSinceLastRequest(int DelaySeconds = 1)
        {
            // Example: with the last request at 10:00:00 and DelaySeconds 60, the loop checks
            // every 250 ms until 10:01:00.
            DateTime AcceptableTime = _LastRequest.AddSeconds(DelaySeconds);
            while (DateTime.Now < AcceptableTime)
            {                                                           // respect Twitter limits: Tweets have a delay of 1 second, followers(User) once per minute
                Thread.Sleep(250);
            }
            // Stamped when the wait ends and before the request is sent, so the gap is measured
            // between request starts.
            _LastRequest = DateTime.Now;
        }


        // ---------------------------------------------------------- Tweets
        // SEARCH

        public int SearchCount(string SearchTerms, DateTime StartDate, DateTime EndDate)
        {
            // Counts endpoint of the full-archive search, sent as a POST with a JSON body and
            // daily buckets.
            string Url = "https://api.twitter.com/1.1/tweets/search/fullarchive/" + _DevEnvironmentLabel + "/counts.json";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("query", SearchTerms);
            // Written as year, month, day, hour and minute in twelve digits; the DateTime is used
            // as given, with no time zone conversion.
            Parameters.Add("fromDate", StartDate.ToString("yyyyMMddHHmm"));
            Parameters.Add("toDate", EndDate.ToString("yyyyMMddHHmm"));
            Parameters.Add("bucket", "day");
            string ResponseText = SendRequest(Url, true, 1, Parameters);
            Dictionary<string, object> Response = JsonTools.Deserialize(ResponseText);
            // Throws if totalCount is missing or is not an integer.
            return int.Parse(Response["totalCount"].ToString());
        }
        public ArrayList Search(string SearchTerms, DateTime StartDate, DateTime EndDate, string NextCode = null)
        {
            string Url = "https://api.twitter.com/1.1/tweets/search/fullarchive/" + _DevEnvironmentLabel + ".json";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("query", SearchTerms);
            Parameters.Add("fromDate", StartDate.ToString("yyyyMMddHHmm"));
            Parameters.Add("toDate", EndDate.ToString("yyyyMMddHHmm"));
            if (UsingFreeAccount) { Parameters.Add("maxResults", "100"); } else { Parameters.Add("maxResults", "500"); }    // max=100 for Free, max=500 for Premium
            // Passing the NextCode from the previous call fetches the next page of the same query.
            if (!string.IsNullOrEmpty(NextCode)) { Parameters.Add("next", NextCode); }
            string ResponseText = SendRequest(Url, true, 1, Parameters);
            Dictionary<string, object> Response = JsonTools.Deserialize(ResponseText);
            // A missing next key clears _NextCode, which ends paging through IsMoreResults.
            if (Response.ContainsKey("next")) { _NextCode = Response["next"].ToString(); } else { _NextCode = null; }
            // Returns null, not an empty list, when the body has no results key.
            if (!Response.ContainsKey("results")) { return null; }
            return (ArrayList)Response["results"];
        }
        public string NextCode { get { return _NextCode; } }
        public bool IsMoreResults { get { return NextCode != null; } }

        // GET FOLLOWERS
        public ArrayList GetUserFollowerIds(string UserId, string ScreenName, string NextCode = null)
        {
            string Url = "https://api.twitter.com/1.1/followers/ids.json";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            // UserId wins when both are given; ScreenName is used only when UserId is null or
            // empty.
            if (!string.IsNullOrEmpty(UserId)) { Parameters.Add("user_id", UserId); } else { Parameters.Add("screen_name", ScreenName); }
            Parameters.Add("count", "5000");                                // max=5000
            if (!string.IsNullOrEmpty(NextCode)) { Parameters.Add("cursor", NextCode); }
            // This call waits until 60 seconds have passed since this instance's previous request
            // of any kind.
            string ResponseText = SendRequest(Url, false, 60, Parameters);
            Dictionary<string, object> Response = JsonTools.Deserialize(ResponseText);
            // A cursor of 0 marks the last page and becomes null, so IsMoreResults turns false.
            if (Response.ContainsKey("next_cursor")) { _NextCode = Response["next_cursor"].ToString(); if (_NextCode == "0") { _NextCode = null; }; } else { _NextCode = null; }
            if (!Response.ContainsKey("ids")) { return null; }
            return (ArrayList)Response["ids"];
        }
        /// <summary>
        /// Returns full user objects, up to 200 per page, with the same cursor handling as
        /// GetUserFollowerIds.
        /// </summary>
        public ArrayList GetUserFollowers(string UserId, string ScreenName, string NextCode = null)
        {
            string Url = "https://api.twitter.com/1.1/followers/list.json";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(UserId)) { Parameters.Add("user_id", UserId); } else { Parameters.Add("screen_name", ScreenName); }
            Parameters.Add("count", "200");                                 // max=200
            if (!string.IsNullOrEmpty(NextCode)) { Parameters.Add("cursor", NextCode); }
            string ResponseText = SendRequest(Url, false, 60, Parameters);
            Dictionary<string, object> Response = JsonTools.Deserialize(ResponseText);
            if (Response.ContainsKey("next_cursor")) { _NextCode = Response["next_cursor"].ToString(); if (_NextCode == "0") { _NextCode = null; }; } else { _NextCode = null; }
            if (!Response.ContainsKey("users")) { return null; }
            return (ArrayList)Response["users"];
        }
        /// <summary>
        /// A call with a single array argument binds to the params overload of GetUsers below, so
        /// this v1.1 lookup is reached when ScreenNames is passed. UserIds takes precedence
        /// whenever it is not null.
        /// </summary>
        public ArrayList GetUsers(string[] UserIds, string[] ScreenNames = null)
        {
            string Url = "https://api.twitter.com/1.1/users/lookup.json";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            // Ids are joined with commas and limited to 100 per request; when UserIds is null,
            // ScreenNames must not be null.
            if (UserIds != null) { if (UserIds.Length > 100) { throw new Exception("UserIds has a max of 100"); } Parameters.Add("user_id", StrTools.ListToString(UserIds, ",", false)); }
            else { if (ScreenNames.Length > 100) { throw new Exception("ScreenNames has a max of 100"); } Parameters.Add("screen_name", StrTools.ListToString(ScreenNames, ",", false)); }
            string ResponseText = SendRequest(Url, false, 3, Parameters);
            return JsonTools.DeserializeToArrayList(ResponseText);
        }


        // TWEETS (NEW)
        public ArrayList GetTweets(params string[] Ids)
        {
            // Accepts 1 to 100 ids, checked before any request is made.
            if (Ids.Length == 0) { throw new Exception("Specify an id"); }
            if (Ids.Length > 100) { throw new Exception("Max of 100 ids"); }
            string Url = "https://api.twitter.com/2/tweets";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("ids", StrTools.ListToString(Ids, ",", false));
            Parameters.Add("tweet.fields", "text");
            string ResponseText = SendRequest(Url, false, 3, Parameters);
            Dictionary<string, object> Response = JsonTools.Deserialize(ResponseText);
            // An answer without data gives an empty list, unlike Search, which returns null.
            if (!Response.ContainsKey("data")) { return new ArrayList(); }
            return (ArrayList)Response["data"];
        }

        // USERS (NEW)
        public ArrayList GetUsers(params string[] Ids)
        {
            // Same 1-to-100 limit and empty-list result as GetTweets, but against the v2 users
            // endpoint.
            if (Ids.Length == 0) { throw new Exception("Specify an id"); }
            if (Ids.Length > 100) { throw new Exception("Max of 100 ids"); }
            string Url = "https://api.twitter.com/2/users";
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("ids", StrTools.ListToString(Ids, ",", false));
            Parameters.Add("user.fields", "name,username,description,location");
            string ResponseText = SendRequest(Url, false, 3, Parameters);
            Dictionary<string, object> Response = JsonTools.Deserialize(ResponseText);
            if (!Response.ContainsKey("data")) { return new ArrayList(); }
            return (ArrayList)Response["data"];
        }


        // --------------------------------------------- Twitter-related - static
        public static string DataFieldValue(Dictionary<string, object> Dictionary, string ValueName)
        {                                                               // Use to obtain a valid data field from search results or getuser, e.g. id etc
            // Returns null for a missing key or a null value; otherwise it returns the value's
            // text trimmed, so a numeric id 123 becomes "123".
            if (!Dictionary.ContainsKey(ValueName)) { return null; }
            object Object = Dictionary[ValueName];
            if (Object == null) { return null; }
            return Object.ToString().Trim();
        }
        public static DateTime ParseDate(string TwitterDate)
        {
            // Expects weekday and month abbreviations, day, time, numeric offset and year.
            // Invariant culture lets the English names parse on any locale, and the offset makes
            // the result local time; other layouts throw FormatException.
            return DateTime.ParseExact(TwitterDate, "ddd MMM dd HH:mm:ss zzz yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }
        private string MakeSearchTermFrom(string UserName)
        {
            // Builds a from: search operator for SearchTerms, such as from:name.
            return "from:" + UserName;
        }
        private string MakeSearchTermTo(string UserName)
        {
            return "to:" + UserName;
        }
    }
}
