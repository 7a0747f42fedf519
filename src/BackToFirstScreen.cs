/*
 * Slides a button and a second object up into their editor-placed positions, and the button's
 * click opens the back-to-initial-screen popup. Awake records both targets and drops each 500
 * units below them, and ShowButton, which CamerasController calls at the end of its camera
 * sequence, tweens them back up.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BackToFirstScreen : MonoBehaviour
{
    [SerializeField] private Button showPopUp;
    [SerializeField] private GameObject bhtrans;
    private Vector3 finalPos, finalPos2;

    private void Awake()
    {
        showPopUp.onClick.AddListener(ShowPopUp);
        finalPos = showPopUp.transform.position;
        finalPos2 = bhtrans.transform.position;

        // Only Y is offset, so ShowButton can restore each object with a plain DOMoveY to the
        // recorded height.
        showPopUp.transform.position = new Vector3(finalPos.x, finalPos.y - 500, finalPos.z);
        bhtrans.transform.position = new Vector3(finalPos2.x, finalPos2.y - 500, finalPos2.z);
    }

    public void ShowButton()
    {
        showPopUp.transform.DOMoveY(finalPos.y, 2f).SetEase(Ease.OutBack);
        bhtrans.transform.DOMoveY(finalPos2.y, 2f).SetEase(Ease.OutBack);
    }

    public void ShowPopUp()
    {
        Zenbedor.UI.Manager.Instance.GetEntity<Zenbedor.UI.BackToInitialScreenPopUp>().Show();
    }
}
