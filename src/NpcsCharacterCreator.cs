/*
 * Gives a character a random look. Start picks one entry from each part list and activates only
 * that object. It sets skin tone and clothes colours by shifting main-texture offsets. If the
 * object has no Npc component, it draws a random NpcType and passes it to destination. The Old1,
 * Old2 and Blind types then turn on one accessory each.
 */
using System.Collections.Generic;
using _Scripts.MiniGames._3.NPC;
using MiniGames._3.NPC;
using UnityEngine;

public class NpcsCharacterCreator : MonoBehaviour
{
    /// <summary>
    /// Looked up in Start. When it is absent the type is randomised; when present, tipo keeps the
    /// value it already has.
    /// </summary>
    private Npc type;
    [SerializeField] private Renderer skinTone;
    [SerializeField] private List<GameObject> hair;
    [SerializeField] private List<GameObject> clothTop;
    [SerializeField] private List<GameObject> clothBottom;
    [SerializeField] private List<GameObject> foot;
    [SerializeField] private List<Sprite> eyes;
    [SerializeField] private List<Sprite> eyeBrowns;

    /// <summary>
    /// EyesSelection chooses between these two sprites from the parity of the eye index.
    /// </summary>
    [SerializeField] private Sprite eyeCloseM;
    [SerializeField] private Sprite eyeCloseF;

    /// <summary>
    /// These materials are changed directly, not per renderer, so every renderer sharing them shows
    /// the latest choice.
    /// </summary>
    [SerializeField] private Material eyebrow;
    [SerializeField] private Material eyeOpen;
    [SerializeField] private Material eyeClose;

    [SerializeField] private List<Renderer> hairColor;
    [SerializeField] private List<Renderer> clothes_Top_Renderer;
    [SerializeField] private List<Renderer> clothes_Bottom_Renderer;
    [SerializeField] private List<Renderer> clothes_Foot_Renderer;

    /// <summary>
    /// Index 0 is used for Old1, 1 for Old2 and 2 for Blind, so the list needs three entries for
    /// those types.
    /// </summary>
    [SerializeField] private List<GameObject> accessoriesOldAndblind;

    private bool withCape, withGlasses, withDress, withOveralls;

    public NpcType tipo;

    public NpcDestination destination;

    private void Start()
    {
        type = GetComponent<Npc>();
        Create();

        SetColors();

        // destination must be assigned here, since SetType is called on it without a check.
        if (type == null)
        {
            tipo = BoardController.Misc.RandomEnumValues.RandomEnumValue<NpcType>();
            destination.SetType(tipo);
        }

        // The early returns make sure at most one accessory is switched on.
        if (tipo == NpcType.Old1)
        {
            SetNpcOld(0);
            return;
        }

        if (tipo == NpcType.Old2)
        {
            SetNpcOld(1);
            return;
        }

        if (tipo == NpcType.Blind) SetNpcOld(2);
    }

    private void SetNpcOld(int bengala)
    {
        accessoriesOldAndblind[bengala].SetActive(true);
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so each pick is a valid index as long as
    /// the list has at least one entry.
    /// </summary>
    public void Create()
    {
        SkinToneSelection(SetSkinToneRandom());
        HairSelection(Random.Range(0, hair.Count));
        EyesSelection(Random.Range(0, eyes.Count));
        EyebrownSelection(Random.Range(0, eyeBrowns.Count));
        ClothTopSelection(Random.Range(0, clothTop.Count));
        ClothBottomSelection(Random.Range(0, clothBottom.Count));
        FootSelection(Random.Range(0, foot.Count));
    }

    public void SetColors()
    {
        // Top, bottom and feet each get an independent colour index from 0 to 7.
        ClothTopColorSelection(SetCaracterColorsRandom());
        ClothBottomColorSelection(SetCaracterColorsRandom());
        FootColorSelection(SetCaracterColorsRandom());
    }

    /// <summary>
    /// Gives 0 to 4, matching the five cases of SkinToneSelection.
    /// </summary>
    int SetSkinToneRandom()
    {
        return Random.Range(0, 5);
    }

    int SetCaracterColorsRandom()
    {
        return Random.Range(0, 8);
    }

    int SetHairColorRandom()
    {
        return Random.Range(0, 4);
    }

    /// <summary>
    /// Picks a tone by sliding the skin texture horizontally. Index 0 maps to 0.2, 1 to -0.4, 2 to
    /// 0, 3 to -0.2 and 4 to 0.4; any other index gives 0. For example, index 3 shifts the texture
    /// by -0.2 on x.
    /// </summary>
    public void SkinToneSelection(int index)
    {
        var teste = 0f;

        switch (index)
        {
            case 1:
                teste = -0.4f;
                break;
            case 3:
                teste = -0.2f;
                break;
            case 2:
                teste = 0f;
                break;
            case 0:
                teste = 0.2f;
                break;
            case 4:
                teste = 0.4f;
                break;
        }

        // Renderer.material gives this renderer its own material instance, so unlike the eye and
        // eyebrow materials only this character is affected.
        skinTone.material.SetTextureOffset("_MainTex", new Vector2(teste, 0));
    }

    public void HairSelection(int index)
    {
        foreach (var t in hair)
        {
            t.SetActive(false);
        }

        hair[index].SetActive(true);
    }

    /// <summary>
    /// The open-eye texture comes from eyes[index]. Odd indices 1, 3, 5 and 7 get the eyeCloseF
    /// closed texture, and every other index gets eyeCloseM.
    /// </summary>
    public void EyesSelection(int index)
    {
        eyeOpen.SetTexture("_MainTex", eyes[index].texture);

        switch (index)
        {
            case 1:
            case 3:
            case 5:
            case 7:
                eyeClose.SetTexture("_MainTex", eyeCloseF.texture);
                break;
            default:
                eyeClose.SetTexture("_MainTex", eyeCloseM.texture);
                break;
        }
    }

    public void EyebrownSelection(int index)
    {
        eyebrow.SetTexture("_MainTex", eyeBrowns[index].texture);
    }

    public void ClothTopSelection(int index)
    {
        foreach (var t in clothTop)
        {
            t.SetActive(false);
        }

        clothTop[index].SetActive(true);
    }

    public void ClothBottomSelection(int index)
    {
        foreach (var t in clothBottom)
        {
            t.SetActive(false);
        }

        clothBottom[index].SetActive(true);
    }

    public void FootSelection(int index)
    {
        foreach (var t in foot)
        {
            t.SetActive(false);
        }

        foot[index].SetActive(true);
    }

    /// <summary>
    /// Steps the hair texture 0.25 along x per index, from 0 to 0.75, and then sets the eyebrow
    /// colour from the same index so both match. An index outside 0 to 3 gives offset 0 and leaves
    /// the eyebrow colour unchanged.
    /// </summary>
    public void HairColorSelection(int index)
    {
        var teste = 0f;

        switch (index)
        {
            case 0:
                teste = 0f;
                break;
            case 1:
                teste = 0.25f;
                break;
            case 2:
                teste = 0.5f;
                break;
            case 3:
                teste = 0.75f;
                break;
        }

        SetClothesColor(hairColor, new Vector2(teste, 0));

        EyebrownColorSelction(index);
    }

    void EyebrownColorSelction(int index)
    {
        switch (index)
        {
            case 0:
                eyebrow.color = new Color32(78, 47, 34, 255);
                break;
            case 1:
                eyebrow.color = new Color32(31, 30, 45, 255);
                break;
            case 2:
                eyebrow.color = new Color32(93, 37, 30, 255);
                break;
            case 3:
                eyebrow.color = new Color32(224, 152, 30, 255);
                break;
        }
    }

    /// <summary>
    /// Shifts the first material of each listed renderer to the given offset. Renderer.materials
    /// returns that renderer's own instances, so the change stays on this character.
    /// </summary>
    public void SetClothesColor(List<Renderer> renderer, Vector2 colorsValues)
    {
        for (var i = 0; i < renderer.Count; i++)
        {
            var mat = renderer[i].materials[0];
            mat.SetTextureOffset("_MainTex", colorsValues);
            renderer[i].materials[0] = mat;
        }
    }


    /// <summary>
    /// Maps eight indices onto two rows of the clothes texture. Indices 0 to 3 use y 0 with x 0,
    /// 0.25, 0.5 and 0.75. Indices 4 to 7 use y 0.6 with x 0.25, 1, 0.5 and 0.75. For example,
    /// index 5 gives (1, 0.6). Any other index gives (0, 0).
    /// </summary>
    public void ClothTopColorSelection(int index)
    {
        var teste = 0f;
        var teste2 = 0f;

        switch (index)
        {
            case 0:
                teste = 0f;
                teste2 = 0f;
                break;
            case 1:
                teste = 0.25f;
                teste2 = 0f;
                break;
            case 2:
                teste = 0.5f;
                teste2 = 0f;
                break;
            case 3:
                teste = 0.75f;
                teste2 = 0f;
                break;
            case 4:
                teste = 0.25f;
                teste2 = 0.6f;
                break;
            case 5:
                teste = 1f;
                teste2 = 0.6f;
                break;
            case 6:
                teste = 0.5f;
                teste2 = 0.6f;
                break;
            case 7:
                teste = 0.75f;
                teste2 = 0.6f;
                break;
        }

        SetClothesColor(clothes_Top_Renderer, new Vector2(teste, teste2));
    }

    /// <summary>
    /// Uses the same index-to-offset table as ClothTopColorSelection.
    /// </summary>
    public void ClothBottomColorSelection(int index)
    {
        var teste = 0f;
        var teste2 = 0f;

        switch (index)
        {
            case 0:
                teste = 0f;
                teste2 = 0f;
                break;
            case 1:
                teste = 0.25f;
                teste2 = 0f;
                break;
            case 2:
                teste = 0.5f;
                teste2 = 0f;
                break;
            case 3:
                teste = 0.75f;
                teste2 = 0f;
                break;
            case 4:
                teste = 0.25f;
                teste2 = 0.6f;
                break;
            case 5:
                teste = 1f;
                teste2 = 0.6f;
                break;
            case 6:
                teste = 0.5f;
                teste2 = 0.6f;
                break;
            case 7:
                teste = 0.75f;
                teste2 = 0.6f;
                break;
        }

        SetClothesColor(clothes_Bottom_Renderer, new Vector2(teste, teste2));
    }

    /// <summary>
    /// Uses the same index-to-offset table as ClothTopColorSelection.
    /// </summary>
    public void FootColorSelection(int index)
    {
        var teste = 0f;
        var teste2 = 0f;

        switch (index)
        {
            case 0:
                teste = 0f;
                teste2 = 0f;
                break;
            case 1:
                teste = 0.25f;
                teste2 = 0f;
                break;
            case 2:
                teste = 0.5f;
                teste2 = 0f;
                break;
            case 3:
                teste = 0.75f;
                teste2 = 0f;
                break;
            case 4:
                teste = 0.25f;
                teste2 = 0.6f;
                break;
            case 5:
                teste = 1f;
                teste2 = 0.6f;
                break;
            case 6:
                teste = 0.5f;
                teste2 = 0.6f;
                break;
            case 7:
                teste = 0.75f;
                teste2 = 0.6f;
                break;
        }

        SetClothesColor(clothes_Foot_Renderer, new Vector2(teste, teste2));
    }
}
