/*
 * Patrol behaviour plus the enemyAI value that the stomp score is looked up from.
 */
using UnityEngine;
using Assets.Scripts;

public class EnemyCtrl : PatrolCtrl
{
    public Assets.Scripts.EnemyAI enemyAI;
    public Assets.Scripts.Model.EnemyList enemyList;
}
