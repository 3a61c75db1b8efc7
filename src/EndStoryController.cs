/*
 * Shows the end-of-story text by handing the three DataStory keys to each label's TextLocalizer,
 * and lets the player skip back to the menu. UpdateVerticalScrollbar and WriterFinished are public
 * and are not called here; together they pin the scrollbar while text is still being written.
 */
using UnityEngine;
using AutoLocalization;

public class EndStoryController : MonoBehaviour 
{
	public GameObject pnCollider;

	public UIScrollBar vScrollbar;
	
	/// <summary>
	/// Once true, UpdateVerticalScrollbar stops moving the scrollbar; nothing here resets it.
	/// </summary>
	public bool tWriterFinished;
	/// <summary>
	/// Latches true the first time the scrollbar's alpha is seen at 0, and never goes back.
	/// </summary>
	private bool alphaZero;

	//GAME
	public DataStory dataStory;

	public UILabel lblChapter;
	public UILabel lblNameLevel;
	public UILabel lblStory;

	private int curLV;

	private bool isHover;

	// Use this for initialization
	void Start () 
	{
		InitStory();
		pnCollider.SetActive(false);
	}
	
	// Update is called once per frame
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
	
	void InitStory()
	{
		lblChapter.GetComponent<TextLocalizer>().Key = dataStory.strChapter;
		// Each label gets its key first and UpdateUI after, so the refresh uses the new key.
		lblChapter.GetComponent<TextLocalizer>().UpdateUI();
		lblNameLevel.GetComponent<TextLocalizer>().Key = dataStory.strNameLevel;
		lblNameLevel.GetComponent<TextLocalizer>().UpdateUI();
		lblStory.GetComponent<TextLocalizer>().Key = dataStory.strStory;
		lblStory.GetComponent<TextLocalizer>().UpdateUI();
	}

	public void OnSkip()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_MENU);
	}

	public void UpdateVerticalScrollbar()
	{
		if (vScrollbar.alpha == 0)
		{
			alphaZero = true;
		}
		
		// Only after the scrollbar has once been hidden, and only while writing continues, is a
		// fully visible scrollbar forced to value 1, the end of its range.
		if (tWriterFinished == false && alphaZero)
		{
			if (vScrollbar.alpha == 1)
			{
				vScrollbar.value = 1f;
			}
		}
	}
	
	public void WriterFinished()
	{
		tWriterFinished = true;
	}
}
