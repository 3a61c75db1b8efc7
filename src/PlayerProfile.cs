/*
 * Holds the character's saved choices: appearance indices, primary and secondary weapon slots, and
 * buddy. They are read from PlayerPrefs in Awake, so PlayerAttack's Start finds weaponPri and
 * weaponSec ready, while tutorial mode skips the prefs and shows the indices set on the component.
 * Start applies the see-through preference to the scene's SeeThroughSystem and caches the money
 * from GameData.
 */
using UnityEngine;

public class PlayerProfile : MonoBehaviour {

	public GameObject[] objHead;
	public GameObject[] objScarf;
	public GameObject[] objBody;
	public GameObject[] objEquip;
	public GameObject[] objLegs;

	public Texture[] objSkin;
	public Material mat;

	public int curHead;
	public int curScarf;
	public int curBody;
	public int curEquip;
	public int curLegs;
	public int curSkin;

	public int weaponPri;
	public int weaponSec;

	public int buddyID = -1;

	int money;

	public bool isForTest;
	public bool isForTutorial;

	// Use this for initialization
	void Awake () {

		if(!isForTutorial)
		{
            InitChar();
            InitWeapon();
            InitBuddy();
        }
		else
        {
            ShowObjType(ref curHead, objHead);
            ShowObjType(ref curScarf, objScarf);
            ShowObjType(ref curBody, objBody);
            ShowObjType(ref curEquip, objEquip);
            ShowObjType(ref curLegs, objLegs);

            ShowTexType(ref curSkin, objSkin);
        }
	}

	void Start()
	{
		bool status = PlayerPrefs.GetInt(Tags.PF_BoolSeeThrough, 0) == 1 ? true : false;

		if(!status)
		{
			// A SeeThroughSystem must exist in the scene; a pref value of 1 enables it, and any
			// other value disables it.
			FindObjectOfType< SeeThroughSystem >().enabled = false;
		}else
		{
			FindObjectOfType< SeeThroughSystem >().enabled = true;
		}

        InitMoney();
    }

    void Update()
    {
    }
	
	/// <summary>
	/// Hides every part in the group, then shows the one at curVar, which must lie within the
	/// array; a missing pref reads as 0, the first part.
	/// </summary>
	void ShowObjType(ref int curVar, GameObject[] objType)
	{
		foreach (GameObject obj in objType) {
			obj.SetActive(false);
		}
		objType [curVar].SetActive (true);
	}

	void ShowTexType(ref int curVar, Texture[] objType)
    {
        mat.mainTexture = objType[curVar];
    }

    public void InitChar()
    {
        curHead = PlayerPrefs.GetInt(Tags.PF_Head);
        curScarf = PlayerPrefs.GetInt(Tags.PF_Scarf);
        curBody = PlayerPrefs.GetInt(Tags.PF_Body);
        curEquip = PlayerPrefs.GetInt(Tags.PF_Equip);
        curLegs = PlayerPrefs.GetInt(Tags.PF_Legs);
        curSkin = PlayerPrefs.GetInt(Tags.PF_Skin);

        ShowObjType(ref curHead, objHead);
        ShowObjType(ref curScarf, objScarf);
        ShowObjType(ref curBody, objBody);
        ShowObjType(ref curEquip, objEquip);
        ShowObjType(ref curLegs, objLegs);

        ShowTexType(ref curSkin, objSkin);
    }

    public void InitWeapon()
	{
		weaponPri = PlayerPrefs.GetInt (Tags.PF_CurrentPriWeapon);
		weaponSec = PlayerPrefs.GetInt (Tags.PF_CurrentSecWeapon);
	}

	public void InitBuddy()
	{
		// Test mode uses buddy 0 without reading prefs.
		if(isForTest)
		{
			buddyID = 0;
			return;
		}
		buddyID = PlayerPrefs.GetInt (Tags.PF_CurrentBuddy);
	}

	public void InitMoney()
	{
		money = GameData.gameData.GetMoney();
	}

	public int GetMoney()
	{
		return money;
	}

	public void LoseBuddy()
	{
		// -1 means no buddy, and it is saved so that later loads keep it.
		buddyID = -1;
		PlayerPrefs.SetInt (Tags.PF_CurrentBuddy, buddyID);
	}
}
