using System;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The host's part of the device: launches the game, runs its frames and reads the player's
    /// typed commands, one a line, printing the screen after each.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.BundleIdentifier = Environment.GetEnvironmentVariable("PLAY_BUNDLE_ID") ?? "com.example.tapper";
            if (Environment.GetEnvironmentVariable("PLAY_NETWORK") == "off") Host.InternetReachability = NetworkReachability.NotReachable;
            if (Environment.GetEnvironmentVariable("PLAY_SIGNIN") == "fail") UnityEngine.SocialPlatforms.Local.SignInSucceeds = false;
            Debug.Echo = false;
            Player.Launch();
            Host.Step();
            Console.Write(Player.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                string answer;
                var goOn = Player.Run(line, out answer);
                Console.Write(answer);
                if (!goOn) return 0;
            }
            Host.Quit();
            return 0;
        }
    }
}
