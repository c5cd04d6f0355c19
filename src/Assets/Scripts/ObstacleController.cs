/*
 * Slides the obstacle left each physics step at speed units per second.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public float speed = 1f;

    void FixedUpdate()
    {
        transform.position += Vector3.left * speed * Time.deltaTime;
    }
}
