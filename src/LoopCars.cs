/*
 * Moves a vehicle along the x axis in a loop and makes it obey a semaphore. Each frame it advances
 * at its speed while it is allowed to ride. Hitting the FinalCol trigger sends it back to its
 * start with a new look and speed. Inside a Semaphore trigger it asks MiniGame1Manager whether its
 * semaphore index is open and stops if so. CrossingLine tells the manager whether the vehicle is
 * over a crosswalk.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class LoopCars : MonoBehaviour
{
    [SerializeField] private bool dir;
    [SerializeField] private int indexSemaphore;

    private bool crossingLine;
    public bool CrossingLine
    {
        get => crossingLine;
        set => crossingLine = value;
    }

    private UnityEngine.Vector3 pos;
    private AudioSource audioSource;
    private bool canRide;
    private bool carStop;
    /// <summary>
    /// Base speed is 22 units per second; it is scaled down at spawn and on each loop depending on
    /// CarAndBus.
    /// </summary>
    private float speed = 22f;
    private const float initialSpeed = 22f;
    private UnityEngine.Vector3 initialPos;
    Vector2[] carColors = {new Vector2(.4f, .1f), new Vector2(.6f, .44f), new Vector2(.8f, 0f), new Vector2(1f, 0f), new Vector2(1.2f,0f)};
    [SerializeField]private Renderer meshRender;
    [SerializeField] private GameObject bus, car;
    [SerializeField] private MiniGames._0.CarAndBus carAndBus;

   

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        initialPos = transform.position;
        
        carAndBus.SetCarColor();

        // When SetBusOrCarEnable returns true, speed becomes 22 × 0.8 = 17.6; otherwise it stays
        // at 22.
        if (carAndBus.SetBusOrCarEnable())
        {
            speed *= .8f;
        }
        else
        {
            speed = initialSpeed;
        }
    }

    void Start()
    {
        canRide = true;
    }

    void Update()
    {
        // canRide is false until Start runs, while a semaphore holds the car, and after
        // SetBool(false).
        if (!canRide) return;
        
        if (dir)
        {
            // Movement is scaled by Time.deltaTime, so at speed 22 and 60 fps the car moves about
            // 0.37 units per frame.
            transform.position += UnityEngine.Vector3.right * (speed * Time.deltaTime);
        }
        else
        {
            transform.position += UnityEngine.Vector3.left * (speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("FinalCol"))
        {
            canRide = false;
            // The car jumps back to the position it had in Awake, so each loop restarts from the
            // same point.
            transform.position = initialPos;
            canRide = true;
            carAndBus.SetCarColor();
            if (carAndBus.SetBusOrCarEnable())
            {
                // On loop a bus runs at 75% of the base speed, a car at the base speed of 22.
                speed = initialSpeed * .75f;
            }
            else
            {
                speed = initialSpeed;
            }
        }

        // OnTriggerStay sets carStop while the light holds the car, and it is cleared 0.5 s after
        // leaving a crosswalk. So the glide only starts on a semaphore trigger entered in between.
        if (other.CompareTag("Semaphore") && carStop)
        {
            StartCoroutine(StopCar());
        }
    }

    /// <summary>
    /// While inside the semaphore trigger the car stops whenever its light is open for crossing,
    /// and while stopped its engine sound is muted.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Semaphore"))
        {
            canRide = !((MiniGame1Manager)MiniGame1Manager.Instance).CompareSemaphore(indexSemaphore);
            // carStop keeps the held state for OnTriggerEnter; the engine sound is turned back on
            // only through SetBool.
            carStop = !canRide;
            pos = transform.position;
            if (!canRide) audioSource.enabled = false;
        }

        if (other.CompareTag("CrossWalk"))
        {
            CrossingLine = true;
        }
    }

    IEnumerator StopCar()
    {
        float t = 0f;
        float rate = 5f;
        // The car glides 8.5 units past the position recorded in OnTriggerStay, in its driving
        // direction.
        float finalPos = 0f;
        
        if (dir) finalPos = pos.x + 8.5f;

        else finalPos = pos.x - 8.5f;

        while (true)
        {
            // Each frame covers rate × deltaTime of the remaining distance, about 8% at 60 fps.
            // The glide therefore slows as it nears the target and ends within 0.5 units of it.
            t = rate * Time.deltaTime;
            gameObject.transform.position = UnityEngine.Vector3.Lerp(transform.position, new UnityEngine.Vector3(finalPos, transform.position.y, transform.position.z), t);
            
            if (Mathf.Abs(transform.position.x - finalPos) <= 0.5f)
            {
                break;
            }

            yield return null;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("CrossWalk"))
        {
            StartCoroutine(WaitToSetBool());
        }
    }

    IEnumerator WaitToSetBool()
    {
        // The half-second delay keeps CrossingLine true for a moment after the car has left the
        // crosswalk.
        yield return new WaitForSeconds(.5f);
        CrossingLine = false;
        carStop = false;
    }

    public void SetBool(bool state)
    {
        canRide = state;
        if (canRide) audioSource.enabled = true;
    }
}
