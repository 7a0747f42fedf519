/*
 * Dresses the IA character model by switching part GameObjects on, swapping textures on the eye
 * and eyebrow materials, and shifting texture offsets to pick skin tone and colours. Start hides
 * every part, then applies either the values held by IARandomValues.Instance, through Create and
 * SetColors, or freshly drawn random ones. withDress and withOveralls carry state between the two
 * cloth methods, so a dress or overalls top and a bottom do not stay on together. On first enable,
 * a coroutine zeroes outline widths and blinks the listed objects off and on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CameraController;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CharacterCreationManager
{
    public class IACreation : MonoBehaviour
    {
        #region World

        [SerializeField] private Renderer skinTone;
        /// <summary>
        /// Stays true until WorkOutline finishes its full pass, so an enable before then starts the
        /// pass again.
        /// </summary>
        private bool disable = true;

        [SerializeField] private List<GameObject> hair;

        #endregion

        #region Cloth

        [SerializeField] private List<GameObject> clothTop;
        [SerializeField] private List<GameObject> clothBottom;
        [SerializeField] private List<GameObject> foot;
        [SerializeField] private List<GameObject> accessories;

        #endregion
        
        #region World
        [SerializeField] private List<Sprite> eyes;
        [SerializeField] private List<Sprite> eyeBrowns;
        [SerializeField] private Sprite eyeCloseM;
        [SerializeField] private Sprite eyeCloseF;
        [SerializeField] private Material eyebrow;
        [SerializeField] private Material eyeOpen;
        [SerializeField] private Material eyeClose;

        [SerializeField] private List<Renderer> hairColor;

        #region CLothColor

        [SerializeField] private List<Renderer> clothes_Top_Renderer;
        [SerializeField] private List<Renderer> clothes_Bottom_Renderer;
        [SerializeField] private List<Renderer> clothes_Foot_Renderer;
        [SerializeField] private List<Renderer> clothes_Cape_Renderer;
        [SerializeField] private List<Renderer> clothes_Glasses_Renderer;

        #endregion

        #region Accessories

        private bool withCape;
        private bool withGlasses;
        /// <summary>
        /// withDress and withOveralls are set by ClothTopSelection for tops 4 and 3 and are read by
        /// both cloth methods.
        /// </summary>
        private bool withDress;
        private bool withOveralls;

        #endregion

        #endregion

        /// <summary>
        /// Set only in Start when randomizeAlways is false. Create and SetColors read it, so they
        /// need that branch to have run.
        /// </summary>
        private IARandomValues iaRandomValues;

        [SerializeField] private List<GameObject> objsToDisable;

        /// <summary>
        /// When true, every part and colour is drawn by Random at Start instead of being taken from
        /// IARandomValues.
        /// </summary>
        [SerializeField] private bool randomizeAlways = false;

        #region Outline_Fix

        /// <summary>
        /// OnEnable runs before Start, so the first listed object, if any, is already off when
        /// Start dresses the model.
        /// </summary>
        private void OnEnable()
        {
            if (disable)
                StartCoroutine(WorkOutline());
        }

        /// <summary>
        /// Only direct children of each listed object are scanned. A material gets _OutlineWidth 0
        /// only if its name matches the literal exactly.
        /// </summary>
        private IEnumerator WorkOutline()
        {
            foreach (var item in objsToDisable)
            {
                for (int x = 0; x < item.transform.childCount; x++)
                {
                    if (item.transform.GetChild(x).TryGetComponent<SkinnedMeshRenderer>(out SkinnedMeshRenderer skin))
                    {
                        for (int counter = 0; counter < skin.materials.Length; counter++)
                        {
                            if (skin.materials[counter].name == "OutlineFill (Instance) (Instance)")
                            {
                                skin.materials[counter].SetFloat("_OutlineWidth", 0);
                            }
                        }
                    }
                }

                // Each object is off for 0.2 s before coming back, so n objects take about 0.2·n
                // seconds. The last one reappears just before the flag clears.
                item.SetActive(false);
                yield return new WaitForSeconds(0.2f);
                item.SetActive(true);
            }
            
            // If the coroutine stops early, this line is never reached and the next enable repeats
            // the pass.
            disable = false;
        }

        #endregion    

        #region Star function

        private void Start()
        {
            // Runs first so that HairSelection, FootSelection and AccessoriesSelection, which only
            // switch one item on, leave just that item visible.
            DisableAll();

            if (!randomizeAlways)
            {
                iaRandomValues = IARandomValues.Instance;
                Create();
            }
            else
                CreateRandomizeAlways();
        }
        #endregion

        #region DisableAll
        private void DisableAll()
        {
            foreach (var item in hair)
                item.SetActive(false);
            foreach (var item in clothTop)
                item.SetActive(false);
            foreach (var item in clothBottom)
                item.SetActive(false);
            foreach (var item in foot)
                item.SetActive(false);
            foreach (var item in accessories)
                item.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Applies parts and then colours from iaRandomValues. Calling it again without DisableAll
        /// adds hair, foot and accessory items rather than replacing them.
        /// </summary>
        public void Create()
        {
            // Order matters: ClothBottomSelection runs before ClothTopSelection, so a dress or
            // overalls top hides the bottom instead of being swapped back to top 0 by it.
            SkinToneSelection(iaRandomValues.SkinTone);
            HairSelection(iaRandomValues.Hair);
            EyesSelection(iaRandomValues.Eyes);
            EyebrownSelection(iaRandomValues.Eyebrown);
            ClothBottomSelection(iaRandomValues.ClothBottom);
            ClothTopSelection(iaRandomValues.ClothTop);
            FootSelection(iaRandomValues.Foot);
            AccessoriesSelection(iaRandomValues.Accessories);

            SetColors();

        }
        
        /// <summary>
        /// Random.Range with ints excludes the upper bound, so Range(0, 5) gives 0 to 4, one value
        /// per SkinToneSelection case. Each Count bound likewise yields a valid list index.
        /// </summary>
        public void CreateRandomizeAlways()
        {
            #region Select model
            SkinToneSelection(Random.Range(0, 5));
            // Drawing 0 here means no hair, since HairSelection treats index 0 as all hair off.
            HairSelection(Random.Range(0, hair.Count));
            EyesSelection(Random.Range(0, eyes.Count));
            EyebrownSelection(Random.Range(0, eyeBrowns.Count));
            ClothBottomSelection(Random.Range(0, clothBottom.Count));
            ClothTopSelection(Random.Range(0, clothTop.Count));
            FootSelection(Random.Range(0, foot.Count));
            AccessoriesSelection(Random.Range(0, accessories.Count));
            #endregion
            
            #region Select Colors
            HairColorSelection(Random.Range(0, 4));
            // Unlike SetColors, this draws the eyebrow colour on its own rather than following the
            // hair colour index.
            EyebrownColorSelction(Random.Range(0, 4));
            // Range(0, 5) reaches top colours 0 to 4 only, so cases 5 to 7 are never drawn here.
            // Foot, cape and glasses stop at 5, 6 and 6.
            ClothTopColorSelection(Random.Range(0, 5));
            ClothBottomColorSelection(Random.Range(0, 4));
            FootColorSelection(Random.Range(0, 6));
            CapeColorSelection(Random.Range(0, 7));
            GlassesColorSelection(Random.Range(0, 7));
            #endregion
        }

        public void SetColors()
        {
            #region Colors
            HairColorSelection(iaRandomValues.HairColor);
            // Eyebrow colour reuses the hair colour index, so both follow one choice. For example,
            // HairColor 3 gives hair offset 0.75 and the fourth eyebrow Color32.
            EyebrownColorSelction(iaRandomValues.HairColor);
            ClothTopColorSelection(iaRandomValues.ClothTopColor);
            ClothBottomColorSelection(iaRandomValues.ClothBottomColor);
            FootColorSelection(iaRandomValues.FootColor);
            CapeColorSelection(iaRandomValues.CapeColor);
            GlassesColorSelection(iaRandomValues.GlassesColor);
            #endregion
        }

        #region World_Methods
        /// <summary>
        /// Maps the index to a horizontal offset of the skin texture: 1 to -0.4, 3 to -0.2, 2 to 0,
        /// 0 to 0.2 and 4 to 0.4. Any other index falls through to 0, the same as 2.
        /// </summary>
        public void SkinToneSelection(int index)
        {
            float offsetX = 0;
            switch (index)
            {
                case 1:
                    offsetX = -0.4f;
                    break;
                case 3:
                    offsetX = -0.2f;
                    break;
                case 2:
                    offsetX = 0;
                    break;
                case 0:
                    offsetX = 0.2f;
                    break;
                case 4:
                    offsetX = 0.4f;
                    break;
            }

            // Renderer.material gives this renderer its own material copy, so only this model's
            // skin changes.
            skinTone.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
        }

        public void HairSelection(int index)
        {
            // Index 0 means bald: every hair object goes off. Any other index turns on just that
            // entry, and an out-of-range value throws from the list indexer.
            if (index == 0)
            {
                foreach (var item in hair)
                {
                    item.SetActive(false);
                }
            }
            else
                hair[index].SetActive(true);
        }

        public void EyesSelection(int index)
        {
            // eyeOpen, eyeClose and eyebrow are Material assets referenced directly, so these
            // changes show on every renderer using them, not only on this model.
            eyeOpen.SetTexture("_MainTex", eyes[index].texture);

            // Odd indices 1, 3, 5 and 7 get the F closed-eye texture; every other index, including
            // 9 and above, gets the M one.
            switch (index)
            {
                #region Close F
                case 1:
                case 3:
                case 5:
                case 7:
                    eyeClose.SetTexture("_MainTex", eyeCloseF.texture);
                    break;
                #endregion

                #region Close M
                default:
                    eyeClose.SetTexture("_MainTex", eyeCloseM.texture);
                    break;
                #endregion
            }
        }

        public void EyebrownSelection(int index)
        {
            eyebrow.SetTexture("_MainTex", eyeBrowns[index].texture);
        }

        /// <summary>
        /// Hides every top, then shows the chosen one. The list needs at least five tops, since
        /// slot 4 is read for any index.
        /// </summary>
        public void ClothTopSelection(int index)
        {
            foreach (var item in clothTop)
                item.SetActive(false);

            clothTop[index].SetActive(true);

            // Compares GameObject references, so this is true for index 4 or for any other slot
            // holding the same object. Top 4 sets the dress flag, top 3 sets the overalls flag,
            // and both hide all bottoms.
            if (clothTop[index] == clothTop[4])
            {
                withDress = true;
                withOveralls = false;
                
                foreach (var item in clothBottom)
                    item.SetActive(false);
            }
            else if (clothTop[index] == clothTop[3])
            {
                withOveralls = true;
                withDress = false;

                foreach (var item in clothBottom)
                    item.SetActive(false);
            }
            else if (withDress == true || withOveralls == true)
            {
                // Leaving a dress or overalls brings back bottom 0 only, whatever bottom was
                // chosen before. For example, top 4 followed by top 1 shows bottom 0.
                clothBottom[0].SetActive(true);

                withDress = false;
                withOveralls = false;
            }
            else
            {
                withDress = false;
                withOveralls = false;
            }
        }

        /// <summary>
        /// Hides every bottom and shows the chosen one. If a dress or overalls was worn, it swaps
        /// the top back to top 0 and clears both flags. For example, top 3 followed by bottom 2
        /// shows top 0 with bottom 2.
        /// </summary>
        public void ClothBottomSelection(int index)
        {
            foreach (var item in clothBottom)
                item.SetActive(false);

            clothBottom[index].SetActive(true);

            if (withDress == true || withOveralls == true)
            {
                foreach (var item in clothTop)
                    item.SetActive(false);

                clothTop[0].SetActive(true);

                withDress = false;
                withOveralls = false;
            }
        }

        /// <summary>
        /// Only switches the item on, so earlier foot or accessory items stay visible unless
        /// DisableAll ran first; AccessoriesSelection works the same way.
        /// </summary>
        public void FootSelection(int index)
        {
            foot[index].SetActive(true);
        }

        public void AccessoriesSelection(int index)
        {
            accessories[index].SetActive(true);
        }

        /// <summary>
        /// Indices 0 to 3 shift the hair texture by 0, 0.25, 0.5 or 0.75; any other index uses 0.
        /// </summary>
        public void HairColorSelection(int index)
        {
            float offsetX = 0;
            switch (index)
            {
                case 0:
                    offsetX = 0;
                    break;
                case 1:
                    offsetX = 0.25f;
                    break;
                case 2:
                    offsetX = 0.5f;
                    break;
                case 3:
                    offsetX = 0.75f;
                    break;
            }

            SetClothesColor(hairColor, new Vector2(offsetX, 0));
        }

        /// <summary>
        /// Changes only the first material slot of each renderer by setting its _MainTex offset. An
        /// empty list does nothing, and a null renderer throws.
        /// </summary>
        public void SetClothesColor(List<Renderer> renderer, Vector2 colorsValues)
        {
            Material mat;
            for (int i = 0; i < renderer.Count; i++)
            {
                mat = renderer[i].materials[0];
                mat.SetTextureOffset("_MainTex", colorsValues);
                renderer[i].materials[0] = mat;
            }
        }

        #endregion

        #region World_Colors
        /// <summary>
        /// Sets the shared eyebrow material to one of four fixed Color32 values; indices outside 0
        /// to 3 keep the current colour.
        /// </summary>
        private void EyebrownColorSelction(int index)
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
        /// Indices 0 to 3 step x by 0.25 on row y 0. Indices 4, 6 and 7 use x 0.25, 0.5 and 0.75 on
        /// row y 0.6, and 5 uses x 1 there, so 5 gives (1, 0.6). Any other index gives (0, 0).
        /// </summary>
        public void ClothTopColorSelection(int index)
        {
            float x = 0;
            float y = 0;
            switch (index)
            {
                case 0:
                    x = 0;
                    y = 0;
                    break;
                case 1:
                    x = 0.25f;
                    y = 0;
                    break;
                case 2:
                    x = 0.5f;
                    y = 0;
                    break;
                case 3:
                    x = 0.75f;
                    y = 0;
                    break;
                case 4:
                    x = 0.25f;
                    y = 0.6f;
                    break;
                case 5:
                    x = 1;
                    y = 0.6f;
                    break;
                case 6:
                    x = 0.5f;
                    y = 0.6f;
                    break;
                case 7:
                    x = 0.75f;
                    y = 0.6f;
                    break;
            }
            SetClothesColor(clothes_Top_Renderer, new Vector2(x, y));
        }

        /// <summary>
        /// Uses the same index-to-offset table as ClothTopColorSelection; the table is repeated in
        /// all five colour methods, so a change must be made in each.
        /// </summary>
        public void ClothBottomColorSelection(int index)
        {
            float x = 0;
            float y = 0;
            switch (index)
            {
                case 0:
                    x = 0;
                    y = 0;
                    break;
                case 1:
                    x = 0.25f;
                    y = 0;
                    break;
                case 2:
                    x = 0.5f;
                    y = 0;
                    break;
                case 3:
                    x = 0.75f;
                    y = 0;
                    break;
                case 4:
                    x = 0.25f;
                    y = 0.6f;
                    break;
                case 5:
                    x = 1;
                    y = 0.6f;
                    break;
                case 6:
                    x = 0.5f;
                    y = 0.6f;
                    break;
                case 7:
                    x = 0.75f;
                    y = 0.6f;
                    break;
            }
            SetClothesColor(clothes_Bottom_Renderer, new Vector2(x, y));
        }

        /// <summary>
        /// Same offset table, applied to the foot renderers.
        /// </summary>
        public void FootColorSelection(int index)
        {
            float x = 0;
            float y = 0;
            switch (index)
            {
                case 0:
                    x = 0;
                    y = 0;
                    break;
                case 1:
                    x = 0.25f;
                    y = 0;
                    break;
                case 2:
                    x = 0.5f;
                    y = 0;
                    break;
                case 3:
                    x = 0.75f;
                    y = 0;
                    break;
                case 4:
                    x = 0.25f;
                    y = 0.6f;
                    break;
                case 5:
                    x = 1;
                    y = 0.6f;
                    break;
                case 6:
                    x = 0.5f;
                    y = 0.6f;
                    break;
                case 7:
                    x = 0.75f;
                    y = 0.6f;
                    break;
            }
            SetClothesColor(clothes_Foot_Renderer, new Vector2(x, y));
        }

        /// <summary>
        /// Same offset table, applied to the cape renderers.
        /// </summary>
        public void CapeColorSelection(int index)
        {
            float x = 0;
            float y = 0;
            switch (index)
            {
                case 0:
                    x = 0;
                    y = 0;
                    break;
                case 1:
                    x = 0.25f;
                    y = 0;
                    break;
                case 2:
                    x = 0.5f;
                    y = 0;
                    break;
                case 3:
                    x = 0.75f;
                    y = 0;
                    break;
                case 4:
                    x = 0.25f;
                    y = 0.6f;
                    break;
                case 5:
                    x = 1;
                    y = 0.6f;
                    break;
                case 6:
                    x = 0.5f;
                    y = 0.6f;
                    break;
                case 7:
                    x = 0.75f;
                    y = 0.6f;
                    break;
            }
            SetClothesColor(clothes_Cape_Renderer, new Vector2(x, y));
        }

        /// <summary>
        /// Same offset table, applied to the glasses renderers.
        /// </summary>
        public void GlassesColorSelection(int index)
        {
            float x = 0;
            float y = 0;
            switch (index)
            {
                case 0:
                    x = 0;
                    y = 0;
                    break;
                case 1:
                    x = 0.25f;
                    y = 0;
                    break;
                case 2:
                    x = 0.5f;
                    y = 0;
                    break;
                case 3:
                    x = 0.75f;
                    y = 0;
                    break;
                case 4:
                    x = 0.25f;
                    y = 0.6f;
                    break;
                case 5:
                    x = 1;
                    y = 0.6f;
                    break;
                case 6:
                    x = 0.5f;
                    y = 0.6f;
                    break;
                case 7:
                    x = 0.75f;
                    y = 0.6f;
                    break;
            }
            SetClothesColor(clothes_Glasses_Renderer, new Vector2(x, y));
        }
        #endregion
    }
}
