/*
 * Opens a pause menu scene when Escape is released and freezes the player's physics. If the
 * PauseMenu scene isn't loaded, it is loaded additively and the player's Rigidbody2D is made
 * kinematic. The early return keeps the second check from running in that same frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    public GameObject player;

    public Rigidbody2D rigidbody;

    void Start()
    {
        rigidbody = player.GetComponent<Rigidbody2D>();
    }

    private void Update() {

        if(Input.GetKeyUp(KeyCode.Escape)){
            if(!SceneManager.GetSceneByName("PauseMenu").isLoaded){
                SceneManager.LoadScene("PauseMenu", LoadSceneMode.Additive);

                rigidbody.bodyType = RigidbodyType2D.Kinematic;
                return;
            }
        }
        if(Input.GetKeyUp(KeyCode.Escape)){
            if(SceneManager.GetSceneByName("PauseMenu").isLoaded){
                rigidbody.bodyType = RigidbodyType2D.Dynamic;
            }

        }
    }
}
