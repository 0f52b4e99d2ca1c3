using UnityEngine;

public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space and A each play a named sound through the first AudioManager found in the
            // scene.
            FindObjectOfType<AudioManager>().Play("TestSound");
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            FindObjectOfType<AudioManager>().Play("Test2");
        }
    }
}
