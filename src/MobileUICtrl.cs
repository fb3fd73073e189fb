/*
 * Passes on-screen button presses to the player's PlayerCtrl, which is cached in Start and cached
 * again when a new player object is supplied.
 */
using UnityEngine;

public class MobileUICtrl : MonoBehaviour {
    public GameObject player;
    private PlayerCtrl playerCtrl;

    // Use this for initialization
    void Start()
    {
        playerCtrl = player.GetComponent<PlayerCtrl>();

    }

    /// <summary>
    /// Call this whenever the player object is replaced, because the cached PlayerCtrl still points
    /// to the old one.
    /// </summary>
    public void ResetPlayerController(GameObject player)
    {
        this.player = player;
        playerCtrl = player.GetComponent<PlayerCtrl>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void moveLeft(){        
        playerCtrl.moveLeft();
    }

    public void moveRight(){
        playerCtrl.moveRight();
    }

    public void stop(){
        Debug.Log("Calling stop");
        playerCtrl.stop();
    }
    public void Jump(){
        playerCtrl.Jump();
    }
}
