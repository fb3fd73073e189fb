/*
 * When an object tagged Player enters this trigger, the collectable is sent off and its floating
 * motion stops. A Coin or Fruit tag then also plays a sparkle and a sound and adds
 * collectableValue to the matching count in ScoreAndHealthCtrl.
 */
using UnityEngine;

public class CollectableCtrl : MonoBehaviour
{

    /// <summary>
    /// Passed as the delta for the coin or fruit count.
    /// </summary>
    public int collectableValue;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        FloaterCtrl floater = this.GetComponent<FloaterCtrl>();
        if (collision.gameObject.CompareTag ("Player"))
        {

            // CollectItem only schedules destruction after 2 seconds, so the effects below still
            // act on the live object; the floater is stopped because its Update would otherwise
            // reset the position each frame.
            GameCtrl.instance.CollectItem(this.gameObject);     // start collectable effect here
            
            //disable Coin effect
            if (null != floater) floater.isActive=false;

            // Items with other tags still fly off but add nothing to any count.
            if (this.gameObject.CompareTag("Coin"))
            {
                SFXCtrl.instance.showSparkleEffect(this.gameObject.transform.position);
                AudioFxCtrl.instance.coinPickUpSound(this.gameObject.transform.position);
                Assets.Scripts.ScoreAndHealthCtrl.instance.UpdateDeltaCoins(collectableValue);
            }
            else if (this.gameObject.CompareTag("Fruit")){
                SFXCtrl.instance.showSparkleEffect(this.gameObject.transform.position);
                AudioFxCtrl.instance.fruitPickUpSound(this.gameObject.transform.position);
                Assets.Scripts.ScoreAndHealthCtrl.instance.UpdateDeltaFruits(collectableValue);
            }
            
        }
    }
}
