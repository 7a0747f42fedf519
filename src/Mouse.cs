/*
 * Moves this object to wherever the mouse ray hits the chosen layers. After StartMiniGame has been
 * called, each left click spawns the click prefab there, unless the UI is paused.
 */
using Zenbedor.UI;
using UnityEngine;

public class Mouse : MonoBehaviour
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private LayerMask _layerMask;
    [SerializeField] private GameObject click;
    private const float  WaitAnimEnd = 0.29f;
    

    private bool apresentationEnd;

    private void Awake()
    {
        apresentationEnd = false;
    }
    
    public void StartMiniGame()
    {
        apresentationEnd = true;
    }

    void Update()
    {
        var raycast= mainCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(raycast, out var result, float.MaxValue, _layerMask))
        {
            transform.position = result.point;
        }
        
        if(apresentationEnd && !Manager.Instance.Paused && Input.GetMouseButtonDown(0))
        {
            // The prefab spawns only when the ray hits those layers, so clicks outside them create
            // nothing.
            if (Physics.Raycast(raycast, out var hitInfo, float.MaxValue, _layerMask))
            {
                Instantiate(click, transform.position, Quaternion.identity);
            }
        }
    }
}
