/*
 * Shows a landing-dust effect through SFXCtrl whenever the feet trigger enters an object tagged
 * Ground or Platform, compared case-insensitively.
 */
using Assets.Scripts;
using Assets.Scripts.Common.Constant;
using UnityEngine;

public class PlayerFeetCtrl : MonoBehaviour
{
    public Transform dustParticlePosition;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.ToUpper().Equals("GROUND") || collision.gameObject.tag.ToUpper().Equals("PLATFORM"))
        {
            SFXCtrl.instance.showPLayerLandDust(dustParticlePosition.position);
        }
    }
}
