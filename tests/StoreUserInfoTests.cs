using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StoreUserInfoTests
{
    static Text OpenStore(string folder)
    {
        Application.persistentDataPath = folder;
        Text shown = null;
        SceneManager.sceneBuilder = _ =>
        {
            var store = new GameObject("store").AddComponent<StoreUserInfo>();
            shown = store.totalCoinsText = store.gameObject.AddComponent<Text>();
            store.totalCoins = 5;
        };
        SceneManager.LoadScene("store");
        PlayerLoop.RunFrame(0);
        PlayerLoop.RunFrame(0);
        return shown;
    }

    [Fact]
    public void StartWritesDefaultsOnceAndKeepsAnExistingFile()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        Assert.Equal("5", OpenStore(folder).text);
        Assert.Equal(1, StoreUserInfo.unlockedLevel());
        Assert.Empty(StoreUserInfo.getBombList());
        StoreUserInfo.updateScore(20);
        Assert.Equal("25", OpenStore(folder).text);
    }

    [Fact]
    public void UpdateScoreAddsWhileLevelAndBestScoreOverwrite()
    {
        OpenStore(Directory.CreateTempSubdirectory().FullName);
        StoreUserInfo.updateScore(10);
        StoreUserInfo.updateScore(-3);
        StoreUserInfo.updateLevel(4);
        StoreUserInfo.updateLevel(2);
        StoreUserInfo.updateBestScoreBattle(90);
        StoreUserInfo.updateBestScoreBattle(40);
        StoreUserInfo.addBomb("big");
        StoreUserInfo.addBomb("big");
        Assert.Equal(12, StoreUserInfo.getScore());
        Assert.Equal(2, StoreUserInfo.unlockedLevel());
        Assert.Equal(40, StoreUserInfo.getBestScore());
        Assert.Equal(new[] { "big", "big" }, StoreUserInfo.getBombList().ToArray());
    }
}
