/*
 * Moves the scene objects named "Player" and "IA" to a fixed local position and facing when a mini
 * game starts. Awake looks both up once by name, so both must exist and be active in the scene
 * when this component wakes.
 */
using UnityEngine;

public class CharactersToMiniGamePosition : MonoBehaviour
{
    /// <summary>
    /// Filled only in Awake by GameObject.Find, which returns active objects only.
    /// </summary>
    private GameObject player, ia;

    private void Awake()
    {
        player = GameObject.Find("Player");
        ia = GameObject.Find("IA");
    }

    /// <summary>
    /// Cases 0 to 4 all set both objects to local position (-2.5, 0, 0) and turn them 180 degrees
    /// about Y. Any other index leaves them where they are.
    /// </summary>
    public void MiniGames(int minigame)
    {
        switch (minigame)
        {
            case 0:
                // localPosition is relative to the parent, so the resulting world spot depends on
                // where each object is parented.
                player.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                player.transform.eulerAngles = new Vector3(0, 180, 0);
                ia.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                ia.transform.eulerAngles = new Vector3(0, 180, 0);
                break;

            case 1:
                player.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                player.transform.eulerAngles = new Vector3(0, 180, 0);
                ia.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                ia.transform.eulerAngles = new Vector3(0, 180, 0);
                break;

            case 2:
                player.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                player.transform.eulerAngles = new Vector3(0, 180, 0);
                ia.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                ia.transform.eulerAngles = new Vector3(0, 180, 0);
                break;

            case 3:
                player.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                player.transform.eulerAngles = new Vector3(0, 180, 0);
                ia.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                ia.transform.eulerAngles = new Vector3(0, 180, 0);
                break;

            case 4:
                player.transform.localPosition = new Vector3(-2.5f, 0, 0f);
                player.transform.eulerAngles = new Vector3(0, 180, 0);
                ia.transform.localPosition = new Vector3(-2.5f, 0f, 0f);
                ia.transform.eulerAngles = new Vector3(0, 180, 0);
                break;
        }
    }
}
