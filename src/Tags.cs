/*
 * Holds shared string names: scenes passed to GameManager.SwitchScene, level scenes and
 * PlayerPrefs keys, all read as Tags fields. A key's text is the saved key name, so changing it
 * leaves previously saved values unread.
 */
using UnityEngine;

public class Tags
{
    //Scene Name
    public static string SCENE_MAIN = "MainScene";
    /// <summary>
    /// For example, StoreController.OnBack loads SCENE_MENU, OnPlay loads SCENE_STORY, and
    /// StoryController.OnSkip loads SCENE_LOADING.
    /// </summary>
    public static string SCENE_MENU = "MainMenu";
    public static string SCENE_CUSTOMIZE = "CustomizeScene";
    public static string SCENE_STORE = "StoreScene";
    public static string SCENE_OPTIONS = "OptionsScene";
    public static string SCENE_CREDITS = "CreditsScene";
    public static string SCENE_STORY = "StoryScene";
    public static string SCENE_ENDSTORY = "EndStoryScene";
    public static string SCENE_INTRO = "IntroScene";
    public static string SCENE_LOADING = "LoadingScene";

    //Level name
    public static string SCENE_GAMEPLAY0 = "00-Training";
    /// <summary>
    /// Thirteen level scenes, numbered 00 to 12 at the start of their names.
    /// </summary>
    public static string SCENE_GAMEPLAY1 = "01-Lost researchers";
    public static string SCENE_GAMEPLAY2 = "02-Deadman city";
    public static string SCENE_GAMEPLAY3 = "03-Crazy field";
    public static string SCENE_GAMEPLAY4 = "04-Fail meeting point";
    public static string SCENE_GAMEPLAY5 = "05-Death path";
    public static string SCENE_GAMEPLAY6 = "06-Overload";
    public static string SCENE_GAMEPLAY7 = "07-Survivor airport";
    public static string SCENE_GAMEPLAY8 = "08-Steel warehouse";
    public static string SCENE_GAMEPLAY9 = "09-Port of death";
    public static string SCENE_GAMEPLAY10 = "10-Into hell";
    public static string SCENE_GAMEPLAY11 = "11-Secret in the wood";
    public static string SCENE_GAMEPLAY12 = "12-Zomborg origin";

    //PlayerPrefs Keys
    public static string PF_IndexRes = "IndexRes";
    public static string PF_IndexAnti = "IndexAnti";
    public static string PF_IndexTex = "IndexTex";
    public static string PF_IndexAni = "IndexAni";
    public static string PF_IndexSha = "IndexSha";

    public static string PF_BoolFull = "BoolFull";
    public static string PF_BoolVSync = "BoolVSync";
    /// <summary>
    /// ForFixBug sets this to 0 on first run, alongside the FixInput reset.
    /// </summary>
    public static string PF_BoolSeeThrough = "BoolSeeThrough";

    public static string PF_FlMasterVol = "FlMasterVol";
    public static string PF_FlMusicVol = "FlMusicVol";
    public static string PF_FlSoundVol = "FlSoundVol";

    //PlayerPrefs Keys for GameData
    public static string GD_CURRENT_LEVEL = "CURRENT_LEVEL";
    public static string GD_Money = "Money";

    //Key for Customize & Store
    public static string GD_CreatedChar = "CreatedChar";
    public static string PF_Head = "Head";
    public static string PF_Scarf = "Scarf";
    public static string PF_Body = "Body";
    public static string PF_Equip = "Equip";
    public static string PF_Legs = "Legs";
    public static string PF_Skin = "Skin";

    //Store
    public static string PF_CurrentPriWeapon = "CurrentPriWeapon";
    /// <summary>
    /// CurrentPriWeapon and CurrentSecWeapon hold equipped indices. UnlockWeapon1 to 10 hold
    /// unlockWeapon[0] to [9] as 1 or 0.
    /// </summary>
    public static string PF_CurrentSecWeapon = "CurrentSecWeapon";
    public static string PF_UnlockWeapon1 = "UnlockWeapon1";
    public static string PF_UnlockWeapon2 = "UnlockWeapon2";
    public static string PF_UnlockWeapon3 = "UnlockWeapon3";
    public static string PF_UnlockWeapon4 = "UnlockWeapon4";
    public static string PF_UnlockWeapon5 = "UnlockWeapon5";
    public static string PF_UnlockWeapon6 = "UnlockWeapon6";
    public static string PF_UnlockWeapon7 = "UnlockWeapon7";
    public static string PF_UnlockWeapon8 = "UnlockWeapon8";
    public static string PF_UnlockWeapon9 = "UnlockWeapon9";
    public static string PF_UnlockWeapon10 = "UnlockWeapon10";
    /// <summary>
    /// CurrentBuddy holds -1 when no buddy is equipped. UnlockBuddy1 to 3 hold unlockBuddy[0] to
    /// [2].
    /// </summary>
    public static string PF_CurrentBuddy = "CurrentBuddy";
    public static string PF_UnlockBuddy1 = "UnlockBuddy1";
    public static string PF_UnlockBuddy2 = "UnlockBuddy2";
    public static string PF_UnlockBuddy3 = "UnlockBuddy3";

    public static string GD_PassTutorial = "PassTutorial";

    public static string PF_Languages = "Language";

    /// <summary>
    /// ForFixBug sets this to 1 after resetting input, so that reset runs only once per PlayerPrefs
    /// store.
    /// </summary>
    public static string PF_FixInput = "FixInput";
}
