/*
 * Keeps the player's progress in two JSON files under Application.persistentDataPath.
 * "scoreLevel.json" holds Score, Level and BestScoreBattle, and "bombList.json" holds a "bombs"
 * string array. Start builds both paths and creates any missing file with default values. Every
 * static accessor then rereads and reparses the whole file, and each update writes the whole file
 * back. The static methods depend on these paths, so they work only after a StoreUserInfo's Start
 * has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine.UI;

public class StoreUserInfo : MonoBehaviour
{
    private static string scoreLevelPath;
    private static string bombListPath;
    /// <summary>
    /// The starting Score that is written when scoreLevel.json is first created.
    /// </summary>
    public int totalCoins;
    public int userLevel = 1;
    /// <summary>
    /// Start shows the stored Score here, or the new default when the file was just created.
    /// </summary>
    public Text totalCoinsText;

    public string test1;

    public string test2;

    // Start is called before the first frame update
    void Start()
    {
        // The paths are static, so every static method uses the values set by the last Start that
        // ran.
        scoreLevelPath = Path.Combine(Application.persistentDataPath,"scoreLevel.json");
        bombListPath = Path.Combine(Application.persistentDataPath, "bombList.json");
        
        if(!File.Exists(scoreLevelPath))
        {
           // The property names become the JSON keys that the static methods read by string, so
           // renaming a property breaks those lookups.
           ScoreAndLevel file = new ScoreAndLevel(){Score = totalCoins,Level = userLevel,BestScoreBattle = 0};

           var json = JToken.FromObject(file);

            File.WriteAllText(scoreLevelPath,json.ToString());

            totalCoinsText.text = getScore().ToString();
        }

        else 
        {
            totalCoinsText.text = getScore().ToString();
        }
        

        if(!File.Exists(bombListPath))
        {
            availableBombs file = new availableBombs(){bombs = new List<string>()};

            var json = JToken.FromObject(file);
            File.WriteAllText(bombListPath,json.ToString());
        }

        else
        {
            // Keeps the raw JSON text of the bomb list and does not parse it.
            test2 = File.ReadAllText(bombListPath);
        }
        
    }

    /// <summary>
    /// Overwrites the stored Level; the caller decides whether the new value is higher.
    /// </summary>
    public static void updateLevel(int newlevel)
    {
        var read = File.ReadAllText(scoreLevelPath);
        var jobj = JObject.Parse(read);
        jobj["Level"] = newlevel;
        File.WriteAllText(scoreLevelPath,jobj.ToString());
    }

    /// <summary>
    /// Adds to the stored Score. For example, a stored 120 and an addingScore of 45 gives 165.
    /// </summary>
    public static void updateScore(int addingScore)
    {
        var read = File.ReadAllText(scoreLevelPath);
        var jobj = JObject.Parse(read);
        int currentScore = (int)jobj["Score"];
        jobj["Score"] = currentScore + addingScore;
        File.WriteAllText(scoreLevelPath,jobj.ToString());
    }

    public static int unlockedLevel()
    {
        var read = File.ReadAllText(scoreLevelPath);
        var jobj = JObject.Parse(read);
        return (int)jobj["Level"];
    }

    /// <summary>
    /// Appends to the "bombs" array without checking for duplicates.
    /// </summary>
    public static void addBomb(string newBomb)
    {
        var read = File.ReadAllText(bombListPath);
        var jobj = JObject.Parse(read);
        JArray bombCollection = (JArray)jobj["bombs"];
        bombCollection.Add(newBomb);
        File.WriteAllText(bombListPath,jobj.ToString());
    }

    public static int getScore()
    {
        var read = File.ReadAllText(scoreLevelPath);
        var jobj = JObject.Parse(read);
        return (int)jobj["Score"];
    }

    /// <summary>
    /// Converts each array entry with ToString, so the returned list holds plain strings and is
    /// empty if no bomb was ever added.
    /// </summary>
    public static ArrayList getBombList()
    {
        ArrayList bombs = new ArrayList();
        var read = File.ReadAllText(bombListPath);
        var jobj = JObject.Parse(read);
        JArray bombCollection = (JArray)jobj["bombs"];

        for(int i=0;i<bombCollection.Count;i++)
        {
            bombs.Add(bombCollection[i].ToString());
        }

        return bombs;
    }

    public static int getBestScore()
    {
        var read = File.ReadAllText(scoreLevelPath);
        var jobj = JObject.Parse(read);
        return (int)jobj["BestScoreBattle"];
    }

    /// <summary>
    /// Overwrites the stored value unconditionally; extremeBattleLevelInfo compares the scores
    /// before calling this.
    /// </summary>
    public static void updateBestScoreBattle(int score)
    {
        var read = File.ReadAllText(scoreLevelPath);
        var jobj = JObject.Parse(read);
        jobj["BestScoreBattle"] = score;
        File.WriteAllText(scoreLevelPath,jobj.ToString());
    }

    private class ScoreAndLevel
    {
        public int Score {get;set;}
        public int BestScoreBattle {get;set;}
        public int Level {get;set;}
    }

    private class availableBombs
    {
        public IList<string> bombs {get;set;}
    }
}
