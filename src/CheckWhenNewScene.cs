/*
 * On scene start, sets the music transition's once flag if a MusiqueTransition singleton exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckWhenNewScene : MonoBehaviour
{





    void Start()
    {

        if (MusiqueTransition.SINGLETON != null)
        {
            MusiqueTransition.SINGLETON.once = true;
        }

    }

    void Update()
    {

           
    }

}
