/*
 * While isWork is set, spawns one of the obstacle prefabs every spawnTime seconds at a random
 * height above this object and destroys each copy fifteen seconds later.
 */
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    [HideInInspector]
    public bool isWork;

    public float spawnTime = 2f;
    [Range(0.5f, 3f)]
    public float maxHieght = 2.5f;
    [Range(0.5f, 3f)]
    public float minHieght = 0.75f;

    public GameObject[] obstacles;
    /// <summary>
    /// Starts at 1.5, so with the default spawnTime of 2 the first obstacle appears about half a
    /// second after isWork turns on.
    /// </summary>
    [HideInInspector]
    private float timer = 1.5f;

    // Update is called once per frame
    void Update()
    {
        if (isWork)
        {
            if (timer > spawnTime)
            {
                Spawn();
                timer = 0;
            }
            timer += Time.deltaTime;
        }
        
    }

    private void Spawn()
    {
        // Integer Random.Range excludes its upper bound, so the index is 0, 1 or 2.
        var temp = Instantiate(obstacles[Random.Range(0, 3)]);
        temp.transform.position = transform.position + new Vector3(0, Random.Range(minHieght, maxHieght),0);
        Destroy(temp, 15);
    }
}
