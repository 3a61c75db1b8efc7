/*
 * Keeps the player's money, current level and created-character flag on a scene component that
 * other scripts reach through a static field set in Awake. Every change is written to PlayerPrefs
 * as it happens. Start loads the saved values, and SaveDataLevel advances the level, wrapping back
 * after maxLevel. The achievement methods pass through to SteamStatsAndAchievements.instance only
 * when that object exists. testLevel makes level loading, reset and wrap use startAtLevel instead
 * of the saved level or level 1.
 */
using UnityEngine;

public class GameData : MonoBehaviour{
    //singleton
    public static GameData gameData;

    public bool testLevel;
    public int startAtLevel = 1;
    public int maxLevel = 12;
    
    /// <summary>
    /// A 1-based level number, saved under Tags.GD_CURRENT_LEVEL.
    /// </summary>
    public int curLevel;
    public int money;
    public bool createdChar;
    public bool isNewGame;
    public bool isTraining;

    void OnEnable(){
    }

    // Use this for initialization
    void Awake(){
        gameData = this;
    }

    // Use this for initialization
    void Start(){
        this.LoadGameData();
    }

    public void KillZombies(){
        // A Unity object tests false when null or destroyed, so without a Steam stats object each
        // of these calls does nothing.
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.KillZombies();
        }
    }

    public void KillRobot(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.KillRobots();
        }
    }
    
    public void DiscoveredRS(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.DiscoveredRS();
        }
    }

    public void UnlockWeapon(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.UnlockWeapon();
        }
    }

    public void UnlockBuddy(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.UnlockBuddy();
        }
    }

    public void WinNotDie(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.WinNotDie();
        }
    }

    public void WinAlone(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.WinAlone();
        }
    }

    public void UnlockPKM(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.UnlockPKM();
        }
    }

    public void UnlockRPG(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.UnlockRPG();
        }
    }
    
    public void UnlockSSG(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.UnlockSSG();
        }
    }

    public void LuckyMan(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.LuckyMan();    
        }
    }

    public void KillJackson(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.KillJackson();
        }
    }
    
    public void FinalLevel(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.FinalLevel();
        }
    }

    public void KillJason(){
        if (SteamStatsAndAchievements.instance){
            SteamStatsAndAchievements.instance.KillJason();
        }
    }

    /// <summary>
    /// The new total is saved at once, and the default of 0 still writes the unchanged value.
    /// </summary>
    public void IncMoney(int val = 0){
        this.money += val;
        PlayerPrefs.SetInt(Tags.GD_Money, this.money);
    }

    public void DecMoney(int val = 0){
        // There is no lower bound here, so the saved total can go below zero.
        this.money -= val;
        PlayerPrefs.SetInt(Tags.GD_Money, this.money);
    }

    public int GetMoney(){
        return this.money;
    }

    public void CreatedCharacter(){
        this.createdChar = true;
        // PlayerPrefs has no bool, so the flag is stored as 1 or 0.
        PlayerPrefs.SetInt(Tags.GD_CreatedChar, this.createdChar ? 1 : 0);
    }

    public void LoadDataLevel(){
        if (!this.testLevel){
            // Reads 1 when no level has been saved yet.
            this.curLevel = PlayerPrefs.GetInt(Tags.GD_CURRENT_LEVEL, 1);
        }else{
            this.curLevel = this.startAtLevel;
        }
    }

    public void SaveDataLevel(){
        // With maxLevel 12, finishing level 11 saves 12, and finishing level 12 wraps back to
        // level 1 as a new game.
        if (this.curLevel >= this.maxLevel){
            if (!this.testLevel){
                this.curLevel = 1;
                PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, this.curLevel);
                this.isNewGame = true;
                // The saved created-character flag is cleared too, so LoadGameData reads it back as false.
                this.createdChar = false;
                PlayerPrefs.SetInt(Tags.GD_CreatedChar, this.createdChar ? 1 : 0);
            }else{
                this.curLevel = this.startAtLevel;
                PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, this.curLevel);
            }
        }else{ //Not reach to boss level
            this.curLevel++;
            PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, this.curLevel);
        }
    }

    public void PassTutorial(){
        PlayerPrefs.SetInt(Tags.GD_PassTutorial, 1);
    }

    /// <summary>
    /// Both branches write the level, so a later LoadDataLevel reads the same value back.
    /// </summary>
    public void ResetDataLevel(){
        if (!this.testLevel){
            this.curLevel = 1;
            PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, this.curLevel);
        }else{
            this.curLevel = this.startAtLevel;
            PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, this.curLevel);
        }
    }

    public void SaveGameData(){
    }

    public void LoadGameData(){
        // Reads 3000 when no money has been saved.
        int saveMoney = PlayerPrefs.GetInt(Tags.GD_Money, 3000);
        if (isNewGame){
            // On a new game money never starts below 3000: a saved 1200 becomes 3000, while a
            // saved 5000 is kept.
            if (saveMoney < 3000){
                this.money = 3000;
            }else{
                this.money = saveMoney;
            }
             
            // Saves level 1, or startAtLevel in test mode, before LoadDataLevel below reads it.
            this.ResetDataLevel();
        }else{
            this.money = saveMoney;
        }
        // A missing key reads as 0, so the flag loads as false.
        this.createdChar = PlayerPrefs.GetInt(Tags.GD_CreatedChar) == 1 ? true : false;
        this.LoadDataLevel();
    }
}
