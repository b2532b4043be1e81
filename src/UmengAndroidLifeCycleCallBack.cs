/*
 * Marks its game object to survive scene loads, then forwards the app's pause, resume and quit to
 * the matching Umeng.Analytics calls.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(transform.gameObject);
    }

    private void OnApplicationPause(bool isPause) {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit() {
        Umeng.Analytics.onKillProcess();
    }
}
