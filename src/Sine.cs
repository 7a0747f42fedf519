/*
 * Moves an object along axisToMove at speed units per second while adding a bounce on each axis
 * from Mathf.PingPong. ResetPos rolls a random amplitude per axis from range. The object can
 * optionally get a random scale, a delayed bird animation trigger, and a new car via CarAndBus. On
 * entering a trigger tagged "Paralax", it hands itself to ParalaxController's Instantiates
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Board.Paralax;
using MiniGames._0;
using _Scripts.Singleton;
using UnityEngine;

public class Sine : MonoBehaviour
{
    public float speed = 13;
    public bool bird;

    [Header("For sine")] [SerializeField] private Vector3 range;
    private Vector3 magnitude;
    private float x, y, z;
    private Vector3 pos;
    [SerializeField] private bool setSizeRandom;
    public float scaleMin = 1f;
    public float scaleMax = 2.4f;

    [Header("For move")] [SerializeField] private Vector3 axisToMove;
    [HideInInspector] public bool stopMove;
    public bool isCar;

    private Vector3 newRange;
    public bool rightCar;

    void Awake()
    {
        // Each axis's amplitude is the rolled newRange value times that axis's share of range's
        // direction. For example, range (3, 4, 0) gives magnitude (0.6, 0.8, 0), so a roll of 3 on
        // x bounces up to 1.8.
        magnitude = range.normalized;

        if (setSizeRandom)
        {
            transform.localScale *= Random.Range(scaleMin, scaleMax);
        }
    }
        
    public void Start()
    {
        ResetPos();

        if (bird)
        {
            var rand = Random.Range(0.1f, 5f);
            StartCoroutine(StartAnim(rand));
        }
    }

    private IEnumerator StartAnim(float time)
    {
        yield return new WaitForSeconds(time);
        // Bird objects need an Animator with a "Play" trigger. The random 0.1 to 5 second delay
        // keeps birds out of step.
        GetComponent<Animator>().SetTrigger("Play");
    }

    public void ResetPos()
    {
        newRange = new Vector3(Random.Range(-range.x, range.x), Random.Range(-range.y, range.y),
            Random.Range(-range.z, range.z));
        pos = transform.position;
        // Clearing stopMove lets a reused object move again after a reset.
        stopMove = false;
        
        if (isCar)
        {
            GetComponent<CarAndBus>().RandomCar();
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (stopMove) return;

        // Max keeps each offset at zero or above.
        var x = Mathf.Max(Mathf.PingPong(Time.time, newRange.x * magnitude.x), 0);
        var y = Mathf.Max(Mathf.PingPong(Time.time, newRange.y * magnitude.y), 0);
        var z = Mathf.Max(Mathf.PingPong(Time.time, newRange.z * magnitude.z), 0);

        // The bounce is added to pos rather than accumulated, so only pos advances along
        // axisToMove and the bounce does not drift.
        transform.position = pos + new Vector3(x, y, z);
        pos += axisToMove * (speed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Paralax")) return;
        StartCoroutine(_Scripts.Singleton.MonoSingleton<ParalaxController>.Instance.Instantiates(this));
    }
}
