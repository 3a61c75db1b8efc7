// Stand-in for the Enviro sky/weather package: a weather/ambient sound source that can fade out.
using UnityEngine;

/// <summary>FadeOut lowers audiosrc's volume to 0 over fadeTime seconds, then stops it.</summary>
public class EnviroAudioSource : MonoBehaviour
{
	public AudioSource audiosrc;
	public float fadeTime = 1f;

	private bool fading;
	private float fadeStartVolume;
	private float fadeElapsed;

	void Awake()
	{
		if (audiosrc == null)
			audiosrc = GetComponent<AudioSource>();
	}

	public void FadeOut()
	{
		if (audiosrc == null)
			return;
		fading = true;
		fadeStartVolume = audiosrc.volume;
		fadeElapsed = 0f;
	}

	void Update()
	{
		if (!fading || audiosrc == null)
			return;

		fadeElapsed += Time.deltaTime;
		if (fadeTime <= 0f || fadeElapsed >= fadeTime)
		{
			audiosrc.volume = 0f;
			audiosrc.Stop();
			fading = false;
		}
		else
		{
			audiosrc.volume = Mathf.Lerp(fadeStartVolume, 0f, fadeElapsed / fadeTime);
		}
	}
}
