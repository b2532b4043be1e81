// Stand-in for the app store's rating dialog: ShowPingLun logs the request it would send.
using System;
using UnityEngine;

public static class DialogController
{
    public static void ShowPingLun(string appId, Action callback)
    {
        StandInLog.Write("Dialog ShowPingLun(" + appId + ")");
    }
}
