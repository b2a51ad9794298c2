/*
 * Persists across scenes and starts ElementManager and Price on Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        ElementManager.Init();
        Price.Init();
    }
}
