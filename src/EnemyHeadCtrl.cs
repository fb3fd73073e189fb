/*
 * Acts as an enemy's head trigger: PlayerFeet contact clears the enemy's tag, adds the score from
 * its EnemyFacade settings and hands it to GameCtrl's death effect.
 */
using UnityEngine;
using Assets.Scripts;

public class EnemyHeadCtrl : MonoBehaviour
{
    public GameObject enemyObject;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        if (collision.gameObject.CompareTag("PlayerFeet"))
        {
            // With its tag cleared, later CompareTag checks against the enemy no longer match.
            enemyObject.tag = "Untagged";
            EnemyCtrl enemyCtrl = enemyObject.GetComponent<EnemyCtrl>();
            // Needs an EnemyCtrl on enemyObject, or reading enemyAI throws.
            Assets.Scripts.EnemySettings enemySettings = Assets.Scripts.EnemyFacade.GetSetting(enemyCtrl.enemyAI);
            Assets.Scripts.ScoreAndHealthCtrl.instance.UpdateDeltaScore(enemySettings.score);
            GameCtrl.instance.EnemyDiedAnimation(enemyObject);
            
        }
    }
}
