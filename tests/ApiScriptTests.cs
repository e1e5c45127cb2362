using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class ApiScriptTests : HostTest
{
    static readonly string replies = Directory.CreateTempSubdirectory().FullName;
    static readonly AdServer server = new AdServer(replies);
    string log;

    /// <summary>
    /// Each test begins with the shipped reply unchanged, so a test that alters the reply does not
    /// leak into the next one.
    /// </summary>
    public ApiScriptTests() => Serve(data => { });

    // Stores the stand-in server's reply for "test.game": the shipped reply, changed.
    static void Serve(Action<JsonData> change)
    {
        var reply = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "com.example.ballgame.json")));
        change(reply["data"]);
        File.WriteAllText(Path.Combine(replies, "test.game.json"), reply.ToJson());
    }

    // Starts the scene, or starts it again, and runs the frame that reads the reply.
    Scene Launch(Scene scene = null, string identifier = "test.game", NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        Application.identifier = identifier;
        Application.version = "1.0";
        Application.internetReachability = reachability;
        // A scene that is passed in is started again on its existing objects, which lets the
        // update test check the same panel against a new reply.
        scene = scene ?? new Scene(server.Url);
        log = Output(() =>
        {
            scene.Start();
            // The asserts expect the reply to be handled after this one frame, since the stub's
            // WWW waits for the HTTP reply when its text or error is first read.
            MonoBehaviour.RunNextFrame();
        });
        return scene;
    }

    static string Press(Scene scene, string button) => Output(() => scene.api.gameObject.SendMessage(button));

    [Fact]
    public void AdSetupStoresTheReplyAndLoadsEachAdKind()
    {
        var api = Launch().api;
        Assert.Equal(2, PlayerPrefs.GetInt("adCount"));
        Assert.Equal("google-app", PlayerPrefs.GetString("GoogleAppId"));
        Assert.Equal("facebook-rewarded", PlayerPrefs.GetString("FacebookRewardedId"));
        Assert.Equal(1, PlayerPrefs.GetInt("ifShowRewarded"));
        Assert.Equal(2, PlayerPrefs.GetInt("FullscreenShow"));
        Assert.Equal("1.0", PlayerPrefs.GetString("Lversion"));
        Assert.Equal("1.1", PlayerPrefs.GetString("LOversion"));
        Assert.Equal("Facebook", api.bannerMap[2]);
        Assert.Equal("Personal", api.interstitialMap[3]);
        Assert.Equal("Google", api.rewardedMap[1]);
        Assert.True(api.bannerGoogle && api.interGoogle && api.rewardedGoogle);
    }

    [Fact]
    public void AdSetupWithoutAReplyKeepsWhatIsStored()
    {
        var api = Launch(identifier: "unknown.game").api;
        // The server has no unknown.game.json, so it answers 404, and the asserts expect that
        // error in the log.
        Assert.Contains("WWW Error: 404", log);
        Assert.Equal("", PlayerPrefs.GetString("GoogleAppId"));
        Assert.Empty(api.bannerMap);

        PlayerPrefs.SetString("GoogleAppId", "stored");
        api = Launch(reachability: NetworkReachability.NotReachable).api;
        Assert.Equal("stored", PlayerPrefs.GetString("GoogleAppId"));
        Assert.Equal(3, PlayerPrefs.GetInt("adCount"));
        Assert.Empty(api.rewardedMap);
    }

    [Fact]
    public void UpdatePromptIsForcedOrOptional()
    {
        Serve(data => data["latest_force_version"] = "2.0");
        var scene = Launch();
        var panel = scene.api.transform.GetChild(0);
        Assert.True(panel.gameObject.activeSelf);
        // Child 3 is CancelButton, following the order in which Scene builds the panel, and a
        // forced update is expected to hide it.
        Assert.False(panel.GetChild(3).gameObject.activeSelf);
        Assert.Equal("Smoother throws and new levels.", scene.api.LogText.text);

        // With the shipped reply the prompt is expected to show with its Cancel button, and the
        // Cancel button is expected to close it.
        Serve(data => { });
        Launch(scene);
        Assert.True(panel.gameObject.activeSelf && panel.GetChild(3).gameObject.activeSelf);
        Press(scene, "OnCancelClick");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Contains("URL opened: market://details?id=test.game", Press(scene, "OnUpdateClick"));

        Serve(data => data["version_detail"]["app_version"] = "1.0");
        // An app_version equal to the running 1.0 gets no prompt, while 1.0.1 against 1.0 still
        // does.
        Launch(scene);
        Assert.False(panel.gameObject.activeSelf);

        Serve(data => data["version_detail"]["app_version"] = "1.0.1");
        Launch(scene);
        Assert.True(panel.gameObject.activeSelf);
    }

    [Fact]
    public void BannerShowsGoogleFirstElseFacebookAtTheBottom()
    {
        Assert.Contains("Google banner shown at Bottom: google-banner", Press(Launch(), "ShowBanner"));

        // An empty Google banner id leaves Facebook's banner to show, at its own BOTTOM position
        // name.
        Serve(data => data["advertisement_detail"]["banner_id"] = "");
        Assert.Contains("Facebook banner shown at BOTTOM: facebook-banner", Press(Launch(), "ShowBanner"));
    }

    [Fact]
    public void InterstitialFallsBackToFacebookAndShowsOnEveryFullscreenShowCount()
    {
        Serve(data => data["advertisement_detail"]["fullscreen_id"] = "");
        var scene = Launch();
        Assert.Contains("Facebook interstitial shown: facebook-fullscreen", Press(scene, "ShowInterstital"));
        Assert.Equal(3, PlayerPrefs.GetInt("adCount"));
        Assert.DoesNotContain("shown", Press(scene, "ShowInterstital"));
        Assert.Equal(3, PlayerPrefs.GetInt("adCount"));

        // A shown ad is used up: when Google's replacement fails to load, Facebook's shows next.
        Serve(data => { });
        scene = Launch();
        PlayerPrefs.SetString("GoogleInterstitialId", "");
        Assert.Contains("Google interstitial shown", Press(scene, "ShowInterstital"));
        PlayerPrefs.SetInt("adCount", 6);
        Assert.Contains("Facebook interstitial shown: facebook-fullscreen", Press(scene, "ShowInterstital"));
    }

    [Fact]
    public void RewardedFromUnityAdsRevivesAndReloadsTheLevel()
    {
        Serve(data =>
        {
            var detail = data["advertisement_detail"];
            detail["rewarded_id"] = "";
            detail["f_rewarded_id"] = "";
            detail["display_type"]["Rewarded"] = 0;
        });
        var scene = Launch();
        Assert.Equal("", Press(scene, "ShowRewarded"));

        // Unity Ads reports Finished here only because it was initialised with a non-empty game
        // id, and the test expects that result to reload level 0 and set fromRevive.
        var output = Press(scene, "ShowRewardedUnConditional");
        Assert.Contains("Unity Ads shown: rewardedVideo", output);
        Assert.Contains("Level loaded: 0", output);
        Assert.Equal("true", PlayerPrefs.GetString("fromRevive"));
    }
}
