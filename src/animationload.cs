/*
 * Loads the scene at the build index stored under "level".
 */
using UnityEngine;

public class animationload : MonoBehaviour {

       public void loadlevl()
       {
        

              // An unsaved key yields 0, the first scene.
              Application.LoadLevel(PlayerPrefs.GetInt("level"));

       }

}
