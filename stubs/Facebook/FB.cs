// Stand-in for the Facebook SDK's FB class, a sign-in service that can't be had here. It answers
// as a user who cancels, unless a test's own call to SignIn names an account; then Login succeeds
// and "/me" answers that account.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook
{
    public enum HttpMethod { GET, POST }
}

public class FBResult
{
    public string Text = "";
    public string Error;
}

public static class FB
{
    static string accountId, accountName;
    static int requests;

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    /// <summary>A test's own call: the next Login signs this account in.</summary>
    public static void SignIn(string id, string name) { accountId = id; accountName = name; }

    public static void Init(Action onInitComplete)
    {
        IsInitialized = true;
        onInitComplete?.Invoke();
    }

    public static void Login(string scope, Action<FBResult> callback)
    {
        IsLoggedIn = IsInitialized && accountId != null;
        callback(IsLoggedIn
            ? new FBResult { Text = JsonSerializer.Serialize(new Dictionary<string, object> { ["user_id"] = accountId, ["is_logged_in"] = true }) }
            : new FBResult { Text = JsonSerializer.Serialize(new Dictionary<string, object> { ["cancelled"] = true, ["is_logged_in"] = false }) });
    }

    public static void Logout() { IsLoggedIn = false; accountId = accountName = null; }

    public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback)
    {
        if (!IsLoggedIn) callback(new FBResult { Error = "not logged in" });
        else if (query != "/me") callback(new FBResult { Error = "unknown query " + query });
        else callback(new FBResult { Text = JsonSerializer.Serialize(new Dictionary<string, string> { ["id"] = accountId, ["name"] = accountName }) });
    }

    public static void AppRequest(string message, string title, Action<FBResult> callback)
    {
        if (!IsLoggedIn) callback(new FBResult { Error = "not logged in" });
        else callback(new FBResult { Text = JsonSerializer.Serialize(new Dictionary<string, object> { ["request"] = (++requests).ToString(), ["to"] = new string[0] }) });
    }
}
