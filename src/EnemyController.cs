/*
 * Holds a static handle to this object and references to world objects and prefabs. Start then
 * asks GameController to build the main world.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their Start.
    /// </summary>
    public static EnemyController ec;

    public GameObject dummy;
    public GameObject dummyBroken;
    public GameObject brain;
    public GameObject fridge, fridgeOpen;
    public GameObject sun, moon;
    public GameObject door, doorOpen;

    public GameObject soul;
    public GameObject bed;

    void Awake()
    {
        ec = this;
    }

    void Start()
    {
        // Runs in Start, after every Awake in the scene, so ec and the other singletons are set
        // before the world is built.
        GameController.gc.InitializeMainWorld();
    }

    void Update()
    {
    }
}
