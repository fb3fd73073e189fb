/*
 * Holds a static SFXCtrl instance and spawns effect prefabs from `sfx` at the positions it is
 * given. Only explosions are destroyed, after ten seconds.
 */
using UnityEngine;

public class SFXCtrl : MonoBehaviour
{
    public SFX sfx;

    public static SFXCtrl instance;

    private void Awake()
    {
        // Only the first SFXCtrl to wake becomes the instance. Later ones do not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void showPLayerLandDust(Vector3 pos)
    {
        Instantiate(sfx.sfx_player_dust, pos, Quaternion.identity);

    }

    public void showSparkleEffect(Vector3 pos)
    {
        Instantiate(sfx.sfx_sparkle_effect, pos, Quaternion.identity);

    }
    public void showExplodEffect(Vector3 pos)
    {
        GameObject explod = Instantiate(sfx.sfx_explode, pos, Quaternion.identity);
        Destroy(explod, 10);
    }
}
