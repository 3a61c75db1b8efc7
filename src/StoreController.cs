/*
 * Runs a store screen with three tabs: primary weapons, secondary weapons and buddies. Prev and
 * Next step through the active tab's display objects with wraparound, activating only the current
 * one and refreshing its name, stat sliders and price. Unlocking spends GameData money when the
 * player can afford the price, then marks the item unlocked and equips it. Selecting equips the
 * browsed index. Each Hide* helper writes the whole store state to PlayerPrefs through SaveData.
 * Start restores that state with LoadData, and on a new game it overwrites it with ResetData's
 * defaults.
 */
using UnityEngine;

public class StoreController : MonoBehaviour
{
    /// <summary>
    /// Turned off in Start, then turned back on in OnBack and OnPlay just before the scene switch.
    /// </summary>
    public GameObject pnCollider;

    /// <summary>
    /// Tab the store is showing. Tabs starts as PRIMARY because that is the enum's zero value.
    /// </summary>
    enum eTab
    {
        PRIMARY,
        SECONDARY,
        BUDDY
    }

    private eTab Tabs;
    /// <summary>
    /// Last weapon tab used. Only weapon-tab paths assign it, so it is always PRIMARY or SECONDARY,
    /// which lets OnTabWeapon reopen that tab after the buddy tab.
    /// </summary>
    private eTab prevTabs;

    //-Change Weapon
    public GameObject[] objWeaponPri;
    /// <summary>
    /// One display object per item. Only the object at the browsed index is active, and its name
    /// feeds the type label.
    /// </summary>
    public GameObject[] objWeaponSec;
    public GameObject[] objBuddy;

    // Unlock Weapon
    public bool[] unlockWeapon;
    /// <summary>
    /// unlockWeapon and priceWeapon are shared by the primary and secondary tabs and indexed by
    /// curPri or curSec. SaveData and LoadData touch indices 0 to 9, so unlockWeapon needs at least
    /// ten entries.
    /// </summary>
    public int[] priceWeapon;
    /// <summary>
    /// After each check or purchase, at most one of btnUnlock and btnSelect is left active.
    /// </summary>
    public GameObject btnUnlock;
    public GameObject btnSelect;

    // Unlock Buddy
    public bool[] unlockBuddy;
    /// <summary>
    /// unlockBuddy is saved and loaded at indices 0 to 2, so it needs at least three entries.
    /// priceBuddy is indexed by curBuddy.
    /// </summary>
    public int[] priceBuddy;
    public GameObject btnUnlockBuddy;
    public GameObject btnSelectBuddy;

    // Label
    public UILabel lblTypePri;
    public UILabel lblTypeSec;
    public UILabel lblTypeBuddy;
    public UILabel lblPrice;
    public UILabel lblBuddyPrice;

    // Stat
    public UISlider damagePri;
    /// <summary>
    /// Slider values are WeaponStat values divided by 10, so a damage of 7 gives 0.7 and 10 fills
    /// the slider.
    /// </summary>
    public UISlider rangePri;
    public UISlider fireratePri;
    public UISlider accuracyPri;

    public UISlider damageSec;
    public UISlider rangeSec;
    public UISlider firerateSec;
    public UISlider accuracySec;

    /// <summary>
    /// curPriSel and curSecSel are the saved, equipped indices. curPri and curSec are only the
    /// index currently being browsed.
    /// </summary>
    public int curPriSel;
    public int curSecSel;
    private int curPri;
    private int curSec;
    /// <summary>
    /// -1 means no buddy is equipped. Start moves the browsed curBuddy to 0 so it can index
    /// objBuddy.
    /// </summary>
    public int curBuddySel = -1;
    private int curBuddy = -1;

    public UILabel lblMoney;

    //-----------------------------------
    // For Sound
    private bool isHover = false;

    void Start()
    {
        pnCollider.SetActive(false);

        // Both tab fields start at PRIMARY, so OnTabWeapon opens the primary tab until a secondary
        // tab has been used.
        prevTabs = Tabs;
        // Shows and labels the first primary item before saved data is loaded. It is shown again
        // below using the saved selection.
        ShowObjType(ref curPri, objWeaponPri, 0);
        UpdateLabel();

        // On a new game, ResetData replaces the loaded store state with defaults and writes them
        // back. GameData then reloads, and the flag is cleared so later visits only load.
        if (GameData.gameData.isNewGame)
        {
            LoadData();
            ResetData();
            GameData.gameData.LoadGameData();
            GameData.gameData.isNewGame = false;
        }
        else
        {
            LoadData();
        }

        // Browsing starts on the equipped items. Only the primary tab is redrawn here; the
        // secondary tab is redrawn when it is opened.
        curPri = curPriSel;
        curSec = curSecSel;
        ShowObjType(ref curPri, objWeaponPri, 0);
        // HideUnlockWeapon and HideSelectWeapon both call SaveData, so checking an unlocked item
        // also rewrites PlayerPrefs.
        ChkWeapon(curPri, curPriSel);

        curBuddy = curBuddySel;
        // With no buddy equipped, browsing starts on buddy 0 and is checked against index 0. If
        // buddy 0 is locked, the buddy Unlock button shows.
        if (curBuddy == -1)
        {
            curBuddy = 0;
            ChkBuddy(curBuddy, 0);
        }
        else
        {
            ChkBuddy(curBuddy, curBuddySel);
        }
    }

    /// <summary>
    /// Sets the weapon buttons for item id against the equipped idSel. A locked item shows Unlock;
    /// an unlocked, equipped item hides both; an unlocked item that isn't equipped shows Select.
    /// For example, id 3 unlocked with idSel 0 shows Select.
    /// </summary>
    void ChkWeapon(int id, int idSel)
    {
        if (unlockWeapon[id])
        {
            HideUnlockWeapon();
            if (id == idSel)
            {
                HideSelectWeapon();
            }
            else
            {
                ShowSelectWeapon();
            }
        }
        else
        {
            ShowUnlockWeapon();
        }
    }

    /// <summary>
    /// Same button logic as ChkWeapon, applied to the buddy buttons and unlockBuddy.
    /// </summary>
    void ChkBuddy(int id, int idSel)
    {
        if (unlockBuddy[id])
        {
            HideUnlockBuddy();
            if (id == idSel)
            {
                HideSelectBuddy();
            }
            else
            {
                ShowSelectBuddy();
            }
        }
        else
        {
            ShowUnlockBuddy();
        }
    }

    void Update()
    {
    }

    //------------------------------------------
    // Sound
    //------------------------------------------
    public void OnHover()
    {
        // isHover stops the sound from repeating while the pointer stays on a control, until
        // OnHoverOut clears it.
        if (!isHover)
        {
            isHover = true;
            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundHover, AudioManager.audioManager.sfxVolume);
        }
    }

    public void OnHoverOut()
    {
        isHover = false;
    }

    public void OnSoundTab()
    {
        // Shares isHover with OnHover. The tab sound is skipped if a hover sound played since the
        // last hover-out, and playing it also suppresses the next hover sound.
        if (!isHover)
        {
            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundTab, AudioManager.audioManager.sfxVolume);
            isHover = true;
        }
    }

    /// <summary>
    /// Refreshes only the active tab's name label from its browsed index, plus the money label. The
    /// buddy tab has no stat sliders to update.
    /// </summary>
    void UpdateLabel()
    {
        switch (Tabs)
        {
            case eTab.PRIMARY:
                lblTypePri.text = objWeaponPri[curPri].name;
                UpdateStat(curPri);
                break;

            case eTab.SECONDARY:
                lblTypeSec.text = objWeaponSec[curSec].name;
                UpdateStat(curSec);
                break;

            case eTab.BUDDY:
                lblTypeBuddy.text = objBuddy[curBuddy].name;
                break;
        }

        // Money is read from GameData on every call and shown with a trailing dollar sign.
        lblMoney.text = GameData.gameData.money.ToString() + "$";
    }

    void UpdatePriceWeapon(int id)
    {
        lblPrice.text = priceWeapon[id].ToString() + "$";
    }

    void UpdatePriceBuddy(int id)
    {
        lblBuddyPrice.text = priceBuddy[id].ToString() + "$";
    }

    /// <summary>
    /// Fills the active tab's four sliders from the item's WeaponStat. In the buddy tab, no slider
    /// changes.
    /// </summary>
    void UpdateStat(int id)
    {
        switch (Tabs)
        {
            case eTab.PRIMARY:
                damagePri.value = (objWeaponPri[id].GetComponent<WeaponStat>().damage / 10f);
                rangePri.value = (objWeaponPri[id].GetComponent<WeaponStat>().range / 10f);
                fireratePri.value = (objWeaponPri[id].GetComponent<WeaponStat>().firerate / 10f);
                accuracyPri.value = (objWeaponPri[id].GetComponent<WeaponStat>().accuracy / 10f);
                break;

            case eTab.SECONDARY:
                damageSec.value = (objWeaponSec[id].GetComponent<WeaponStat>().damage / 10f);
                rangeSec.value = (objWeaponSec[id].GetComponent<WeaponStat>().range / 10f);
                firerateSec.value = (objWeaponSec[id].GetComponent<WeaponStat>().firerate / 10f);
                accuracySec.value = (objWeaponSec[id].GetComponent<WeaponStat>().accuracy / 10f);
                break;
        }
    }

    /// <summary>
    /// Moves curVar by prev_Or_next with wraparound, shows only that item, then refreshes the
    /// labels and price. With 10 items, 9 + 1 wraps to 0 and 0 - 1 wraps to 9; a step of 0 only
    /// redraws.
    /// </summary>
    void ShowObjType(ref int curVar, GameObject[] objType, int prev_Or_next)
    {
        curVar = curVar + prev_Or_next;
        // Wrapping jumps to the opposite end instead of taking a modulo, which covers steps of -1,
        // 0 and 1.
        if (curVar > objType.Length - 1)
        {
            curVar = 0;
        }
        else if (curVar < 0)
        {
            curVar = objType.Length - 1;
        }

        // Every item is hidden first, so exactly one is active afterwards.
        foreach (GameObject obj in objType)
        {
            obj.SetActive(false);
        }

        objType[curVar].SetActive(true);
        // curVar is a ref to the tab's own field, so UpdateLabel already reads the new index.
        UpdateLabel();

        // Primary and secondary prices both come from priceWeapon; the buddy price comes from
        // priceBuddy.
        switch (Tabs)
        {
            case eTab.PRIMARY:
            case eTab.SECONDARY:
                UpdatePriceWeapon(curVar);
                break;

            case eTab.BUDDY:
                UpdatePriceBuddy(curVar);
                break;
        }
    }

    /// <summary>
    /// Same as the overload above but without stepping or wrapping, so curVar must already be a
    /// valid index.
    /// </summary>
    void ShowObjType(ref int curVar, GameObject[] objType)
    {
        foreach (GameObject obj in objType)
        {
            obj.SetActive(false);
        }

        objType[curVar].SetActive(true);
        UpdateLabel();

        switch (Tabs)
        {
            case eTab.PRIMARY:
            case eTab.SECONDARY:
                UpdatePriceWeapon(curVar);
                break;

            case eTab.BUDDY:
                UpdatePriceBuddy(curVar);
                break;
        }
    }

    //----------------------
    // CONTROL
    //----------------------
    public void OnPrev()
    {
        // Steps the active tab back one item with wraparound. Weapon tabs are recorded in
        // prevTabs, then the buttons are rechecked against the equipped index.
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundClick, AudioManager.audioManager.sfxVolume);

        switch (Tabs)
        {
            case eTab.PRIMARY:
                ShowObjType(ref curPri, objWeaponPri, -1);
                prevTabs = Tabs;
                ChkWeapon(curPri, curPriSel);
                break;

            case eTab.SECONDARY:
                ShowObjType(ref curSec, objWeaponSec, -1);
                prevTabs = Tabs;
                ChkWeapon(curSec, curSecSel);
                break;

            case eTab.BUDDY:
                ShowObjType(ref curBuddy, objBuddy, -1);
                ChkBuddy(curBuddy, curBuddySel);
                break;
        }
    }

    /// <summary>
    /// Mirrors OnPrev, stepping one item forward instead.
    /// </summary>
    public void OnNext()
    {
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundClick, AudioManager.audioManager.sfxVolume);

        switch (Tabs)
        {
            case eTab.PRIMARY:
                ShowObjType(ref curPri, objWeaponPri, 1);
                prevTabs = Tabs;
                ChkWeapon(curPri, curPriSel);
                break;

            case eTab.SECONDARY:
                ShowObjType(ref curSec, objWeaponSec, 1);
                prevTabs = Tabs;
                ChkWeapon(curSec, curSecSel);
                break;

            case eTab.BUDDY:
                ShowObjType(ref curBuddy, objBuddy, 1);
                ChkBuddy(curBuddy, curBuddySel);
                break;
        }
    }

    /// <summary>
    /// Reopens whichever weapon tab was used last. prevTabs is only ever PRIMARY or SECONDARY, so
    /// one branch always runs.
    /// </summary>
    public void OnTabWeapon()
    {
        if (prevTabs == eTab.PRIMARY)
        {
            Tabs = eTab.PRIMARY;
            prevTabs = Tabs;
            ShowObjType(ref curPri, objWeaponPri, 0);
            ChkWeapon(curPri, curPriSel);

            UpdateLabel();
        }
        else if (prevTabs == eTab.SECONDARY)
        {
            Tabs = eTab.SECONDARY;
            prevTabs = Tabs;
            ShowObjType(ref curSec, objWeaponSec, 0);
            ChkWeapon(curSec, curSecSel);

            UpdateLabel();
        }
    }

    public void OnTabBuddy()
    {
        // prevTabs is left alone so OnTabWeapon can return to the weapon tab used before.
        Tabs = eTab.BUDDY;
        ShowObjType(ref curBuddy, objBuddy, 0);
        ChkBuddy(curBuddy, curBuddySel);

        UpdateLabel();
    }

    /// <summary>
    /// Opening a weapon tab directly also records it in prevTabs. The browsed index is kept, not
    /// reset.
    /// </summary>
    public void OnTabPrimary()
    {
        Tabs = eTab.PRIMARY;
        prevTabs = Tabs;
        ShowObjType(ref curPri, objWeaponPri, 0);
        ChkWeapon(curPri, curPriSel);

        UpdateLabel();
    }

    public void OnTabSecondary()
    {
        Tabs = eTab.SECONDARY;
        prevTabs = Tabs;
        ShowObjType(ref curSec, objWeaponSec, 0);
        ChkWeapon(curSec, curSecSel);

        UpdateLabel();
    }

    public void OnBack()
    {
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
        pnCollider.SetActive(true);
        GameManager.SwitchScene(Tags.SCENE_MENU);
    }

    public void OnPlay()
    {
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundPlayGame, AudioManager.audioManager.sfxVolume);
        pnCollider.SetActive(true);
        GameManager.SwitchScene(Tags.SCENE_STORY);
    }

    //----------------------
    // UNLOCK WEAPON
    //----------------------
    public void OnUnlockWeapon()
    {
        // Primary
        if (Tabs == eTab.PRIMARY)
        {
            // Affordable means money at least equal to the price: 500 money buys a 500 item and
            // leaves 0. In the buddy tab neither branch runs.
            if (GameData.gameData.GetMoney() >= priceWeapon[curPri])
            {
                AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundUnlock, AudioManager.audioManager.sfxVolume);

                // Deducting before UpdateLabel lets the money label show the new balance.
                GameData.gameData.DecMoney(priceWeapon[curPri]);
                UpdateLabel();
                // HideUnlockWeapon marks the item unlocked and saves. ShowSelectWeapon followed by
                // HideSelectWeapon leaves Select hidden and equips the new item, saving again.
                HideUnlockWeapon();
                ShowSelectWeapon();
                HideSelectWeapon();

                // GameData.UnlockWeapon runs on every purchase. Indices 6, 7 and 9 also call their
                // matching GameData method.
                GameData.gameData.UnlockWeapon();

                if (curPri == 6)
                {
                    GameData.gameData.UnlockPKM();
                }
                else if (curPri == 7)
                {
                    GameData.gameData.UnlockRPG();
                }
                else if (curPri == 9)
                {
                    GameData.gameData.UnlockSSG();
                }
            }
            else
            {
                // Money, unlock flags and buttons stay unchanged.
                AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundCannot, AudioManager.audioManager.sfxVolume);
            }
        }

        // Secondary
        else if (Tabs == eTab.SECONDARY)
        {
            // Same flow for the secondary tab. curSec indexes the shared price and unlock arrays,
            // with the same checks for 6, 7 and 9.
            if (GameData.gameData.GetMoney() >= priceWeapon[curSec])
            {
                AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundUnlock, AudioManager.audioManager.sfxVolume);

                GameData.gameData.DecMoney(priceWeapon[curSec]);
                UpdateLabel();
                HideUnlockWeapon();
                ShowSelectWeapon();
                HideSelectWeapon();

                GameData.gameData.UnlockWeapon();

                if (curSec == 6)
                {
                    GameData.gameData.UnlockPKM();
                }
                else if (curSec == 7)
                {
                    GameData.gameData.UnlockRPG();
                }
                else if (curSec == 9)
                {
                    GameData.gameData.UnlockSSG();
                }
            }
            else
            {
                AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundCannot, AudioManager.audioManager.sfxVolume);
            }
        }
    }

    /// <summary>
    /// Marks the browsed item of the active weapon tab unlocked, saves all store state and hides
    /// Unlock. In the buddy tab it only saves and hides the button.
    /// </summary>
    private void HideUnlockWeapon()
    {
        // Primary
        if (Tabs == eTab.PRIMARY)
        {
            unlockWeapon[curPri] = true;
        }

        // Secondary
        else if (Tabs == eTab.SECONDARY)
        {
            unlockWeapon[curSec] = true;
        }

        SaveData();
        btnUnlock.SetActive(false);
    }

    /// <summary>
    /// A locked item offers Unlock and never Select.
    /// </summary>
    private void ShowUnlockWeapon()
    {
        btnUnlock.SetActive(true);   
        btnSelect.SetActive(false);
    }


    //----------------------
    // SELECT WEAPON
    //----------------------
    public void OnSelectWeapon()
    {
        // Equips the browsed weapon of the active tab.
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundSelectWeapon, AudioManager.audioManager.sfxVolume);
        HideSelectWeapon();
    }

    /// <summary>
    /// Records the browsed index as equipped for the active weapon tab, hides Select and saves it.
    /// In the buddy tab nothing is recorded.
    /// </summary>
    private void HideSelectWeapon()
    {
        if (Tabs == eTab.PRIMARY)
        {
            curPriSel = curPri;
        }
        else if (Tabs == eTab.SECONDARY)
        {
            curSecSel = curSec;
        }
        
        btnSelect.SetActive(false);
        
        SaveData();
    }

    private void ShowSelectWeapon()
    {
        btnSelect.SetActive(true);     
    }


    //----------------------
    // UNLOCK BUDDY
    //----------------------
    public void OnUnlockBuddy()
    {
        // Outside the buddy tab the click is ignored and no sound plays.
        if (Tabs == eTab.BUDDY)
        {
            if (GameData.gameData.GetMoney() >= priceBuddy[curBuddy])
            {
                AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundUnlock, AudioManager.audioManager.sfxVolume);

                GameData.gameData.DecMoney(priceBuddy[curBuddy]);
                UpdateLabel();
                HideUnlockBuddy();
                ShowSelectBuddy();
                // As with weapons, the result is an unlocked, equipped buddy with Select hidden,
                // and both Hide calls save.
                HideSelectBuddy();

                GameData.gameData.UnlockBuddy();
            }
            else
            {
                AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundCannot, AudioManager.audioManager.sfxVolume);
            }
        }
    }

    /// <summary>
    /// Marks the browsed buddy unlocked only while the buddy tab is active, then saves and hides
    /// the buddy Unlock button.
    /// </summary>
    private void HideUnlockBuddy()
    {
        if (Tabs == eTab.BUDDY)
        {
            unlockBuddy[curBuddy] = true;
        }

        SaveData();
        btnUnlockBuddy.SetActive(false);
    }

    private void ShowUnlockBuddy()
    {
        btnUnlockBuddy.SetActive(true);
        btnSelectBuddy.SetActive(false);
    }


    //--------------------
    // SELECT BUDDY
    //--------------------
    public void OnSelectBuddy()
    {
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundSelectBuddy, AudioManager.audioManager.sfxVolume);
        HideSelectBuddy();
    }

    /// <summary>
    /// In the buddy tab, equips the browsed buddy, replacing -1. Only ResetData sets -1 back here.
    /// </summary>
    private void HideSelectBuddy()
    {
        if (Tabs == eTab.BUDDY)
        {
            curBuddySel = curBuddy;
        }

        btnSelectBuddy.SetActive(false);
        SaveData();
    }

    private void ShowSelectBuddy()
    {
        btnSelectBuddy.SetActive(true);     
    }

    //---------------------
    // SAVE&LOAD DATA
    //---------------------
    private void SaveData()
    {
        // Writes the equipped weapon indices, the equipped buddy (-1 if none) and each unlock flag
        // as 1 or 0. Weapon flags 0 to 9 go to UnlockWeapon1 to 10, and buddy flags 0 to 2 go to
        // UnlockBuddy1 to 3.
        PlayerPrefs.SetInt(Tags.PF_CurrentPriWeapon, curPriSel);
        PlayerPrefs.SetInt(Tags.PF_CurrentSecWeapon, curSecSel);

        if (unlockWeapon[0]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon1, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon1, 0);
        if (unlockWeapon[1]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon2, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon2, 0);
        if (unlockWeapon[2]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon3, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon3, 0);
        if (unlockWeapon[3]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon4, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon4, 0);
        if (unlockWeapon[4]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon5, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon5, 0);
        if (unlockWeapon[5]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon6, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon6, 0);
        if (unlockWeapon[6]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon7, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon7, 0);
        if (unlockWeapon[7]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon8, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon8, 0);
        if (unlockWeapon[8]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon9, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon9, 0);
        if (unlockWeapon[9]) PlayerPrefs.SetInt(Tags.PF_UnlockWeapon10, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockWeapon10, 0);

        PlayerPrefs.SetInt(Tags.PF_CurrentBuddy, curBuddySel);

        if (unlockBuddy[0]) PlayerPrefs.SetInt(Tags.PF_UnlockBuddy1, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockBuddy1, 0);
        if (unlockBuddy[1]) PlayerPrefs.SetInt(Tags.PF_UnlockBuddy2, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockBuddy2, 0);
        if (unlockBuddy[2]) PlayerPrefs.SetInt(Tags.PF_UnlockBuddy3, 1); else PlayerPrefs.SetInt(Tags.PF_UnlockBuddy3, 0);
    }

    private void LoadData()
    {
        // Restores everything SaveData writes. For missing keys, equipped weapons default to 0 and
        // the buddy to -1. Weapon 0 defaults to unlocked; every other flag defaults to locked,
        // because GetInt without a default returns 0.
        curPriSel = PlayerPrefs.GetInt(Tags.PF_CurrentPriWeapon, 0);
        curSecSel = PlayerPrefs.GetInt(Tags.PF_CurrentSecWeapon, 0);

        unlockWeapon[0] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon1, 1) == 1 ? true : false;
        unlockWeapon[1] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon2) == 1 ? true : false;
        unlockWeapon[2] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon3) == 1 ? true : false;
        unlockWeapon[3] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon4) == 1 ? true : false;
        unlockWeapon[4] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon5) == 1 ? true : false;
        unlockWeapon[5] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon6) == 1 ? true : false;
        unlockWeapon[6] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon7) == 1 ? true : false;
        unlockWeapon[7] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon8) == 1 ? true : false;
        unlockWeapon[8] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon9) == 1 ? true : false;
        unlockWeapon[9] = PlayerPrefs.GetInt(Tags.PF_UnlockWeapon10) == 1 ? true : false;

        curBuddySel = PlayerPrefs.GetInt(Tags.PF_CurrentBuddy, -1);
        unlockBuddy[0] = PlayerPrefs.GetInt(Tags.PF_UnlockBuddy1) == 1 ? true : false;
        unlockBuddy[1] = PlayerPrefs.GetInt(Tags.PF_UnlockBuddy2) == 1 ? true : false;
        unlockBuddy[2] = PlayerPrefs.GetInt(Tags.PF_UnlockBuddy3) == 1 ? true : false;
    }

    /// <summary>
    /// Restores the starting store state: only weapon 0 unlocked, equipped in both slots, and no
    /// buddy unlocked or equipped. The state is then saved.
    /// </summary>
    private void ResetData()
    {
        curPriSel = 0;
        curSecSel = 0;
        unlockWeapon[0] = true;
        unlockWeapon[1] = false;
        unlockWeapon[2] = false;
        unlockWeapon[3] = false;
        unlockWeapon[4] = false;
        unlockWeapon[5] = false;
        unlockWeapon[6] = false;
        unlockWeapon[7] = false;
        unlockWeapon[8] = false;
        unlockWeapon[9] = false;

        curBuddySel = -1;
        unlockBuddy[0] = false;
        unlockBuddy[1] = false;
        unlockBuddy[2] = false;

        SaveData();
    }
}
