using UnityEngine;


//script changes SpriteRenderer to disabled component. Makes object invisible.
public class GoInvisible : MonoBehaviour
{  
    void Start()
    {
        // Fails if no SpriteRenderer is attached; colliders and scripts keep running.
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
