// Stand-in for Umeng analytics (GA levels and payments, app life cycle): each call logs what it would send.
using System.Globalization;
using UnityEngine;

namespace Umeng
{
    public static class GA
    {
        public enum PaySource
        {
            AppStore_RemoveAd,
            AppStore_JiaSu
        }

        public static void StartLevel(string level)
        {
            StandInLog.Write("Umeng GA.StartLevel(" + level + ")");
        }

        public static void FinishLevel(string level)
        {
            StandInLog.Write("Umeng GA.FinishLevel(" + level + ")");
        }

        public static void SetUserLevel(int level)
        {
            StandInLog.Write("Umeng GA.SetUserLevel(" + level + ")");
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            StandInLog.Write("Umeng GA.Pay(" + cash.ToString(CultureInfo.InvariantCulture) + ", " + source + ", " + coin.ToString(CultureInfo.InvariantCulture) + ")");
        }
    }

    public static class Analytics
    {
        public static void onPause()
        {
            StandInLog.Write("Umeng Analytics.onPause()");
        }

        public static void onResume()
        {
            StandInLog.Write("Umeng Analytics.onResume()");
        }

        public static void onKillProcess()
        {
            StandInLog.Write("Umeng Analytics.onKillProcess()");
        }
    }
}
