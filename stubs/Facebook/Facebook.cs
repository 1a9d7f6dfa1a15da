// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON) and its Util helpers.
// Signed in when the setting FB_USER is "id|First Last"; unset means signed out. The Graph calls
// the scripts make are answered from scores kept in a file (FB_DATA, default in the temp folder),
// shared by every run on this machine; the invite dialog returns the friends of FB_FRIENDS
// ("id|Name,id|Name") as if the person picked them all. Pictures are blank textures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.MiniJSON
{
    /// <summary>JSON to and from dictionaries (string keys), lists, strings, longs, doubles and bools.</summary>
    public static class Json
    {
        /// <summary>
        /// Unlike MiniJSON's Deserialize, which gives null for a null string, this stub passes a
        /// null string to JsonDocument.Parse, which throws.
        /// </summary>
        public static object Deserialize(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
        }
        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
        public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }
    }
}

namespace Facebook.Unity.Canvas { class CanvasFacebook { } }

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult { string Error { get; } string RawResult { get; } bool Cancelled { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IAppInviteResult : IResult { }
    public interface IAppLinkResult : IResult { string Url { get; } }

    class Result : IGraphResult, IShareResult, IAppInviteResult, IAppLinkResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
        public string PostId { get; set; }
        public string Url { get; set; }
    }

    public static class FB
    {
        static string[] User { get { string u = Environment.GetEnvironmentVariable("FB_USER"); return string.IsNullOrEmpty(u) ? null : u.Split('|'); } }
        public static bool IsLoggedIn { get { return User != null; } }
        static string DataFile
        {
            get { string f = Environment.GetEnvironmentVariable("FB_DATA"); return string.IsNullOrEmpty(f) ? Path.Combine(Path.GetTempPath(), "moorabaraba-facebook.json") : f; }
        }

        /// <summary>The stored scores: user id to [name, score].</summary>
        static Dictionary<string, string[]> Scores()
        {
            return File.Exists(DataFile) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(DataFile)) : new Dictionary<string, string[]>();
        }

        /// <summary>
        /// The callback runs before API returns, whereas the SDK calls it later, once the Graph web
        /// request completes. Nothing here checks that FB.Init was called, while the SDK throws
        /// when it was not.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            string path = query.Split('?')[0];
            if (!IsLoggedIn) result.Error = "not signed in";
            else if (path.EndsWith("/picture")) { result.Texture = new Texture2D(128, 128); result.RawResult = "{}"; }
            else if (path == "me/scores" && method == HttpMethod.POST)
            {
                Dictionary<string, string[]> scores = Scores();
                scores[User[0]] = new[] { User.Length > 1 ? User[1] : User[0], formData != null && formData.ContainsKey("score") ? formData["score"] : "0" };
                File.WriteAllText(DataFile, JsonSerializer.Serialize(scores));
                result.RawResult = "{\"success\":true}";
            }
            else if (path == "app/scores" || path == "me/scores")
            {
                var data = Scores().Where(s => path == "app/scores" || s.Key == User[0])
                    .Select(s => new Dictionary<string, object> { ["score"] = double.Parse(s.Value[1], System.Globalization.CultureInfo.InvariantCulture), ["user"] = new Dictionary<string, object> { ["id"] = s.Key, ["name"] = s.Value[0] } })
                    .OrderByDescending(d => (double)d["score"]).ToList();
                result.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["data"] = data });
            }
            else result.Error = "unknown query " + query;
            if (callback != null) callback(result);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            var result = new Result();
            // No share dialog is shown and Cancelled is never set, so the person cannot back out
            // as they can in the SDK.
            if (IsLoggedIn) { result.PostId = User[0] + "_" + DateTime.Now.Ticks; result.RawResult = "{\"id\":\"" + result.PostId + "\"}"; }
            else result.Error = "not signed in";
            Debug.Log("FB.ShareLink " + contentURL + " \"" + contentDescription + "\": " + (result.Error ?? "shared"));
            if (callback != null) callback(result);
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                var result = new Result();
                string friends = Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "";
                var ids = friends.Split(',').Where(f => f.Trim() != "").Select(f => f.Split('|')[0].Trim()).ToList();
                if (IsLoggedIn) result.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["to"] = ids });
                else { result.Error = "not signed in"; result.RawResult = "{}"; }
                if (callback != null) callback(result);
            }
        }
    }
}

/// <summary>The SDK example's helpers that the scripts call.</summary>
public static class Util
{
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        return facebookID + "/picture?width=" + width + "&height=" + height + (type == null ? "" : "&type=" + type);
    }
    /// <summary>The "data" list of a scores answer, each entry a dictionary with "score" and "user".</summary>
    public static List<object> DeserializeScores(string response)
    {
        var answer = Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
        object data;
        return answer != null && answer.TryGetValue("data", out data) ? (List<object>)data : new List<object>();
    }
}
