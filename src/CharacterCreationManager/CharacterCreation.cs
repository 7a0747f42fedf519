/*
 * Drives a character customiser. Each body part or garment is chosen by an index, which either
 * toggles GameObjects, swaps eye and eyebrow textures, or shifts a material's main-texture offset
 * to pick a skin tone or a colour. Two copies of every choice are kept: the Last* values follow
 * what is on screen, while the Save* values and With* flags hold the committed character.
 * SaveCharacter writes that committed character through SaveSystem, and LoadCharacter reads it
 * back or builds a random one. The *Selection methods serve live edits, playing animations and
 * updating CharacterCreatorScreen buttons, while the *Save methods only redraw a stored choice.
 * OnDiscardChanges copies the committed values back and redraws, and the To* methods move the
 * camera between edit screens.
 */
using System.Collections;
using System.Collections.Generic;
using CameraController;
using PlayerAnimations;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CharacterCreationManager
{
    /// <summary>
    /// Máquina de estado de Criação de Personagem, onde suas informações podem ser accessadas e alteradas em qualquer lugar utilizando
    /// CharacterCreation.Instance...
    /// </summary>
    public class CharacterCreation : MonoBehaviour
    {
        #region Variables
        /// <summary>
        /// Cached scene instance returned by Instance; OnDestroy clears it so a later access
        /// searches the scene again.
        /// </summary>
        private static CharacterCreation instance;
        /// <summary>
        /// Receives SetAnimation calls when a top, bottom, foot or cape choice changes, but not
        /// while a character is being loaded or discarded.
        /// </summary>
        [SerializeField] private AnimatorManagerBase playerAnimationsManager;

        #region Sprites

        /// <summary>
        /// The main-texture x offset of this renderer's material selects the skin tone;
        /// SkinToneSelection holds the index-to-offset table.
        /// </summary>
        [SerializeField] private Renderer skinTone;
        /// <summary>
        /// The hair, top, bottom, foot and accessory lists hold one GameObject per option, and a
        /// choice is shown by activating the entry at its index. clothTop needs at least five
        /// entries, since slots 3 and 4 are compared on every top change.
        /// </summary>
        [SerializeField] private List<GameObject> hair;
        [SerializeField] private List<GameObject> clothTop;
        [SerializeField] private List<GameObject> clothBottom;
        [SerializeField] private List<GameObject> foot;
        [SerializeField] private List<GameObject> accessories;
        /// <summary>
        /// Sprites whose textures are copied by index into the eyeOpen and eyebrow materials.
        /// </summary>
        [SerializeField] private List<Sprite> eyes;
        [SerializeField] private List<Sprite> eyeBrowns;
        /// <summary>
        /// Closed-eye textures: eyeCloseF is used for eye indexes 1, 3, 5 and 7, and eyeCloseM for
        /// every other index.
        /// </summary>
        [SerializeField] private Sprite eyeCloseM;
        [SerializeField] private Sprite eyeCloseF;
        /// <summary>
        /// These are material references edited in place, so every renderer sharing one of them
        /// shows the change.
        /// </summary>
        [SerializeField] private Material eyebrow;
        [SerializeField] private Material eyeOpen;
        [SerializeField] private Material eyeClose;

        #region Renderers

        /// <summary>
        /// SetClothesColor shifts the first material of every renderer in one of these lists
        /// together, so all meshes of one garment take the same colour.
        /// </summary>
        [SerializeField] private List<Renderer> hairColor;
        [SerializeField] private List<Renderer> clothes_Top_Renderer;
        [SerializeField] private List<Renderer> clothes_Bottom_Renderer;
        [SerializeField] private List<Renderer> clothes_Foot_Renderer;
        [SerializeField] private List<Renderer> clothes_Cape_Renderer;
        [SerializeField] private List<Renderer> clothes_Glasses_Renderer;
        #endregion

        #endregion

        #region Index
        /// <summary>
        /// Objects whose direct children lose their outline and are briefly toggled off and on by
        /// WorkOutline after loading.
        /// </summary>
        [SerializeField] private List<GameObject> objsToDisable;
        //Last colors
        private int lastIndexSkinTone, lastIndexHair, lastIndexEyes, lastIndexEyebrowns, lastIndexClothTop, lastIndexClothBottom,
            lastIndexFoot, lastIndexHairColor, lastIndexClothTopColor, lastIndexClothBottomColor, lastIndexFootColor, lastIndexCapeColor, lastIndexGlassesColor, lastIndexCreation, nextIndexCreation;
        //Booleans para para sistema de slices
        private bool lastBoolwithCape, lastBoolwithGlasses, lastBoolWithDress, lastBoolWithOverwalls;
        /// <summary>
        /// Committed cape and glasses flags, copied from the Last* flags by SaveCharacter and
        /// restored from by OnDiscardChanges.
        /// </summary>
        private bool withCape, withGlasses;

        //Save colors
        private int saveIndexSkinTone, saveIndexHair, saveIndexEyes, saveIndexEyebrown, saveIndexClothTop, saveIndexClothBottom,
            saveIndexFoot, saveIndexHairColor, saveIndexClothTopColor, saveIndexClothBottomColor, saveIndexFootColor, saveIndexCapeColor, saveIndexGlassesColor;

        private bool firtsRandomCharacter;
        /// <summary>
        /// True only while OnDiscardChanges redraws; the selection methods skip their animations
        /// while it is set.
        /// </summary>
        private bool discardChanges;
        /// <summary>
        /// Lets ToSkinTone skip its camera move once after OnEnable or CharacterEnable.
        /// </summary>
        private bool firstEntry;
        /// <summary>
        /// Committed dress and overalls flags. A dress is top 4 and overalls are top 3, and both
        /// hide every bottom.
        /// </summary>
        private bool withDress;
        private bool withOveralls;
        /// <summary>
        /// Set by ToEyes and the colour-screen methods, so the next parent screen that is entered
        /// skips its camera move once.
        /// </summary>
        private bool cameFromColorSelection;
        /// <summary>
        /// True while LoadCharacter applies a loaded or random character, which keeps the selection
        /// methods from playing animations.
        /// </summary>
        private bool firstCharacterSet;

        /// <summary>
        /// Number of accessories currently shown, from 0 to 2. When it reaches 0, the accessory
        /// buttons are reset.
        /// </summary>
        private int countAccessoriesActive;
        /// <summary>
        /// haveCharacter is read from the save data, set by SaveCharacter and cleared for a random
        /// character.
        /// </summary>
        private bool haveCharacter, haveAccessories;
        /// <summary>
        /// Gate for most calls into CharacterCreatorScreen, which run only when it is 2 or more.
        /// OnEnable and CharacterEnable add 1, and SaveCharacter and OnDiscardChanges reset it to
        /// 1. Starting from 0, the first OnEnable leaves it at 1, so the delayed first load does
        /// not touch the buttons.
        /// </summary>
        private int countToCallAnotherScript;
        #endregion

        #region PublicVariables

        /// <summary>
        /// Found lazily with FindObjectOfType on first use or after OnDestroy; the result is null
        /// when no such component is in the scene.
        /// </summary>
        public static CharacterCreation Instance
        {
            get
            {
                // Unity's object truth test is used here, so a destroyed component that is still
                // referenced also triggers a new search.
                if (!instance)
                {
                    instance = FindObjectOfType<CharacterCreation>();
                }

                return instance;
            }
        }

        /// <summary>
        /// Plain accessors with no checks. Indexes stored through them are later used as list
        /// indexes or switch cases without range checks.
        /// </summary>
        public bool LastBoolwithCape { get => lastBoolwithCape; set => lastBoolwithCape = value; }
        public bool LastBoolwithGlasses { get => lastBoolwithGlasses; set => lastBoolwithGlasses = value; }
        public bool LastBoolWithDress { get => lastBoolWithDress; set => lastBoolWithDress = value; }
        public bool LastBoolWithOverwalls { get => lastBoolWithOverwalls; set => lastBoolWithOverwalls = value; }
        public bool FirstEntry { get => firstEntry; set => firstEntry = value; }
        public bool HaveCharacter { get => haveCharacter; set => haveCharacter = value; }

        //Last colors
        public int LastIndexSkinTone { get => lastIndexSkinTone; set => lastIndexSkinTone = value; }
        /// <summary>
        /// Values that follow the screen: the selection methods write them, and SaveCharacter
        /// copies them into the Save* set.
        /// </summary>
        public int LastIndexHair { get => lastIndexHair; set => lastIndexHair = value; }
        public int LastIndexHairColor { get => lastIndexHairColor; set => lastIndexHairColor = value; }
        public int LastIndexEyes { get => lastIndexEyes; set => lastIndexEyes = value; }
        public int LastIndexEyebrowns { get => lastIndexEyebrowns; set => lastIndexEyebrowns = value; }
        public int LastIndexClothTop { get => lastIndexClothTop; set => lastIndexClothTop = value; }
        public int LastIndexClothTopColor { get => lastIndexClothTopColor; set => lastIndexClothTopColor = value; }
        public int LastIndexClothBottom { get => lastIndexClothBottom; set => lastIndexClothBottom = value; }
        public int LastIndexClothBottomColor { get => lastIndexClothBottomColor; set => lastIndexClothBottomColor = value; }
        public int LastIndexFoot { get => lastIndexFoot; set => lastIndexFoot = value; }
        public int LastIndexFootColor { get => lastIndexFootColor; set => lastIndexFootColor = value; }

        //SaveColors

        public int SaveIndexSkinTone { get => saveIndexSkinTone; set => saveIndexSkinTone = value; }
        /// <summary>
        /// Committed values that LoadCharacter fills, SaveCharacter updates and OnDiscardChanges
        /// restores from. Cape and glasses colours exist only in this set, and their selection
        /// methods write it directly.
        /// </summary>
        public int SaveIndexHair { get => saveIndexHair; set => saveIndexHair = value; }
        public int SaveIndexHairColor { get => saveIndexHairColor; set => saveIndexHairColor = value; }
        public int SaveIndexEyes { get => saveIndexEyes; set => saveIndexEyes = value; }
        public int SaveIndexEyebrown { get => saveIndexEyebrown; set => saveIndexEyebrown = value; }
        public int SaveIndexClothTop { get => saveIndexClothTop; set => saveIndexClothTop = value; }
        public int SaveIndexClothTopColor { get => saveIndexClothTopColor; set => saveIndexClothTopColor = value; }
        public int SaveIndexClothBottom { get => saveIndexClothBottom; set => saveIndexClothBottom = value; }
        public int SaveIndexClothBottomColor { get => saveIndexClothBottomColor; set => saveIndexClothBottomColor = value; }
        public int SaveIndexFoot { get => saveIndexFoot; set => saveIndexFoot = value; }
        public int SaveIndexFootColor { get => saveIndexFootColor; set => saveIndexFootColor = value; }
        public int SaveIndexCapeColor { get => saveIndexCapeColor; set => saveIndexCapeColor = value; }
        public int SaveIndexGlassesColor { get => saveIndexGlassesColor; set => saveIndexGlassesColor = value; }
        public bool WithCape { get => withCape; set => withCape = value; }
        public bool WithGlasses { get => withGlasses; set => withGlasses = value; }
        public bool WithDress { get => withDress; set => withDress = value; }
        public bool WithOveralls { get => withOveralls; set => withOveralls = value; }

        #endregion


        #endregion

        /// <summary>
        /// Hides every garment at once, then leaves the actual load to a coroutine.
        /// </summary>
        private void Awake()
        {
            DisableAll(false);
            StartCoroutine(WaitToDisableAll());
        }
        IEnumerator WaitToDisableAll()
        {
            // WaitForSeconds runs on scaled time, so with Time.timeScale at 0 the load does not
            // happen.
            yield return new WaitForSeconds(0.5f);
            LoadCharacter();
        }
        /// <summary>
        /// Resets the per-visit edit state each time the object is enabled and adds 1 to the UI
        /// gate; CharacterEnable performs the same steps.
        /// </summary>
        private void OnEnable()
        {
            discardChanges = false;
            cameFromColorSelection = false;
            FirstEntry = true;
            countToCallAnotherScript++;
        }

        bool disable = true;
        /// <summary>
        /// Coroutine that LoadCharacter starts while disable is true, and disable is cleared only
        /// after every object has been handled. For each object, it sets _OutlineWidth to 0 on the
        /// matching materials of the object's direct children, then hides the object for 0.1
        /// seconds. Objects are handled one after another, so three objects take about 0.3 seconds.
        /// </summary>
        IEnumerator WorkOutline()
        {
            foreach (GameObject o in objsToDisable)
            {
                for (int i = 0; i < o.transform.childCount; i++)
                {
                    // Only direct children with a SkinnedMeshRenderer are checked; deeper
                    // descendants keep their outline.
                    if (o.transform.GetChild(i).TryGetComponent(out SkinnedMeshRenderer hat))
                    {
                        for (int j = 0; j < hat.materials.Length; j++)
                        {
                            // The match is on the exact material name, including both (Instance)
                            // suffixes; a material with any other name keeps its outline width.
                            if (hat.materials[j].name == "OutlineFill (Instance) (Instance)")
                            {
                                hat.materials[j].SetFloat("_OutlineWidth", 0);
                            }
                        }
                    }
                }
                o.SetActive(false);
                yield return new WaitForSeconds(0.1f);
                o.SetActive(true);
            }
            disable = false;
        }
        /// <summary>
        /// Each call adds 1 to countToCallAnotherScript, so one call after the first OnEnable
        /// brings the gate to 2 and turns the button updates on.
        /// </summary>
        public void CharacterEnable()
        {
            FirstEntry = true;
            countToCallAnotherScript++;
            discardChanges = false;
            cameFromColorSelection = false;

        }
        /// <summary>
        /// Clears the static cache so Instance does not keep returning this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// Salvar personagem
        /// </summary>
        public void SaveCharacter()
        {
            // Commits the on-screen Last* values into the Save* set and the With* flags, then
            // passes this component to SaveSystem.SavePlayer. Cape and glasses colours are not
            // copied here because their selection methods already write the Save* values.
            // Resetting the gate to 1 turns off CharacterCreatorScreen updates until OnEnable or
            // CharacterEnable raise it again.
            countToCallAnotherScript = 1;
            SaveIndexSkinTone = LastIndexSkinTone;
            SaveIndexHair = LastIndexHair;
            SaveIndexEyes = LastIndexEyes;
            SaveIndexEyebrown = LastIndexEyebrowns;
            SaveIndexClothTop = LastIndexClothTop;
            SaveIndexClothBottom = LastIndexClothBottom;
            SaveIndexFoot = LastIndexFoot;
            SaveIndexHairColor = LastIndexHairColor;
            SaveIndexClothTopColor = LastIndexClothTopColor;
            SaveIndexClothBottomColor = LastIndexClothBottomColor;
            SaveIndexFootColor = LastIndexFootColor;
            WithCape = LastBoolwithCape;
            WithGlasses = LastBoolwithGlasses;
            WithDress = LastBoolWithDress;
            WithOveralls = LastBoolWithOverwalls;
            HaveCharacter = true;
            SaveSystem.SavePlayer(this);
        }


        /// <summary>
        /// Sets the active state of every hair, top, bottom, foot and accessory object; eyes and
        /// eyebrows are material textures and are not affected. Every caller shown passes false,
        /// clearing the model before a redraw.
        /// </summary>
        private void DisableAll(bool option)
        {

            foreach (GameObject t in hair)
            {
                t.SetActive(option);
            }
            foreach (GameObject t in clothTop)
            {
                t.SetActive(option);
            }
            foreach (GameObject t in clothBottom)
            {
                t.SetActive(option);
            }
            foreach (GameObject t in foot)
            {
                t.SetActive(option);
            }
            foreach (GameObject t in accessories)
            {
                t.SetActive(option);
            }
        }
        /// <summary>
        /// Carregar ultimo ou randomizar personagem
        /// </summary>
        public void LoadCharacter()
        {
            LastBoolWithDress = false;
            LastBoolWithOverwalls = false;
            DisableAll(false);
            // A null result means no save was found, which leads to the random branch below.
            CharacterSaveData data = SaveSystem.LoadCharacter();
            if (data != null)
            {
                // Each loaded value goes into both sets, so the on-screen state and the committed
                // state start out equal.
                SaveIndexSkinTone = LastIndexSkinTone = data.IndexSkinTone;
                SaveIndexHair = LastIndexHair = data.IndexHair;
                SaveIndexEyes = LastIndexEyes = data.IndexEyes; ;
                SaveIndexEyebrown = LastIndexEyebrowns = data.IndexEyesbrowns;
                SaveIndexClothTop = LastIndexClothTop = data.IndexClothTop;
                SaveIndexClothBottom = LastIndexClothBottom = data.IndexClothBottom;
                SaveIndexFoot = LastIndexFoot = data.IndexFoot;
                HaveCharacter = data.IfHaveCharacter;
                SaveIndexHairColor = LastIndexHairColor = data.IndexHairColor;
                SaveIndexClothTopColor = LastIndexClothTopColor = data.IndexClothTopColor;
                SaveIndexClothBottomColor = LastIndexClothBottomColor = data.IndexClothBottomColor;
                SaveIndexFootColor = LastIndexFootColor = data.IndexFootColor;
                SaveIndexCapeColor = data.IndexCapeColor;
                SaveIndexGlassesColor = data.IndexGlassesColor;
                WithCape = LastBoolwithCape = data.WithCape;
                WithGlasses = LastBoolwithGlasses = data.WithGlasses;
                WithDress = LastBoolWithDress = data.WithDress;
                WithOveralls = LastBoolWithOverwalls = data.WithOveralls;
                firstCharacterSet = true;
                // The *Save methods draw without animations or UI calls. HairSave, FootSave and
                // AccessoriesSave only switch objects on, so they rely on the DisableAll call
                // above.
                SkinToneSave(SaveIndexSkinTone);
                HairSave(SaveIndexHair);
                EyesSave(SaveIndexEyes);
                EyebrownSave(SaveIndexEyebrown);
                // ClothTopSave runs before ClothBottomSave, and ClothBottomSave reads the dress
                // and overalls flags loaded above, so a loaded dress or overalls leaves every
                // bottom hidden.
                ClothTopSave(SaveIndexClothTop);
                ClothBottomSave(SaveIndexClothBottom);
                FootSave(SaveIndexFoot);
                FootColorSave(SaveIndexFootColor);
                ClothBottomColorSave(SaveIndexClothBottomColor);
                ClothTopColorSave(SaveIndexClothTopColor);
                HairColorSave(SaveIndexHairColor);
                CapeColorSave(SaveIndexCapeColor);
                GlassesColorSave(SaveIndexGlassesColor);
                // Accessories are drawn only when one is worn, and only after the top, because
                // AccessoriesSave can replace top 2 with top 1 when a cape is shown. The counter
                // is rebuilt from the flags: for example, cape true and glasses false gives 1.
                if(WithCape || WithGlasses){
                    AccessoriesSave(1);
                    countAccessoriesActive = ((WithCape)? 1 : 0) + ((WithGlasses)? 1 : 0);
                }
                // Cleared so that later selections made on the screen play their animations again.
                firstCharacterSet = false;
                
            }
            else
            {

                // SetSkinToneRandom returns 0 to 4, one value for each case of SkinToneSelection.
                SaveIndexSkinTone = LastIndexSkinTone = SetSkinToneRandom();
                // Unity's int Random.Range excludes its upper bound, so each index falls inside a
                // non-empty list; a hair list of 6 entries gives 0 to 5.
                SaveIndexHair = LastIndexHair = Random.Range(0, hair.Count);

                SaveIndexEyes = LastIndexEyes = Random.Range(0, eyes.Count);

                SaveIndexEyebrown = LastIndexEyebrowns = Random.Range(0, eyeBrowns.Count);

                SaveIndexClothTop = LastIndexClothTop = Random.Range(0, clothTop.Count);

                SaveIndexClothBottom = LastIndexClothBottom = Random.Range(0, clothBottom.Count);

                SaveIndexFoot = LastIndexFoot = Random.Range(0, foot.Count);

                // A random character always starts with no cape or glasses. Dress and overalls are
                // cleared here and set again by the top chosen below.
                WithCape = LastBoolwithCape = false;
                WithGlasses = LastBoolwithGlasses = false;
                WithDress = LastBoolWithDress = false;
                WithOveralls = LastBoolWithOverwalls = false;
                HaveCharacter = false;
                // Colour indexes come from fixed ranges that match the switch tables: 0 to 3 for
                // hair, and 0 to 7 for garments, cape and glasses.
                SaveIndexHairColor = LastIndexHairColor = SetHairColorRandom();
                SaveIndexClothTopColor = LastIndexClothTopColor = SetCaracterColorsRandom();
                SaveIndexClothBottomColor = LastIndexClothBottomColor = SetCaracterColorsRandom();
                SaveIndexFootColor = LastIndexFootColor = SetCaracterColorsRandom();
                SaveIndexCapeColor = SetCaracterColorsRandom();
                SaveIndexGlassesColor = SetCaracterColorsRandom();
                // firstCharacterSet stops the selection methods from playing animations while the
                // random character is applied; the UI gate still decides whether buttons are
                // updated.
                firstCharacterSet = true;
                SkinToneSelection(SaveIndexSkinTone);
                HairSelection(SaveIndexHair);
                EyesSelection(SaveIndexEyes);
                EyebrownSelection(SaveIndexEyebrown);
                // The bottom goes on first, so a dress or overalls top hides it instead of being
                // swapped back to top 0 by it.
                ClothBottomSelection(SaveIndexClothBottom);
                ClothTopSelection(SaveIndexClothTop);
                // ClothTopSelection has set the Last* dress and overalls flags from the chosen
                // top, and copying them here commits that top's effect.
                WithDress = LastBoolWithDress;
                WithOveralls = LastBoolWithOverwalls;
                FootSelection(SaveIndexFoot);
                // Index 0 hides every accessory and clears both accessory flags and the counter.
                AccessoriesSelection(0);
                FootColorSelection(SaveIndexFootColor);
                ClothBottomColorSelection(SaveIndexClothBottomColor);
                ClothTopColorSelection(SaveIndexClothTopColor);
                HairColorSelection(SaveIndexHairColor);
                CapeColorSelection(SaveIndexCapeColor);
                GlassesColorSelection(SaveIndexGlassesColor);
                firstCharacterSet = false;
            }
            // disable starts true and WorkOutline sets it false only at its end, so the outline
            // pass follows the first load and not loads made after it has finished.
            if (disable) StartCoroutine(WorkOutline());
        }
        #region Colocar cores random
        /// <summary>
        /// Upper bounds are exclusive: 0 to 4 for skin tones, 0 to 7 for garment colours and 0 to 3
        /// for hair colours, one value for each case of the matching switch.
        /// </summary>
        private int SetSkinToneRandom()
        {
            return Random.Range(0, 5);
        }
        private int SetCaracterColorsRandom()
        {
            return Random.Range(0, 8);
        }
        private int SetHairColorRandom()
        {
            return Random.Range(0, 4);
        }
        #endregion
        #region setar e salvar alterações
        /// <summary>
        /// Maps the index to a horizontal texture offset on the skin material: 1 gives -0.4, 3
        /// gives -0.2, 2 gives 0, 0 gives 0.2 and 4 gives 0.4, so the tones do not follow index
        /// order. Any other index falls through with offset 0, the same as index 2, but is still
        /// stored.
        /// </summary>
        public void SkinToneSelection(int index)
        {
            float teste = 0;
            switch (index)
            {
                case 1:
                    teste = -.4f;
                    break;
                case 3:
                    teste = -.2f;
                    break;
                case 2:
                    teste = 0;
                    break;
                case 0:
                    teste = .2f;
                    break;
                case 4:
                    teste = .4f;
                    break;
                default:
                    break;
            }
            // Renderer.material gives this renderer its own material instance, so other renderers
            // using the same asset keep their offset.
            skinTone.material.SetTextureOffset("_MainTex", new Vector2(teste, 0));
            LastIndexSkinTone = index;
            // Buttons are updated only when the gate is 2 or more, so loads and discards leave
            // them alone.
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Skin"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Skin"), index);
            }
        }
        /// <summary>
        /// Index 0 means no hair: every hair object is hidden, and hair[0] itself is never shown.
        /// For any other index, the previously stored hair is hidden and hair[index] is shown.
        /// </summary>
        public void HairSelection(int index)
        {
            hair[LastIndexHair].SetActive(false);
            if (index == 0)
            {
                for (int i = 0; i < hair.Count; i++)
                {
                    hair[i].SetActive(false);
                }

            }
            else
            {
                hair[index].SetActive(true);

            }
            LastIndexHair = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Hair"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Hair"), index);
            }
        }
        public void EyesSelection(int index)
        {
            // No range check is made: an index outside the sprite list makes the List indexer
            // throw before anything changes.
            eyeOpen.SetTexture("_MainTex", eyes[index].texture);
            // Closed-eye texture by index: 2 gives eyeCloseM and 3 gives eyeCloseF. An odd index
            // above 7 also falls to eyeCloseM.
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

            LastIndexEyes = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Eyes"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Eyes"), index);
            }
        }
        /// <summary>
        /// Only the eyebrow texture changes here; HairColorSelection sets the eyebrow tint from the
        /// hair colour.
        /// </summary>
        public void EyebrownSelection(int index)
        {
            eyebrow.SetTexture("_MainTex", eyeBrowns[index].texture);
            LastIndexEyebrowns = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Eyebrown"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Eyebrown"), index);
            }
        }
        /// <summary>
        /// Hides every top and shows the chosen one, then applies the one-piece rules. Top 4 sets
        /// the dress flag and top 3 sets the overalls flag, and both hide every bottom and store
        /// bottom 0. Any other top clears both flags, and if one of them was set, it shows bottom 0
        /// again. For example, going from top 4 to top 1 ends with top 1 and bottom 0 visible.
        /// </summary>
        public void ClothTopSelection(int index)
        {
            // Animations play only for live edits, not while a character is being loaded or
            // discarded.
            if (!firstCharacterSet && !discardChanges)
            {
                playerAnimationsManager.SetAnimation("SurpriseCloth", true);
            }
            for (int i = 0; i < clothTop.Count; i++)
            {
                clothTop[i].SetActive(false);
            }
            clothTop[index].SetActive(true);
            // GameObjects are compared rather than indexes, so any slot holding the same object as
            // slot 4 also counts as the dress. clothTop needs at least five entries, or this line
            // throws.
            if (clothTop[index] == clothTop[4])
            {
                LastBoolWithDress = true;
                LastBoolWithOverwalls = false;
                for (int i = 0; i < clothBottom.Count; i++)
                {
                    clothBottom[i].SetActive(false);
                }
                // The stored bottom becomes 0 even though no bottom is shown, and bottom 0 is what
                // comes back when the dress is taken off.
                LastIndexClothBottom = 0;
            }
            else if (clothTop[index] == clothTop[3])
            {
                LastBoolWithDress = false;
                LastBoolWithOverwalls = true;
                for (int i = 0; i < clothBottom.Count; i++)
                {
                    clothBottom[i].SetActive(false);
                }

                LastIndexClothBottom = 0;


            }
            else
            {
                // Bottom 0 is restored only when leaving a dress or overalls; otherwise the
                // current bottom stays as it was.
                if (LastBoolWithDress || LastBoolWithOverwalls)
                {
                    clothBottom[0].SetActive(true);
                    LastIndexClothBottom = 0;
                }
                LastBoolWithDress = false;
                LastBoolWithOverwalls = false;
            }
            LastIndexClothTop = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("ClothTop"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("ClothTop"), index);
            }
        }
        /// <summary>
        /// Shows the chosen bottom and hides all the others. A bottom is not kept with a dress or
        /// overalls: if either flag is set, the top is reset to top 0 and both flags are cleared.
        /// For example, picking bottom 2 while wearing top 4 ends with top 0 and bottom 2.
        /// </summary>
        public void ClothBottomSelection(int index)
        {
            if (!firstCharacterSet && !discardChanges)
            {
                playerAnimationsManager.SetAnimation("SurpriseFoot", true);
            }
            for (int i = 0; i < clothBottom.Count; i++)
            {
                clothBottom[i].SetActive(false);
            }
            clothBottom[index].SetActive(true);

            if (LastBoolWithDress || LastBoolWithOverwalls)
            {
                for (int i = 0; i < clothTop.Count; i++)
                {
                    clothTop[i].SetActive(false);
                }
                clothTop[0].SetActive(true);
                LastIndexClothTop = 0;
                LastBoolWithDress = false;
                LastBoolWithOverwalls = false;
            }
            LastIndexClothBottom = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("ClothBottom"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("ClothBottom"), index);
            }
        }
        /// <summary>
        /// Only the previously stored foot is hidden before the new one is shown, so LastIndexFoot
        /// must name the foot that is currently visible. After DisableAll every foot is already
        /// hidden, and the extra hide changes nothing.
        /// </summary>
        public void FootSelection(int index)
        {
            if (!firstCharacterSet && !discardChanges)
            {
                playerAnimationsManager.SetAnimation("SurpriseFoot", true);
            }
            foot[LastIndexFoot].SetActive(false);
            foot[index].SetActive(true);

            LastIndexFoot = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Foot"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Foot"), index);
            }
        }
        /// <summary>
        /// Index 0 removes every accessory. Index 1 toggles the cape, accessories[0], and any other
        /// index toggles accessories[index - 1] under the glasses flag. A toggle hides a shown
        /// entry and shows a hidden one, keeping countAccessoriesActive in step. For example, with
        /// cape and glasses shown the count is 2, and picking 2 hides the glasses and leaves 1.
        /// </summary>
        public void AccessoriesSelection(int index)
        {
            // Only the cape, index 1, plays an animation; glasses and clearing do not.
            if (!firstCharacterSet && !discardChanges && index != 0)
            {
                if (index == 1)
                {
                    playerAnimationsManager.SetAnimation("SurpriseCloth", true);
                }
            }
            if (index == 0)
            {
                for (int i = 0; i < accessories.Count; i++)
                {
                    accessories[i].SetActive(false);
                }
                // The counter and both flags are reset directly, matching a state with every
                // accessory hidden.
                countAccessoriesActive = 0;
                LastBoolwithCape = false;
                LastBoolwithGlasses = false;
                if (countToCallAnotherScript >= 2)
                {
                    CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Accesories"), 0);
                    CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Accesories"), 0);
                    CharacterCreatorScreen.Instance.SetButtons(2);
                }
            }
            else if (accessories[index - 1].gameObject.activeSelf && !discardChanges)
            {
                countAccessoriesActive--;
                accessories[index - 1].SetActive(false);
                if (index == 1)
                {
                    LastBoolwithCape = false;
                }
                else
                {
                    LastBoolwithGlasses = false;
                }
                if (countToCallAnotherScript >= 2)
                {
                    CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Accesories"), index, false);
                }
                // This reset of the accessory buttons runs once the last accessory is removed,
                // whether or not the UI gate is open.
                if (countAccessoriesActive == 0)
                {
                    CharacterCreatorScreen.Instance.SetButtons(2);
                }
            }
            else
            {
                countAccessoriesActive++;
                accessories[index - 1].SetActive(true);
                if (index == 1)
                {
                    LastBoolwithCape = true;
                }
                else
                {
                    LastBoolwithGlasses = true;
                }
                if (countToCallAnotherScript >= 2)
                {
                    CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Accesories"), index);
                    CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Accesories"), 0, false);
                    CharacterCreatorScreen.Instance.SetButtons(1);
                }
            }
            // After any change that leaves nothing worn, button 0 of the accessory list is
            // selected again.
            if (countAccessoriesActive == 0 && countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("Accesories"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("Accesories"), 0);
            }

        }
        /// <summary>
        /// Indexes 0 to 3 set the hair texture x offset to 0, 0.25, 0.5 and 0.75 on every hair
        /// renderer, so index 2 gives 0.5. Any other index leaves offset 0 but is still stored and
        /// passed on. The eyebrow tint is then set from the same index, so hair and eyebrows stay
        /// matched.
        /// </summary>
        public void HairColorSelection(int index)
        {
            float dsfdssf = 0;
            switch (index)
            {
                case 0:
                    dsfdssf = 0;
                    break;
                case 1:
                    dsfdssf = .25f;
                    break;
                case 2:
                    dsfdssf = .5f;
                    break;
                case 3:
                    dsfdssf = .75f;
                    break;
                default:
                    break;
            }
            SetClothesColor(hairColor, new Vector2(dsfdssf, 0));
            LastIndexHairColor = index;
            EyebrownColorSelction(LastIndexHairColor);
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("HairColor"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("HairColor"), index);
            }
        }
        /// <summary>
        /// Tints the shared eyebrow material with one fixed Color32 for each hair colour index from
        /// 0 to 3; other indexes keep the previous tint.
        /// </summary>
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
                default:
                    break;
            }
        }
        #region Cloth Colors
        /// <summary>
        /// Sets the main-texture offset on the first material of each renderer in the list. Other
        /// materials on a renderer are left as they are, and an empty list does nothing.
        /// </summary>
        public void SetClothesColor(List<Renderer> renderer, Vector2 colorsValues)
        {
            Material material;
            for (int i = 0; i < renderer.Count; i++)
            {
                material = renderer[i].materials[0];
                material.SetTextureOffset("_MainTex", colorsValues);
                renderer[i].materials[0] = material;
            }
        }
        /// <summary>
        /// The eight colour indexes map to offsets in two rows. Indexes 0 to 3 give x 0, 0.25, 0.5
        /// and 0.75 with y 0, and indexes 4 to 7 give x 0.25, 1, 0.5 and 0.75 with y 0.6. Index 6
        /// becomes (0.5, 0.6). Any other index keeps (0, 0), the same as 0, but is still stored.
        /// The same table appears in every colour method below.
        /// </summary>
        public void ClothTopColorSelection(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;



            }
            SetClothesColor(clothes_Top_Renderer, new Vector2(firstValue, secoundValues));
            LastIndexClothTopColor = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("ClothTopColor"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("ClothTopColor"), index);
            }
        }
        /// <summary>
        /// Same table as ClothTopColorSelection, applied to the bottom renderers; index 5 gives (1,
        /// 0.6).
        /// </summary>
        public void ClothBottomColorSelection(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;



            }
            SetClothesColor(clothes_Bottom_Renderer, new Vector2(firstValue, secoundValues));
            LastIndexClothBottomColor = index;

            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("ClothBottomColor"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("ClothBottomColor"), index);
            }
        }
        /// <summary>
        /// Same table again, applied to the foot renderers and stored in LastIndexFootColor.
        /// </summary>
        public void FootColorSelection(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;
            }
            SetClothesColor(clothes_Foot_Renderer, new Vector2(firstValue, secoundValues));
            LastIndexFootColor = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("FootColor"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("FootColor"), index);
            }
        }
        /// <summary>
        /// Same table, applied to the cape renderers. The index goes straight into
        /// SaveIndexCapeColor, so the committed value itself changes, and OnDiscardChanges redraws
        /// that value.
        /// </summary>
        public void CapeColorSelection(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;
            }
            SetClothesColor(clothes_Cape_Renderer, new Vector2(firstValue, secoundValues));
            SaveIndexCapeColor = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("CapeColor"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("CapeColor"), index);
            }

        }
        /// <summary>
        /// Same table, applied to the glasses renderers, and the index is written straight into
        /// SaveIndexGlassesColor, as for the cape.
        /// </summary>
        public void GlassesColorSelection(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;
            }
            SetClothesColor(clothes_Glasses_Renderer, new Vector2(firstValue, secoundValues));
            SaveIndexGlassesColor = index;
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("GlassesColor"), 0);
                CharacterCreatorScreen.Instance.SetButtonsSelect(CharacterCreatorScreen.Instance.SelecList("GlassesColor"), index);
            }


        }
        #endregion

        /// <summary>
        /// Descartar alterações
        /// </summary>
        public void OnDiscardChanges()
        {
            // Reverts the screen to the committed character. discardChanges silences the
            // animations and the gate reset to 1 silences the UI, then every Last* value and flag
            // is copied back from the Save* set and the With* flags. The counter is rebuilt from
            // the flags, so cape plus glasses gives 2.
            discardChanges = true;
            countToCallAnotherScript = 1;
            LastIndexSkinTone = SaveIndexSkinTone;
            LastIndexHair = SaveIndexHair;
            LastIndexHairColor = SaveIndexHairColor;
            LastIndexClothTop = SaveIndexClothTop;
            LastIndexClothBottom = SaveIndexClothBottom;
            LastIndexFoot = SaveIndexFoot;
            LastIndexClothTopColor = SaveIndexClothTopColor;
            LastIndexClothBottomColor = SaveIndexClothBottomColor;
            LastIndexFootColor = SaveIndexFootColor;
            LastBoolwithCape = WithCape;
            LastBoolwithGlasses = WithGlasses;
            countAccessoriesActive = ((WithCape)? 1 : 0) + ((WithGlasses)? 1 : 0);
            LastIndexEyebrowns = SaveIndexEyebrown;
            LastIndexEyes = SaveIndexEyes;
            LastBoolWithDress = WithDress;
            LastBoolWithOverwalls = WithOveralls;
            // Everything is hidden first because HairSave, FootSave and AccessoriesSave only
            // switch objects on.
            DisableAll(false);
            SkinToneSave(SaveIndexSkinTone);
            HairSave(SaveIndexHair);
            EyesSave(SaveIndexEyes);
            EyebrownSave(SaveIndexEyebrown);
            // ClothBottomSave reads the dress and overalls flags restored above, so it has to run
            // after they are copied back.
            ClothTopSave(SaveIndexClothTop);
            ClothBottomSave(SaveIndexClothBottom);
            FootSave(SaveIndexFoot);
            FootColorSave(SaveIndexFootColor);
            ClothBottomColorSave(SaveIndexClothBottomColor);
            ClothTopColorSave(SaveIndexClothTopColor);
            HairColorSave(SaveIndexHairColor);
            CapeColorSave(SaveIndexCapeColor);
            GlassesColorSave(SaveIndexGlassesColor);
            // This shows the saved accessories again.
            if (LastBoolwithCape || LastBoolwithGlasses)
            {
                AccessoriesSave(1);
            }
            if (countToCallAnotherScript >= 2)
            {
                CharacterCreatorScreen.Instance.RebindAnimButton();
            }
            // Cleared again so that later live edits play their animations.
            discardChanges = false;
        }
        #region Controle de bools para ver de onde veio na tela, mudar camera e animacao
        /// <summary>
        /// The camera move is skipped when arriving from a colour screen or on the first visit
        /// after enabling. Both flags are cleared afterwards, so only one move is skipped. The
        /// target passed is ToClothTop.
        /// </summary>
        public void ToSkinTone()
        {
            if (!cameFromColorSelection && !firstEntry)
            {
                CameraCharacterCreationDeslocation.Instance.CameraToLocal("ToClothTop");
            }
            cameFromColorSelection = false;
            FirstEntry = false;
        }
        /// <summary>
        /// Arriving from a colour screen leaves the camera where it is; any other arrival moves it
        /// to ToHair.
        /// </summary>
        public void ToHair()
        {
            if (!cameFromColorSelection)
            {
                CameraCharacterCreationDeslocation.Instance.CameraToLocal("ToHair");
            }
            cameFromColorSelection = false;
        }
        /// <summary>
        /// Colour screens and the eye screen only set the flag, so the parent screen entered next
        /// keeps the camera still.
        /// </summary>
        public void ToHairColor()
        {
            cameFromColorSelection = true;
        }
        public void ToEyes()
        {
            cameFromColorSelection = true;
        }
        /// <summary>
        /// Uses the same ToHair camera target as the hair screen.
        /// </summary>
        public void ToEyebronws()
        {
            if (!cameFromColorSelection)
            {
                CameraCharacterCreationDeslocation.Instance.CameraToLocal("ToHair");
            }
            cameFromColorSelection = false;

        }
        public void ToClothTop()
        {
            if (!cameFromColorSelection)
            {
                CameraCharacterCreationDeslocation.Instance.CameraToLocal("ToClothTop");
            }
            cameFromColorSelection = false;
        }
        public void ToClothTopColor()
        {
            cameFromColorSelection = true;
        }
        /// <summary>
        /// No camera move here. When a dress or overalls is worn, button 0 of the bottom list is
        /// deselected, without checking the UI gate.
        /// </summary>
        public void ToClothBottom()
        {
            cameFromColorSelection = false;
            if (LastBoolWithDress || LastBoolWithOverwalls)
            {
                CharacterCreatorScreen.Instance.SetButtonDeselect(CharacterCreatorScreen.Instance.SelecList("ClothBottom"), 0);
            }
        }
        public void ToClothBottomColor()
        {
            cameFromColorSelection = true;
        }
        public void ToFoot()
        {
            cameFromColorSelection = false;
        }
        public void ToFootColor()
        {
            cameFromColorSelection = true;
        }
        public void ToAccessories()
        {
            cameFromColorSelection = false;
        }
        public void ToCapeColor()
        {
            cameFromColorSelection = true;
        }
        public void ToGlassesColor()
        {
            cameFromColorSelection = true;
        }
        /// <summary>
        /// Clears the flag without moving the camera.
        /// </summary>
        public void ResetBool()
        {
            cameFromColorSelection = false;
        }
        #endregion
        #endregion
        #region Usadas apenas por dar load
        /// <summary>
        /// Same offset table as SkinToneSelection, but it neither stores the index nor touches the
        /// UI.
        /// </summary>
        public void SkinToneSave(int index)
        {
            float teste = 0;
            switch (index)
            {
                case 1:
                    teste = -.4f;
                    break;
                case 3:
                    teste = -.2f;
                    break;
                case 2:
                    teste = 0;
                    break;
                case 0:
                    teste = .2f;
                    break;
                case 4:
                    teste = .4f;
                    break;
                default:
                    break;
            }
            skinTone.material.SetTextureOffset("_MainTex", new Vector2(teste, 0));
        }
        /// <summary>
        /// Index 0 hides every hair object. Any other index only shows hair[index] without hiding
        /// the others, so it expects a model already cleared by DisableAll.
        /// </summary>
        public void HairSave(int index)
        {
            if (index == 0)
            {
                for (int i = 0; i < hair.Count; i++)
                {
                    hair[i].SetActive(false);
                }

            }
            else
            {
                hair[index].SetActive(true);
            }
        }
        /// <summary>
        /// Same texture choice as EyesSelection, without storing the index.
        /// </summary>
        public void EyesSave(int index)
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
        public void EyebrownSave(int index)
        {
            eyebrow.SetTexture("_MainTex", eyeBrowns[index].texture);
        }
        /// <summary>
        /// Shows only the chosen top, and hides every bottom for top 3 or 4. The dress and overalls
        /// flags are not changed here; callers set them before ClothBottomSave runs.
        /// </summary>
        public void ClothTopSave(int index)
        {
            for (int i = 0; i < clothTop.Count; i++)
            {
                clothTop[i].SetActive(false);
            }
            clothTop[index].SetActive(true);
            if (clothTop[index] == clothTop[4] || clothTop[index] == clothTop[3])
            {
                for (int i = 0; i < clothBottom.Count; i++)
                {
                    clothBottom[i].SetActive(false);
                }
            }


        }
        /// <summary>
        /// Hides every bottom and shows the chosen one only when neither the dress flag nor the
        /// overalls flag is set, so a stored bottom index has no effect under a one-piece top.
        /// </summary>
        public void ClothBottomSave(int index)
        {
            for (int i = 0; i < clothBottom.Count; i++)
            {
                clothBottom[i].SetActive(false);
            }
            if (LastBoolWithDress == false && LastBoolWithOverwalls == false)
            {
                clothBottom[index].SetActive(true);
            }


        }
        /// <summary>
        /// Only shows the chosen foot; the others are expected to be hidden already.
        /// </summary>
        public void FootSave(int index)
        {
            foot[index].SetActive(true);
        }
        /// <summary>
        /// Index 0 hides every accessory. Any other value shows accessories from the Last* flags,
        /// glasses as accessories[1] and the cape as accessories[0], without hiding anything or
        /// changing the counter.
        /// </summary>
        public void AccessoriesSave(int index)
        {
            if (index == 0)
            {
                for (int i = 0; i < accessories.Count; i++)
                {
                    accessories[i].SetActive(false);
                }
                return;
            }
            if (LastBoolwithGlasses)
            {
                accessories[1].SetActive(true);
            }
            if (LastBoolwithCape)
            {
                accessories[0].SetActive(true);
                // Outside the scene named InitialScreen, a cape shown over top 2 swaps the visible
                // top to top 1. lastIndexClothTop stays 2, so the stored choice is unchanged.
                if (SceneManager.GetActiveScene().name != "InitialScreen")
                {
                    if (lastIndexClothTop == 2)
                    {
                        for (int i = 0; i < clothTop.Count; i++)
                        {
                            clothTop[i].SetActive(false);
                        }
                        clothTop[1].SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// Same hair offset table as HairColorSelection, without storing the index. The eyebrow
        /// tint is taken from SaveIndexHairColor, which the callers shown also pass in as index.
        /// </summary>
        public void HairColorSave(int index)
        {
            float dsfdssf = 0;
            switch (index)
            {
                case 0:
                    dsfdssf = 0;
                    break;
                case 1:
                    dsfdssf = .25f;
                    break;
                case 2:
                    dsfdssf = .5f;
                    break;
                case 3:
                    dsfdssf = .75f;
                    break;
                default:
                    break;
            }
            SetClothesColor(hairColor, new Vector2(dsfdssf, 0));
            EyebrownColorSave(SaveIndexHairColor);

        }
        /// <summary>
        /// Same fixed tints as EyebrownColorSelction, applied without storing anything.
        /// </summary>
        void EyebrownColorSave(int index)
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
                default:
                    break;
            }
        }
        /// <summary>
        /// Same eight-entry offset table as the colour selections, applied to the top renderers
        /// without storing anything or touching the UI.
        /// </summary>
        public void ClothTopColorSave(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;



            }
            SetClothesColor(clothes_Top_Renderer, new Vector2(firstValue, secoundValues));
        }
        /// <summary>
        /// Same table, applied to the bottom renderers only.
        /// </summary>
        public void ClothBottomColorSave(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;



            }
            SetClothesColor(clothes_Bottom_Renderer, new Vector2(firstValue, secoundValues));
        }
        /// <summary>
        /// Same table, applied to the foot renderers only.
        /// </summary>
        public void FootColorSave(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;
            }
            SetClothesColor(clothes_Foot_Renderer, new Vector2(firstValue, secoundValues));
        }
        /// <summary>
        /// Same table, applied to the cape renderers; the value is already in SaveIndexCapeColor
        /// when this runs from a load or a discard.
        /// </summary>
        public void CapeColorSave(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;
            }
            SetClothesColor(clothes_Cape_Renderer, new Vector2(firstValue, secoundValues));
        }
        /// <summary>
        /// Same table, applied to the glasses renderers; the value is already in
        /// SaveIndexGlassesColor when this runs from a load or a discard.
        /// </summary>
        public void GlassesColorSave(int index)
        {
            float firstValue = 0, secoundValues = 0;
            switch (index)
            {
                case 0:
                    firstValue = 0;
                    secoundValues = 0;
                    break;
                case 1:
                    firstValue = .25f;
                    secoundValues = 0;
                    break;
                case 2:
                    firstValue = .5f;
                    secoundValues = 0;
                    break;
                case 3:
                    firstValue = .75f;
                    secoundValues = 0;
                    break;
                case 4:
                    firstValue = .25f;
                    secoundValues = .6f;
                    break;
                case 5:
                    firstValue = 1;
                    secoundValues = .6f;
                    break;
                case 6:
                    firstValue = .5f;
                    secoundValues = .6f;
                    break;
                case 7:
                    firstValue = .75f;
                    secoundValues = .6f;
                    break;
            }
            SetClothesColor(clothes_Glasses_Renderer, new Vector2(firstValue, secoundValues));
        }
        #endregion
    }
}
