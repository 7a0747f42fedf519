using UnityEngine;

public class CarAndBusCollision : MonoBehaviour
{
    public void Audio(float volume)
    {
        GetComponent<AudioSource>().volume = volume;
    }
}
