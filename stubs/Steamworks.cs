// Stand-in for the Steam client (namespace Steamworks) and the Steam achievements asset that talks to it
// (namespace LeastSquares): the client records each unlocked achievement id once and prints it.
using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        internal static readonly HashSet<string> unlocked = new HashSet<string>();

        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = unlocked.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name)
        {
            if (unlocked.Add(name)) Console.WriteLine($"steam: achievement {name} unlocked");
            return true;
        }
    }
}

namespace LeastSquares
{
    public class SteamAchievementsAndStats : MonoBehaviour
    {
        public void TriggerAchievement(string id)
        {
            SteamUserStats.GetAchievement(id, out bool achieved);
            if (!achieved) SteamUserStats.SetAchievement(id);
        }
    }
}
