/*
 * Lets the player build a character by cycling six indices: five pick one active GameObject from a
 * part array, and one picks a skin texture for the material. Every change goes through ShowObjType
 * or ShowTexType, which wrap the index, apply it and refresh all six labels through UpdateLabel.
 * OnRandom and OnReset set every index and then reapply them all, and OnConfirm writes the indices
 * to PlayerPrefs and switches to the store scene. Every array must hold at least one entry, since
 * each path indexes it.
 */
using UnityEngine;

public class CustomizeController : MonoBehaviour 
{
	public GameObject pnCollider;
	
	public GameObject[] objHead;
	public GameObject[] objScarf;
	public GameObject[] objBody;
	public GameObject[] objEquip;
	public GameObject[] objLegs;

	public Texture[] objSkin;
	public Material mat;

	public UILabel lblTypeHead;
	public UILabel lblTypeScarf;
	public UILabel lblTypeBody;
	public UILabel lblTypeEquip;
	public UILabel lblTypeLegs;
	public UILabel lblTypeSkin;

	/// <summary>
	/// Indices into the arrays below; index 0 of the scarf and equip arrays is labelled NONE.
	/// </summary>
	private int curHead = 0;
	private int curScarf = 0;
	private int curBody = 0;
	private int curEquip = 0;
	private int curLegs = 0;
	private int curSkin = 0;

	/// <summary>
	/// Stops OnHover from repeating its sound until OnHoverOut clears it.
	/// </summary>
	private bool isHover;

	
	void Start () 
	{
		pnCollider.SetActive(false);
		// Only the skin is applied here; the part objects keep the active state the scene gives
		// them until a button changes them.
		mat.mainTexture = objSkin[curSkin]; 
		UpdateLabel();
	}

	void Update () 
	{

	}
	
	public void OnHover()
	{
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

	public void OnSoundClick()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundClick, AudioManager.audioManager.sfxVolume);
	}

	void UpdateLabel()
	{
		lblTypeHead.text = "TYPE " + (curHead+1);
		lblTypeBody.text = "TYPE " + (curBody+1);
		lblTypeLegs.text = "TYPE " + (curLegs+1);

		// Scarf and equip treat index 0 as an empty slot, so index 2 reads TYPE 2, while head,
		// body, legs and skin add one, so index 2 reads TYPE 3.
		if (curScarf == 0)
		{
			lblTypeScarf.text = "NONE";
		}
		else
		{
			lblTypeScarf.text = "TYPE " + curScarf;
		}

		if (curEquip == 0)
		{
			lblTypeEquip.text = "NONE";
		}
		else
		{
			lblTypeEquip.text = "TYPE " + curEquip;
		}
		
		lblTypeSkin.text = "TYPE " + (curSkin+1);
	}

	/// <summary>
	/// Steps the index by +1 or -1 with wraparound, then hides every object in the array and shows
	/// only the chosen one; with four entries, 3 + 1 gives 0 and 0 - 1 gives 3.
	/// </summary>
	void ShowObjType(ref int curVar, GameObject[] objType, int prev_Or_next) 
	{
		curVar += prev_Or_next;
		if (curVar > objType.Length-1) curVar = 0;
		else if (curVar < 0) curVar = objType.Length-1;

		foreach (GameObject obj in objType)
		{
			obj.SetActive(false);
		}
		objType[curVar].SetActive(true);

		UpdateLabel();
	}

	/// <summary>
	/// Applies an index the caller has already set, without stepping it, so the index must already
	/// lie within the array.
	/// </summary>
	void ShowObjType(ref int curVar, GameObject[] objType)
	{
		foreach (GameObject obj in objType)
		{
			obj.SetActive(false);
		}
		objType[curVar].SetActive(true);
		
		UpdateLabel();
	}

	/// <summary>
	/// Uses the same wraparound as ShowObjType, but swaps the material texture instead of toggling
	/// objects.
	/// </summary>
	void ShowTexType(ref int curVar, Texture[] objType, int prev_Or_next) 
	{
		curVar += prev_Or_next;
		if (curVar > objType.Length-1) curVar = 0;
		else if (curVar < 0) curVar = objType.Length-1;
		
		mat.mainTexture = objType[curVar];
		
		UpdateLabel();
	}

	void ShowTexType(ref int curVar, Texture[] objType)
	{		
		mat.mainTexture = objType[curVar];
		
		UpdateLabel();
	}

	public void OnHeadPrev() 
	{
		ShowObjType(ref curHead, objHead, -1);
	}

	public void OnHeadNext() 
	{
		ShowObjType(ref curHead, objHead, 1);
	}

	public void OnScarfPrev() 
	{
		ShowObjType(ref curScarf, objScarf, -1);
	}

	public void OnScarfNext() 
	{
		ShowObjType(ref curScarf, objScarf, 1);
	}

	public void OnBodyPrev() 
	{
		ShowObjType(ref curBody, objBody, -1);
	}

	public void OnBodyNext() 
	{
		ShowObjType(ref curBody, objBody, 1);
	}

	public void OnEquipPrev() 
	{
		ShowObjType(ref curEquip, objEquip, -1);
	}

	public void OnEquipNext() 
	{
		ShowObjType(ref curEquip, objEquip, 1);
	}

	public void OnLegsPrev() 
	{
		ShowObjType(ref curLegs, objLegs, -1);
	}

	public void OnLegsNext() 
	{
		ShowObjType(ref curLegs, objLegs, 1);
	}

	public void OnSkinPrev() 
	{
		ShowTexType(ref curSkin, objSkin, -1);
	}

	public void OnSkinNext() 
	{
		ShowTexType(ref curSkin, objSkin, 1);
	}

	public void OnBack()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
		
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_MENU);
	}
	
	public void OnRandom()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundCompleteObj, AudioManager.audioManager.sfxVolume);

		// Random.Range with int bounds excludes the maximum, so each index lands between 0 and
		// Length - 1.
		curHead = Random.Range(0, objHead.Length);
		curScarf = Random.Range(0, objScarf.Length);
		curBody = Random.Range(0, objBody.Length);
		curEquip = Random.Range(0, objEquip.Length);
		curLegs = Random.Range(0, objLegs.Length);
		curSkin = Random.Range(0, objSkin.Length);

		ShowObjType(ref curHead, objHead);
		ShowObjType(ref curScarf, objScarf);
		ShowObjType(ref curBody, objBody);
		ShowObjType(ref curEquip, objEquip);
		ShowObjType(ref curLegs, objLegs);
		ShowTexType(ref curSkin, objSkin);
	}

	public void OnReset()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundCompleteObj, AudioManager.audioManager.sfxVolume);

		curHead = 0;
		curScarf = 0;
		curBody = 0;
		curEquip = 0;
		curLegs = 0;
		curSkin = 0;
		
		ShowObjType(ref curHead, objHead);
		ShowObjType(ref curScarf, objScarf);
		ShowObjType(ref curBody, objBody);
		ShowObjType(ref curEquip, objEquip);
		ShowObjType(ref curLegs, objLegs);
		ShowTexType(ref curSkin, objSkin);
	}

	public void OnConfirm()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundPlayGame, AudioManager.audioManager.sfxVolume);
		
		// Stores raw indices, so a scarf or equip value of 0 means the NONE slot, not TYPE 1.
		PlayerPrefs.SetInt(Tags.PF_Head, curHead);
		PlayerPrefs.SetInt(Tags.PF_Scarf, curScarf);
		PlayerPrefs.SetInt(Tags.PF_Body, curBody);
		PlayerPrefs.SetInt(Tags.PF_Equip, curEquip);
		PlayerPrefs.SetInt(Tags.PF_Legs, curLegs);
		PlayerPrefs.SetInt(Tags.PF_Skin, curSkin);
		GameData.gameData.CreatedCharacter();
		
		// Shown before the scene switch, as in OnBack.
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_STORE);
	}

}
