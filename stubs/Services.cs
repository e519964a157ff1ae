// Stand-ins for the outside services the game calls (ads, analytics, social networks, cross
// promotion, the Android native activity and its permissions), written from the game's callers.
// Each prints one line of what it does and answers as a willing user and a working network would.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdService {
    static bool initialized;

    public static void Init() { initialized = true; StandIn.Print("ad: initialized"); }
    public static bool IsVideoAvailable() => initialized;
    public static bool IsToOfferInterstitalAd() => true;
    public static void ShowInterstitialAd() { StandIn.Print("ad: interstitial shown"); }
    public static void ShowVideoAd() { StandIn.Print("ad: video shown"); }

    public static void ShowVideoAd(Action<bool> done) {
        StandIn.Print("ad: rewarded video shown");
        done?.Invoke(true);
    }
}

public static class AnalyticsService {
    public static void ReportEvent(string name) { StandIn.Print("analytics: event " + name); }
    public static void ReportScore(int score) { StandIn.Print("analytics: score " + score); }
}

public class SocialService {
    public static SocialService Instance { get; } = new SocialService();
    /// <summary>The best score submitted to the leaderboard.</summary>
    public static int BestScore { get; private set; }

    public static void ShowAchievement() { StandIn.Print("social: achievements shown"); }
    public static void ShowLeaderBoard() { StandIn.Print("social: leaderboard shown"); }

    public static void SetScore(int score) {
        BestScore = Math.Max(BestScore, score);
        StandIn.Print("social: score " + score + " submitted (best " + BestScore + ")");
    }

    public static void InviteOnFacebook(Action<bool> done) {
        StandIn.Print("social: facebook invite sent");
        done?.Invoke(true);
    }

    public static void ShareScoreOnFB(Action<bool> done) {
        StandIn.Print("social: score shared on facebook");
        done?.Invoke(true);
    }

    public void Share(string title, string text) { StandIn.Print("share: " + title + " / " + text); }
}

public static class CrossPromotion {
    public static void ShowMoreGames() { StandIn.Print("cross promotion: more games shown"); }
}

public static class AndroidPermission {
    public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
}

public static class AndroidNativeActivity {
    static HashSet<string> granted = new HashSet<string>();

    public static event Action<string> OnPermissionGranted;
#pragma warning disable CS0067 // the stand-in user never denies
    public static event Action<string> OnPermissionDeniedOnce;
    public static event Action<string> OnPermissionDeniedForever;
#pragma warning restore CS0067

    public static bool IsPermitted(string permission) => granted.Contains(permission);

    public static void RequestPremission(string permission) {
        granted.Add(permission);
        StandIn.Print("android: permission " + permission + " granted");
        OnPermissionGranted?.Invoke(permission);
    }

    public static void ShowAndroidAlertDialog(string title, string message, string positiveText, string negativeText,
        Action onPositive, Action onNegative) {
        StandIn.Print("android: dialog " + title + " / " + message + " [" + positiveText + " | " + negativeText + "] -> " + positiveText);
        onPositive?.Invoke();
    }
}
