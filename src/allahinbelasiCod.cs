/*
 * Plays the boss track from Start; disabling this component stops it and starts main instead.
 */
using UnityEngine;

public class allahinbelasiCod : MonoBehaviour
{
    public AudioSource main;
    public AudioSource boss;
    public void Start()
    {
        boss.Play();
    }
    public void OnDisable()
    {
        boss.Stop();
        main.Play();
    }
}
