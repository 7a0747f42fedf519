/*
 * Passes Call on to the referenced CarAndBus's RandomCar.
 */
using MiniGames._0;
using UnityEngine;

public class CallAnimationAgain : MonoBehaviour
{
    [SerializeField] private CarAndBus carAndBus;

    public void Call()
    {
        carAndBus.RandomCar();
    }
}
