using System;
using LionStudios.GDPR;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: builds the objects that the game's scenes hold, makes the launch
    /// calls the game makes, runs frames and prints what a player would see.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            GdprScene gdpr = GdprScene.Build();
            BribeNor.Initialize(UserStatus.NotCollected);
            BribeNor.GetGDPR();
            gdpr.Dialog.Localize();
            Engine.Frames(2);

            int prompt = gdpr.PromptShown();
            Console.WriteLine(prompt < 0
                ? "GDPR dialog: done before, fix-it banner " + (gdpr.FixItBanner.activeSelf ? "shown" : "hidden")
                : "GDPR dialog: prompt " + prompt + " is up");
            Console.WriteLine("Title: " + gdpr.Title.text);
            Console.WriteLine("Welcome: " + gdpr.Welcome.text);
            Console.WriteLine("Body: " + gdpr.Body.text);
            Console.WriteLine("Consent: ads " + BribeNor.AdConsentGranted + ", analytics " + BribeNor.AnalyticsConsentGranted);
        }
    }
}
