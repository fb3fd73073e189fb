/*
 * Plays pickup sounds at world positions through a static instance that the first AudioFxCtrl to
 * run Start claims; any later copy leaves it unchanged.
 */
using UnityEngine;
using Assets.Scripts;

public class AudioFxCtrl : MonoBehaviour
{
    public static AudioFxCtrl instance; // singleton
    public Assets.Scripts.PlayerAudio playerAudio;
    public Assets.Scripts.AudioFx audioFx;
    public Transform player;
    public bool soundOn;

    void Start()
    {
        if (null == instance)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
                
    }
    public void coinPickUpSound(Vector3 pos)
    {
        // PlayClipAtPoint creates a temporary audio source at pos, so the sound plays even if the
        // caller is destroyed.
        AudioSource.PlayClipAtPoint(playerAudio.coinPickUp, pos);
    }

    public void fruitPickUpSound(Vector3 pos)
    {
        AudioSource.PlayClipAtPoint(playerAudio.fruitPickup, pos);
    }
}
