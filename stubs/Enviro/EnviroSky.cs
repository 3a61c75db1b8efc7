// Stand-in for the Enviro sky/weather package: the sky object and its audio volumes.
using System;
using UnityEngine;

/// <summary>Volumes of the weather and ambient sounds.</summary>
[Serializable]
public class EnviroAudioSettings
{
	public float weatherSFXVolume = 1f;
	public float ambientSFXVolume = 1f;
}

/// <summary>The scene's sky; published as instance.</summary>
public class EnviroSky : MonoBehaviour
{
	public static EnviroSky instance;

	public EnviroAudioSettings Audio = new EnviroAudioSettings();

	void Awake()
	{
		instance = this;
	}
}
