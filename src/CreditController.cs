/*
 * Switches the credits screen between two pages and returns to the menu, playing UI sounds through
 * the shared AudioManager; isMainPage tracks which page is showing, and pnCollider stays hidden
 * until the player leaves.
 */
using UnityEngine;

public class CreditController : MonoBehaviour 
{
	public GameObject pnCollider;
	
	public GameObject pnCredits1;
	public GameObject pnCredits2;
	public UILabel lblSwitchButton;

	private bool isMainPage = true;
	/// <summary>
	/// Lets OnHover play its sound once per hover, until OnHoverOut clears it.
	/// </summary>
	private bool isHover;

	
	void Start () 
	{
		pnCollider.SetActive(false);
		isMainPage = true;
		lblSwitchButton.text = ">>";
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

	public void OnBack()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
		
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_MENU);
	}
	
	public void OnMore()
	{
		// Flipped before the check, so the branch shows the page just switched to and the button
		// label points the other way.
		isMainPage = !isMainPage;
		if (isMainPage)
		{
			pnCredits1.SetActive(true);
			pnCredits2.SetActive(false);
			lblSwitchButton.text = ">>";
		}
		else
		{
			pnCredits1.SetActive(false);
			pnCredits2.SetActive(true);
			lblSwitchButton.text = "<<";
		}
	}
}
