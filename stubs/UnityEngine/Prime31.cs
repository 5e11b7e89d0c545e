// Stand-in for the game engine's Prime31 plug-in (ads and review prompt): calls only print what they were asked.
using System;

namespace Prime31
{
    public enum AdMobAndroidAd { phone_320x50, smartBanner }
    public enum AdMobAdPlacement { BottomCenter }

    public static class AdMobAndroid
    {
        public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) =>
            Console.WriteLine($"[Prime31] AdMobAndroid.createBanner {adUnitId} {type} {placement}");
    }

    public static class EtceteraAndroid
    {
        public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts,
                                        string title, string message, bool isAmazonAppStore) =>
            Console.WriteLine($"[Prime31] EtceteraAndroid.askForReview {launchesUntilPrompt} {hoursUntilFirstPrompt} {hoursBetweenPrompts} \"{title}\" \"{message}\" {isAmazonAppStore}");
    }
}
