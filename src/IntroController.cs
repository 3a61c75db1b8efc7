/*
 * Drives the intro screen: a hover sound played once per hover, a skip that enables a collider
 * panel and loads the customize scene, and scrollbar pinning while the text writer runs.
 */
using UnityEngine;

public class IntroController : MonoBehaviour {
	
	public GameObject pnCollider;
	public UIScrollBar vScrollbar;
	public bool tWriterFinished = false;
	bool alphaZero = false;
	
	bool isHover = false;
	
	// Use this for initialization
	void Start () 
	{
		// Stays hidden until OnSkip enables it.
		pnCollider.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnHover()
	{
		if(!isHover)
		{
			isHover = true;
			AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundHover, AudioManager.audioManager.sfxVolume);
		}
	}
	
	public void OnHoverOut()
	{
		isHover = false;
	}
	
	public void OnSkip()
	{	
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_CUSTOMIZE);
	}
	
	public void UpdateVerticalScrollbar()
	{
		// Pinning starts only after the scrollbar has once been fully transparent. From then until
		// WriterFinished, any call at alpha 1 snaps value to 1.
		if(vScrollbar.alpha == 0)
			alphaZero = true;
		
		if(!tWriterFinished && alphaZero && vScrollbar.alpha == 1)
			vScrollbar.value = 1;
	}
	
	public void WriterFinished()
	{
		tWriterFinished = true;
	}
}
