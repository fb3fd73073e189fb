/*
 * Uses a static instance to run enemy death, player death and pickup fly-off effects, pausing and
 * async scene loading. On player death one life is removed and state is saved. A coroutine then
 * waits, reloads checkpoint state and turns collisions between layers 9 and 10 back on. That layer
 * setting is global physics state shared by every object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Scripts;

public class GameCtrl : MonoBehaviour
{

    public static GameCtrl instance;
    public GameObject loadingCanvas;
    public GameObject pausePanel;


    AsyncOperation sceneAO;
    /// <summary>
    /// Async loading stops at 0.9 while activation is held back, so this value means the load is
    /// ready.
    /// </summary>
    const float LOAD_READY_PERCENTAGE = 0.9f;

    private void Awake()
    {
        // check to see if any value has been assigned to the instance
        // if none has been assigned, assign self as the instance
        if (null == instance)
        {
            instance = this;
        }
    }

    public void EnemyDiedAnimation(GameObject enemy)
    {
        Rigidbody2D rb = enemy.GetComponent<Rigidbody2D>();

        // AddForce applies at the next physics step, so zeroing velocity below does not cancel the
        // push.
        rb.AddForce(new Vector2(-150, 75));
        rb.gravityScale = 1;
        enemy.transform.Rotate(new Vector3(0,0,45));
        enemy.GetComponent<EnemyCtrl>().enabled = false;
        // With all colliders off and gravity on, the enemy falls through the level until it is
        // destroyed at 1 second.
        Collider2D[] disableColliders = enemy.transform.GetComponents<Collider2D>();
        foreach (Collider2D collider in disableColliders){
            collider.enabled = false;
        }
        // Deactivating the children stops any child triggers or visuals from acting during the
        // fall.
        foreach (Transform child in enemy.transform)
        {
            child.gameObject.SetActive(false);
        }
        rb.velocity = Vector2.zero;
        Destroy(enemy, 1f);
    }

    public void PlayerDiedAnimation(GameObject player)
    {
        Animator animator = player.GetComponent<Animator>();
        animator.SetBool("isPlayerDead", true);
        player.tag = "Untagged";

        // The save comes after the life is taken, so the checkpoint reload brings back the reduced
        // count.
        Assets.Scripts.ScoreAndHealthCtrl.instance.UpdateDeltaLife(-1);
        Assets.Scripts.ScoreAndHealthCtrl.instance.saveState();


        //disable player collider


        Physics2D.IgnoreLayerCollision(9, 10, true);

        // Layers 9 and 10 were just set to ignore each other, and this stays in force until
        // Restart runs 3 seconds later.
        PlayerCtrl playerCtrl = player.GetComponent<PlayerCtrl>();

        playerCtrl.enabled = false;

        foreach (Transform child in player.transform)
        {
            child.gameObject.SetActive(false);
        }

        // Following stops because the player is destroyed at 2 seconds, before the restart at 3.
        Camera.main.GetComponent<CameraFollows>().enabled = false;
        Destroy(player, 2);
        // The coroutine runs on GameCtrl, so it outlives the destroyed player.
        StartCoroutine(Restart(player));
    }

    /// <summary>
    /// Takes the same life and saves the same state, but destroys the player at once and leaves
    /// layer collisions as they are, while Restart still switches them back on.
    /// </summary>
    public void PlayerExplodAnimation(GameObject player)
    {
        Assets.Scripts.ScoreAndHealthCtrl.instance.UpdateDeltaLife(-1);
        Assets.Scripts.ScoreAndHealthCtrl.instance.saveState();
        Camera.main.GetComponent<CameraFollows>().enabled = false;
        SFXCtrl.instance.showExplodEffect(player.transform.position);
        Destroy(player);
        StartCoroutine(Restart(player,3));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a pause with timeScale 0 stalls the restart.
    /// </summary>
    IEnumerator Restart(GameObject player)
    {

        yield return new WaitForSeconds(3);

        Assets.Scripts.ScoreAndHealthCtrl.instance.loadState(Assets.Scripts.Model.GameLoadMode.CHECKPOINT);

        Physics2D.IgnoreLayerCollision(9, 10, false);


        Debug.Log("Restarted");
    }

    IEnumerator Restart(GameObject player, float delay)
    {

        yield return new WaitForSeconds(delay);

        Assets.Scripts.ScoreAndHealthCtrl.instance.loadState(Assets.Scripts.Model.GameLoadMode.CHECKPOINT);

        Physics2D.IgnoreLayerCollision(9, 10, false);


        Debug.Log("Restarted");
    }

    /// <summary>
    /// Sends the collectable up and left with a 45 degree turn and destroys it after 2 seconds; it
    /// must have a Rigidbody2D.
    /// </summary>
    public void CollectItem(GameObject collectable)
    {
        Rigidbody2D rb = collectable.GetComponent<Rigidbody2D>();
        rb.AddForce(new Vector2(-150, 400));
        collectable.transform.Rotate(new Vector3(0, 0, 45));
        Destroy(collectable, 2f);
    }

    public void loadNextScene(int sceneIndex)
    {
        // timeScale is global and survives scene loads, so it is set to 1 here to keep a load
        // started while paused from opening frozen.
        Time.timeScale = 1.0f;
        StartCoroutine(LoadingSceneRealProgress(sceneIndex));
         
    }

    public void pauseGame()
    {
        // A timeScale of 0 stops physics and scaled-time waits, but Update keeps running.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }

    public void resumeGame()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1.0f;
    }
    /// <summary>
    /// Shows the loading canvas and copies load progress into its slider each frame. At 0.9 the
    /// slider jumps to 1 and activation is allowed, after which isDone turns true and the loop
    /// ends.
    /// </summary>
    IEnumerator LoadingSceneRealProgress(int sceneIndex)
    {
        var instanceObject = Instantiate(loadingCanvas, Vector3.zero, Quaternion.identity);
        sceneAO = SceneManager.LoadSceneAsync(sceneIndex);
        sceneAO.allowSceneActivation = false;
        ProgressBarController pc = instanceObject.GetComponent<ProgressBarController>();
        while (!sceneAO.isDone)
        {

            pc.slider.value = sceneAO.progress;
            //Loading level is completed
            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
                pc.slider.value = 1f;
                sceneAO.allowSceneActivation = true;
            }
            Debug.Log(sceneAO.progress);
            yield return null;
        }


    }

}
