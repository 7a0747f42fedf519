/*
 * Turns a character in 60-degree steps from two buttons, tweening to an accumulated Y angle. Both
 * buttons start half transparent and become opaque when pressed.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterRotation : MonoBehaviour
{
    [SerializeField] private Button rotDirButton;
    [SerializeField] private Button rotEsqButton;

    [SerializeField] private GameObject character;

    [SerializeField] private Image imageDirButton;
    [SerializeField] private Image imageEsqButton;

    private int currentDir = 0;

    private void Awake()
    {
        rotDirButton.onClick.AddListener(() => Rot(-60));
        rotEsqButton.onClick.AddListener(() => Rot(60));

        imageDirButton.color = new Color32(235, 127, 15, 150);
        imageEsqButton.color = new Color32(235, 127, 15, 150);
    }

    private void Rot(int dir)
    {
        // Image usada para troca de cor do botão
        Image image = dir == -60 ? imageDirButton : imageEsqButton;
        image.color = new Color32(235, 127, 15, 255);

        currentDir += dir;

        // Past a full turn either way, the total restarts at one step. For example, 360 plus 60
        // becomes 60, which is the same heading as 420.
        if (currentDir > 360 || currentDir < -360)
        {
            currentDir = 0;
            currentDir += dir;
        }

        character.transform.DORotate(new Vector3(0, currentDir, 0), 0.5f);
    }
}
