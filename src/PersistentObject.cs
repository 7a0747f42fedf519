/*
 * Keeps the first instance alive across scene loads and destroys any later copy in Awake. Clearing
 * the static field on destroy lets a new copy take over.
 */
using UnityEngine;

public class PersistentObject : MonoBehaviour
{
    private static PersistentObject instance;

    private void Awake()
    { //Make Permanent
        if (instance) {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }
}
