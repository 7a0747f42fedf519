/*
 * Builds a backdrop for a board of a given length. It places one cloud per slot at 15-unit steps
 * in x, a bird below every second cloud and an end marker past the last cloud, then starts a
 * coroutine that spawns pairs of cars. Start must run before ReciveBoardSize, because it sets the
 * starting x and z and caches the collider bounds. posX is shared state, so SpawnCar works from
 * the x reached after the clouds.
 */
using Board.Paralax;
using System.Collections;
using UnityEngine;
using _Scripts.Singleton;

public class CloudSpawn : MonoBehaviour
{
    [SerializeField] private GameObject cloud;
    private Vector3 pos;
    private int posX;
    private float posY;
    private int posZ;
    [SerializeField] private BoxCollider initialPos;
    private const float PosYMin = 3.5f;
    private const int PosYMax = 29;
    private Vector3 position;
    private Bounds bounds;
    [SerializeField] private GameObject final;
    [SerializeField] private GameObject car;
    [SerializeField] private GameObject carParent;
    [SerializeField] private GameObject bird;

    private void Start()
    {
        posX = -30;
        posZ = 120;
        position = initialPos.transform.position;
        bounds = initialPos.bounds;
    }

    public void ReciveBoardSize(int boardSize)
    {
        for (int i = 0; i < boardSize; i++)
        {
            // The height is random within the collider's vertical extent. For example, a center y
            // of 10 and a height of 6 give a y between 7 and 13.
            posY = Random.Range(initialPos.transform.position.y - bounds.size.y / 2, position.y + bounds.size.y / 2);
            pos = new Vector3(posX, posY, posZ);
            // Clouds on even slots are turned 180 degrees in y, so neighbouring clouds face
            // opposite ways.
            Vector3 rotation = i % 2 == 0 ?  new Vector3(-6, 180, 0): new Vector3(-6, 0, 0) ;

            GameObject go = Instantiate(cloud, pos, Quaternion.identity, transform);
            if (i % 2 == 0)
            {
                Vector3 birdPos = new Vector3(pos.x, pos.y - 30, pos.z + 5);
                Instantiate(bird, birdPos, Quaternion.identity, transform);
            }

            go.transform.eulerAngles = rotation;
            
            posX += 15;
        }
        // With boardSize 10, posX ends at -30 + 150 = 120, so this marker sits at x 170, y 70.
        Instantiate(final, new Vector3(posX + 50, 70, posZ), Quaternion.identity, transform);
        
        StartCoroutine(SpawnCar());
    }

    public IEnumerator SpawnCar()
    {
        Vector3 aux = ParalaxController.Instance.finalPosCars.position;
        // The shared end point for cars is moved to 30 units short of the final x.
        aux = new Vector3(posX - 30, aux.y, aux.z);
        ParalaxController.Instance.finalPosCars.position = aux;
        Instantiate(final, new Vector3(posX, aux.y, aux.z), Quaternion.identity);
        Instantiate(final, new Vector3(ParalaxController.Instance.initialPosCars.position.x - 25, aux.y, aux.z),
            Quaternion.identity, carParent.transform);
        for (int i = 0; i < 4; i++)
        {
            Vector3 initial = ParalaxController.Instance.initialPosCars.position;
            Vector3 physcialInitPos = new Vector3(initial.x, initial.y, initial.z);
            Vector3 final = ParalaxController.Instance.finalPosCars.position;
            Vector3 physcialFinalPos = new Vector3(final.x, final.y, final.z);
            
            GameObject goInitial = Instantiate(car, physcialInitPos, Quaternion.identity, carParent.transform);
            GameObject goFinal = Instantiate(car, physcialFinalPos, Quaternion.identity, carParent.transform);
            goInitial.transform.rotation = Quaternion.Euler(0f, 90, 0);
            // The car at the end point gets its Sine speed negated and is turned to face the
            // opposite way from the car at the start point.
            goFinal.GetComponent<Sine>().speed *= -1;
            goFinal.GetComponent<Sine>().rightCar = true;
            goFinal.transform.rotation = Quaternion.Euler(0f, -90, 0);
            // Four pairs are spawned, four seconds apart.
            yield return new WaitForSeconds(4);
        }
    }
}
