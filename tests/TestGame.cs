using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game for a test: the scene built by the player's own scene code, on a temporary
/// PlayerPrefs file, driven by clicks, typing and game time. Static state that a real run starts
/// with fresh (the open-panel count, the unlock flags of a new device, the dice) is reset first.
/// </summary>
public class TestGame : IDisposable
{
    public Driver driver;
    public readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter oldError = Console.Error;

    public TestGame(int seed = 1)
    {
        Console.SetError(errors);
        PlayerPrefs.filePath = prefsFile;
        CommonDefine.isShowAd = true;
        CommonDefine.isBuyJiaSu = false;
        typeof(CommonDefine).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(seed));
        Start();
    }

    /// <summary>Starts the game anew on the same PlayerPrefs file, as after quitting it.</summary>
    public void Start()
    {
        PlayerPrefs.Save();
        PlayerPrefs.filePath = prefsFile;
        typeof(BasePanel).GetField("basePanelCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        StandInLog.Drain();
        driver = Driver.Start();
    }

    public GameManager game { get { return driver.Game; } }

    public void Click(string path)
    {
        string why;
        Assert.True(driver.Click(path, out why), why);
    }

    public bool TryClick(string path)
    {
        string why;
        return driver.Click(path, out why);
    }

    public void Type(string path, string text)
    {
        string why;
        Assert.True(driver.Type(path, text, out why), why);
    }

    public void Wait(float seconds)
    {
        driver.Wait(seconds);
    }

    public string Text(string path)
    {
        GameObject go = driver.Find(path);
        Assert.True(go != null, path + " not found");
        return go.GetComponent<Text>().text;
    }

    public bool Shown(string path)
    {
        GameObject go = driver.Find(path);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The dialog's message, or null when no dialog is open.</summary>
    public string Dialog()
    {
        return game.selectPanel.gameObject.activeSelf ? game.selectPanel.panelText.text : null;
    }

    /// <summary>Names a new hospital in an empty slot through the save screen.</summary>
    public void NewHospital(int slot = 0, string name = "测试")
    {
        Click("CunDangPanel/cunDangGridGo/" + slot + "/OnCunDangClick");
        Type("yiYuanNameInputField", name);
        Click("OnQueDingShuRuYiYuanNameClick");
    }

    /// <summary>
    /// Writes a hospital into a slot through GameDatas' own Save… methods, with the guide done:
    /// setup changes the hospital (rank, funds, day, doctors through GameDatas.AddPlayerYiSheng…)
    /// before it is saved. Then the game is started anew and the slot entered from the save screen.
    /// </summary>
    public void LoadSave(Action setup = null, int slot = 0, string name = "测试")
    {
        GameDatas.SaveYiYuanName(slot, name);
        GameDatas.InitGameDatas();
        GameDatas.currentZhiDao = enZhiDao.DianJiZhaoPinAnNiu;
        while (GameDatas.currentZhiDao != enZhiDao.End)
        {
            GameDatas.SaveCurrentZhiDao();
        }
        if (setup != null)
        {
            setup();
        }
        GameDatas.SaveYiYuanData();
        Start();
        Click("CunDangPanel/cunDangGridGo/" + slot + "/OnCunDangClick");
        Click("OnJinRuCunDangClick");
    }

    public void Dispose()
    {
        Console.SetError(oldError);
        File.Delete(prefsFile);
        Assert.DoesNotContain("Exception", errors.ToString());
    }
}
