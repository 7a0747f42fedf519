/*
 * Spawns one house per call along a row. Each call picks a prefab for the biome, places it at the
 * running x, and then advances that x by the house's width plus a one-unit gap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class HousesSpawn : MonoBehaviour
{
    [SerializeField] private List<GameObject> blueBiomaHouses;
    [SerializeField] private List<GameObject> yellowBiomaHouses;
    [SerializeField] private List<GameObject> bothBiomaHouses;

    private Vector3 pos;
    private Vector3 sizeOfTheHouse = new Vector3(0, 0, 0);
    private GameObject instanceSlot;
    private const int SpaceBetweenHouses = 1;

    private Vector3 initialPos = new Vector3(-36, 3, 37.7f);

    public void ChooseeHouses(string bioma)
    {
        switch (bioma)
        {
            case BiomaDefinition.Blue:
                InsertHouses(IndexList(blueBiomaHouses));
                break;
            case BiomaDefinition.Yellow:
                InsertHouses(IndexList(yellowBiomaHouses));
                break;
            case BiomaDefinition.Both:
                InsertHouses(IndexList(bothBiomaHouses));
                break;
        }
    }

    private GameObject IndexList(List<GameObject> houses)
    {
        // One time in three, the house comes from the shared list whatever the biome.
        int indexlist = Random.Range(0, 3);
        // The index runs from 0 to 3, so every list needs at least four prefabs.
        int random = Random.Range(0, 4);
        if (indexlist == 2)
            return bothBiomaHouses[random];

        return houses[random];
    }

    private void InsertHouses(GameObject house)
    {
        pos = new Vector3(initialPos.x, initialPos.y, initialPos.z);

        instanceSlot = Instantiate(house, pos, Quaternion.identity, transform);

        // The width is read from the first child's MeshRenderer bounds, so each prefab needs a
        // mesh on that child.
        sizeOfTheHouse = instanceSlot.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size;
        initialPos.x += sizeOfTheHouse.x + SpaceBetweenHouses;
    }
}
