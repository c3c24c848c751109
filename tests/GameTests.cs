using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One job a test, through the host's scenes on a fresh save folder.
public class GameTests
{
    static void Open(string scene)
    {
        // Each call gets a new empty save folder, so scores and unlocked levels from earlier tests
        // never leak in.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Clears any ad result an earlier test set.
        Advertisement.result = null;
        Host.Open(scene);
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    static void ClearLevel()
    {
        // Three taps clear every enemy in a level, and the wait gives the level-cleared panel time
        // to show.
        for (int i = 0; i < 3; i++) Host.Tap("enemy");
        Host.Wait(1.2f);
    }

    [Fact]
    public void MainSceneWritesDefaultSavesAndKeepsExistingOnes()
    {
        Open("Main Scene");
        Assert.Equal("0", Shown("StoreUserInfo"));
        Assert.Equal(1, StoreUserInfo.unlockedLevel());
        Assert.Equal(0, StoreUserInfo.getBestScore());
        Assert.Empty(StoreUserInfo.getBombList());
        StoreUserInfo.updateScore(25);
        // Reopens without Open, keeping the same save folder, so the saved 25 must survive the
        // scene's default-writing.
        Host.Open("Main Scene");
        Assert.Equal("25", Shown("StoreUserInfo"));
    }

    [Fact]
    public void ScoreAddsWhileLevelAndBestScoreOverwriteAndBombsAppend()
    {
        Open("Main Scene");
        StoreUserInfo.updateScore(10);
        StoreUserInfo.updateScore(-3);
        StoreUserInfo.updateLevel(4);
        StoreUserInfo.updateLevel(2);
        StoreUserInfo.updateBestScoreBattle(90);
        StoreUserInfo.updateBestScoreBattle(40);
        StoreUserInfo.addBomb("big");
        StoreUserInfo.addBomb("big");
        // Score adds (10 - 3 = 7), while level and best score keep the last value written (2 and
        // 40), not the largest.
        Assert.Equal((7, 2, 40), (StoreUserInfo.getScore(), StoreUserInfo.unlockedLevel(), StoreUserInfo.getBestScore()));
        Assert.Equal(new[] { "big", "big" }, StoreUserInfo.getBombList().ToArray());
    }

    [Fact]
    public void TapBombsTheEnemyUnderItWhileBombsLast()
    {
        Open("Level-1");
        Host.Tap("enemy1");
        Host.Wait(0.1f);
        Assert.Null(GameObject.Find("enemy1"));
        // One tap spends one of 10 bombs, earns 10 coins and leaves 2 of 3 enemies.
        Assert.Equal(("9", "10", "2"), (Shown("bombs"), Shown("coins"), Shown("numberOfEnemies")));
        Host.Tap("Station1");
        Host.Wait(0.1f);
        // A tap on a bare station still spends a bomb but earns no coins.
        Assert.Equal(("8", "10"), (Shown("bombs"), Shown("coins")));
        Find<hitEnemy>().bulletPieces = 0;
        Host.Tap("enemy2");
        Assert.NotNull(GameObject.Find("enemy2"));
    }

    [Fact]
    public void LevelEnemyFiresAtTheCameraFromStation5()
    {
        Open("Level-1");
        GameObject bomb = null;
        // Polls up to 300 frames at 30 per second, about 10 seconds of game time, for the first
        // enemy bomb.
        for (int i = 0; i < 300 && bomb == null; i++)
        {
            Host.Wait(1 / 30f);
            bomb = GameObject.Find("enemyBomb(Clone)");
        }
        Assert.Contains(GameObject.FindGameObjectsWithTag("enemy"), e => e.transform.position == At("Station5"));
        var toCamera = (At("Main Camera") - bomb.transform.position).normalized;
        // A dot product above 0.999 allows roughly 2.6 degrees between the bomb's flight and the
        // camera direction.
        Assert.True(Vector3.Dot(bomb.GetComponent<Rigidbody>().velocity.normalized, toCamera) > 0.999f);
    }

    [Fact]
    public void NearBombTakesHealthOnceAndNoHealthEndsTheGame()
    {
        Open("Level-1");
        var health = Find<healthStatus>();
        var bomb = (GameObject)Object.Instantiate(Resources.Load("enemyBomb"));
        bomb.transform.position = new Vector3(0, 0, 4.9f);
        Host.Wait(1 / 30f);
        bomb.GetComponent<bombDistance>().bombExplosion();
        // One explosion takes 10 of 100 health.
        Assert.Equal(90, health.health);
        Assert.True(Find<showHealthCaution>().caution.activeSelf);
        // The caution hides again after about a second.
        Host.Wait(1.1f);
        Assert.False(Find<showHealthCaution>().caution.activeSelf);

        health.health = 0;
        Find<earnCoins>().coins = 40;
        Host.Wait(1 / 30f);
        Assert.True(health.gameOverPanel.activeSelf);
        Assert.StartsWith("Game Over! Your health is finished", health.gameOverReason.text);
        // Game over freezes time and saves the coins earned, here 40, as score.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(40, StoreUserInfo.getScore());
    }

    [Fact]
    public void ClearedLevelPaysItsBonusAndUnlocksTheNextLevel()
    {
        Open("Level-3");
        ClearLevel();
        var result = Find<findEnemyGameObjects>();
        Assert.True(result.panel.activeSelf);
        Assert.Equal("Total Earned Coins (with Bonus): 75 Gold", result.earnedCoins.text);
        // Clearing Level-3 pays 75 coins with bonus and unlocks level 4.
        Assert.Equal((75, 4), (StoreUserInfo.getScore(), StoreUserInfo.unlockedLevel()));
        // Replaying a lower level with 9 unlocked adds 75 more (150) but leaves the unlocked level
        // at 9.
        StoreUserInfo.updateLevel(9);
        Host.Open("Level-3");
        ClearLevel();
        Assert.Equal((150, 9), (StoreUserInfo.getScore(), StoreUserInfo.unlockedLevel()));

        Open("Level-12");
        ClearLevel();
        // Level-12 starts on a fresh save and pays 486 coins; as the last level its panel says
        // "Awesome!".
        Assert.Equal(486, StoreUserInfo.getScore());
        Assert.StartsWith("Awesome!", Find<findEnemyGameObjects>().panel.transform.Find("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void NextLevelGoesByTheRoadToTheFollowingLevel()
    {
        Open("Level-4");
        Host.Click("getLevelName", "goToNextLevel");
        Assert.Equal(("roadToLevel", "Level-5"), (Application.loadedLevelName, Shown("roadToLevel")));
        Host.Click("roadToLevel", "goToLevel");
        Assert.Equal("Level-5", Application.loadedLevelName);
        Host.Open("Level-12");
        Host.Click("getLevelName", "goToNextLevel");
        Host.Click("roadToLevel", "goToLevel");
        // The level after Level-12 is the Extreme Battle scene.
        Assert.Equal("Extreme Battle", Application.loadedLevelName);
    }

    [Fact]
    public void OutOfBombsEndsTheGameUnlessARewardedAdIsWatched()
    {
        Open("Level-1");
        Find<hitEnemy>().bulletPieces = 0;
        Find<earnCoins>().coins = 15;
        var bullets = Find<checkBullet>();
        // The out-of-bombs game over shows between 1.2 and 1.4 seconds after bombs run out.
        Host.Wait(1.2f);
        Assert.False(bullets.gameOverPanel.activeSelf);
        Host.Wait(0.2f);
        Assert.EndsWith("You earned 15 Gold", bullets.gameOverReason.text);
        Assert.Equal(15, StoreUserInfo.getScore());

        Open("Level-1");
        Advertisement.result = ShowResult.Finished;
        Find<hitEnemy>().bulletPieces = 0;
        Host.Wait(1.4f);
        // A finished ad offers 7 bombs, and accepting restores time to 1.
        Assert.Contains("+7 bombs", Shown("title"));
        Host.Click("DisplayBox", "setTrue");
        Assert.Equal((7, 1f), (Find<hitEnemy>().bulletPieces, Time.timeScale));
        Find<hitEnemy>().bulletPieces = 0;
        Host.Wait(1.4f);
        // Declining the offer shows game over and removes the dialog.
        Host.Click("DisplayBox", "setFalse");
        Assert.True(Find<checkBullet>().gameOverPanel.activeSelf);
        Assert.Null(GameObject.Find("DisplayBox(Clone)"));

        // Skipped and failed ads both grant nothing and end the game.
        foreach (var unwatched in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Open("Level-1");
            Advertisement.result = unwatched;
            Find<hitEnemy>().bulletPieces = 0;
            Host.Wait(1.4f);
            Host.Click("DisplayBox", "setTrue");
            Assert.True(Find<checkBullet>().gameOverPanel.activeSelf);
        }
    }

    [Fact]
    public void MainMenuAsksFirstAndNoResumesTheLevel()
    {
        Open("Level-1");
        Host.Click("getLevelName", "goToMainMenu");
        // Asking before leaving freezes time, and No sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Host.Click("DisplayBox", "setFalse");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("DisplayBox(Clone)"));
        Host.Click("getLevelName", "goToMainMenu");
        Host.Click("DisplayBox", "setTrue");
        Assert.Equal("Main Scene", Application.loadedLevelName);
    }

    [Fact]
    public void BattleStagesComeBackStrongerFromTheDepartureStation()
    {
        Open("Extreme Battle");
        var enemies = GameObject.FindGameObjectsWithTag("enemy");
        Assert.Equal(10, enemies.Length);
        Assert.All(enemies, e => Assert.Equal(At("departureStation"), e.transform.position));
        Host.Wait(1 / 30f);
        // After one frame the 10 enemies leaving the departure station all have different station
        // targets.
        Assert.Equal(10, enemies.Select(e => e.GetComponent<getStationTarget>().stationIndex).Distinct().Count());
        Find<healthStatus>().health = 50;
        for (int i = 0; i < 10; i++) Host.Tap("enemy");
        Host.Wait(0.1f);
        Assert.Equal(("Stage 2", "100"), (Shown("stageText"), Shown("bestScoreText")));
        // Clearing a stage sets bombs to 41 and restores health from 50 to 100.
        Assert.Equal((41, 100), (Find<hitEnemy>().bulletPieces, Find<healthStatus>().health));
        enemies = GameObject.FindGameObjectsWithTag("enemy");
        Assert.Equal(10, enemies.Select(e => e.GetComponent<getStationTarget>().stationIndex).Distinct().Count());
    }

    [Fact]
    public void BattleMainMenuSavesTheRunAndRetryStartsAgain()
    {
        Open("Extreme Battle");
        Find<earnCoins>().coins = 50;
        Host.Click("extremeBattleLevelInfo", "retryExtremeBattle");
        Assert.Equal(0, Find<earnCoins>().coins);
        Find<earnCoins>().coins = 50;
        Host.Click("extremeBattleLevelInfo", "goToMainMenu");
        Host.Click("DisplayBox", "setTrue");
        Assert.Equal("Main Scene", Application.loadedLevelName);
        Assert.Equal((50, 50), (StoreUserInfo.getScore(), StoreUserInfo.getBestScore()));
    }

    [Fact]
    public void BattleGameOverSavesABetterBestScoreOnce()
    {
        Open("Extreme Battle");
        Find<earnCoins>().coins = 60;
        Find<healthStatus>().health = 0;
        Host.Wait(0.1f);
        Assert.Equal(60, StoreUserInfo.getBestScore());
        // The battle game over saves the best score only once, so a later wait does not rewrite
        // 60.
        StoreUserInfo.updateBestScoreBattle(0);
        Host.Wait(0.1f);
        Assert.Equal(0, StoreUserInfo.getBestScore());
    }

    [Fact]
    public void OkDialogHasNoYesOrNoAndOnlyOneDialogShows()
    {
        Open("Main Scene");
        DisplayBox.ShowOkDisplayBox("Saved");
        DisplayBox.ShowYesNoDisplayBox("Other");
        var box = GameObject.Find("DisplayBox(Clone)").transform;
        Assert.Equal("Saved", Shown("title"));
        Assert.Equal((true, false, false), (box.Find("Ok").gameObject.activeSelf, box.Find("Yes").gameObject.activeSelf, box.Find("No").gameObject.activeSelf));
        // A second dialog is not opened while one is showing.
        Assert.Single(Object.FindObjectsOfType<DisplayBox>());
        Host.Click("DisplayBox", "PressedOK");
        Assert.Null(GameObject.Find("DisplayBox(Clone)"));
    }

    [Fact]
    public void EnemyMarkerTurnsTowardTheFirstEnemy()
    {
        Open("Level-1");
        var marker = GameObject.Find("enemyMarker").transform;
        var enemy = GameObject.FindGameObjectsWithTag("enemy")[0];
        foreach (var x in new[] { -30f, 30f })
        {
            enemy.transform.position = new Vector3(x, 0, 40);
            // Stops the enemy's own movement so it stays where the test put it.
            enemy.GetComponent<enemyAttack>().enabled = false;
            Host.Wait(1 / 30f);
            var toEnemy = Camera.main.WorldToScreenPoint(enemy.transform.position) - marker.position;
            // Only the on-screen direction counts, so depth is dropped.
            toEnemy.z = 0;
            Assert.True(Vector3.Dot(marker.rotation * Vector3.up, toEnemy.normalized) > 0.99f);
        }
    }

    [Fact]
    public void PauseStopsTheGameAndALoadedSceneRuns()
    {
        Open("Level-1");
        Host.Click("playAndPauseGame", "pauseGame");
        var before = At("enemy1");
        Host.Wait(0.5f);
        Assert.Equal(before, At("enemy1"));
        Host.Click("playAndPauseGame", "ResumeGame");
        Host.Wait(0.5f);
        Assert.NotEqual(before, At("enemy1"));
        Host.Click("playAndPauseGame", "pauseGame");
        Host.Click("getLevelName", "Retry");
        Host.Wait(0.5f);
        // Retry reloads the level running even though the game was paused.
        Assert.NotEqual(before, At("enemy1"));
    }
}
