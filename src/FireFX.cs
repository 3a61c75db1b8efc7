/*
 * Clears leftover particles from the assigned system and its children, then replays them at
 * startup.
 */
using UnityEngine;

public class FireFX : MonoBehaviour {

    public ParticleSystem fire;

    public FireFX() {
    }

    void Start() {
        fire.Clear(true);
        fire.Play(true);
    }

    void Update() {
    }
}
