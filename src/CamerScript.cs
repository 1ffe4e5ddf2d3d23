/*
 * Keeps the camera's x and y fixed and places it at the target's z plus offset each frame, while a
 * target is set.
 */
using UnityEngine;
 
public class CamerScript : MonoBehaviour
{
    public GameObject target;
    public float offset = 5.0f;
 
    void Update ()
    {
        if (target)
            transform.position = new Vector3(transform.position.x,transform.position.y,target.transform.position.z + offset);   
    }
}
