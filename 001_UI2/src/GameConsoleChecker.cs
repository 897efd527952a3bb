/*
 * Deactivates its own GameObject as soon as the component starts.
 */
using UnityEngine;
using Logger;

public class GameConsoleChecker : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }
}
