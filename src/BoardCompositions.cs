/*
 * Picks a random scenery prefab for the given biome and semaphore flag, then spawns it as a child
 * of this object at the given x. ChooseeComposition stores the position in a field that
 * InsertHouses later reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardCompositions : MonoBehaviour
{
    [SerializeField] private List<GameObject> blueBioma;
    [SerializeField] private List<GameObject> yellowBioma;
    [SerializeField] private List<GameObject> bothBioma;
    
    [SerializeField] private List<GameObject> semaphoresBlueBioma;
    [SerializeField] private List<GameObject> semaphoresBothBioma;
    private Vector3 pos;

    private List<GameObject> listAux;
    private int randomIndex;

    private bool semaphore;

    public void ChooseeComposition(string bioma, bool semaphoreState, Vector3 local)
    {
        semaphore = semaphoreState;
        pos = local;

        // This is 0 or 1, because the int overload of Random.Range excludes its upper bound, so
        // each branch below has even odds.
        int random = Random.Range(0, 2);
        switch (bioma)
        {
            // With a semaphore, Blue uses semaphoresBlueBioma half the time. Otherwise the break
            // is skipped and control reaches semaphoresBothBioma after the if/else.
            case BiomaDefinition.Blue:
                if(semaphore == true){
                    if(random == 0){
                        listAux = semaphoresBlueBioma;

                        break;
                    }
                }
                else{
                    if(random == 0){
                        listAux = blueBioma;
                        break;
                    }
                    listAux = bothBioma;
                    break;
                }
                listAux = semaphoresBothBioma;

                break;
            
            case BiomaDefinition.Yellow:
                // With a semaphore, Yellow always uses semaphoresBothBioma. Without one, it picks
                // yellowBioma or bothBioma with even odds.
                if(semaphore == true){
                    listAux = semaphoresBothBioma;
                }
                else{
                    if(random == 0){
                        listAux = yellowBioma;
                        break;
                    }
                    listAux = bothBioma;
                }

                break;
            // Any other bioma string matches no case and leaves listAux as the previous call set
            // it.
            case BiomaDefinition.Both:
                listAux = bothBioma;
                break;
        }

        InsertHouses(listAux[Random.Range(0, listAux.Count)]);
    }

    private void InsertHouses(GameObject house)
    {
        // Only x comes from the stored position; y is fixed at -0.2 and z at 0.
        Vector3 initialPos = new Vector3(pos.x, -0.2f, 0);

        Instantiate(house, initialPos, Quaternion.identity, transform);
    }
}
