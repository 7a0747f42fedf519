/*
 * Drives the step-by-step character creator. Each list of option buttons is bound once to the
 * matching CharacterCreation selection method, which receives the button's position in its list,
 * and back and next move through the panels. Click asks the current Panel whether the move stays
 * inside it; if not, it steps currentIndex to the neighbouring panel and updates the
 * TimelineController dots. SetCurrentTela then turns currentIndex plus addIndex into a screen
 * number from 0 to 13, and ToPart shows that screen, highlights the saved choice and sets which
 * navigation buttons are visible. StartCreation begins the flow, and enabling or disabling the
 * component resets all navigation state.
 */
using System.Collections;
using System.Collections.Generic;
using Misc.Audios;
using PlayerAnimations;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Essa classe é responsável por fazer todo o sistema de interação com os botões para fazer 
    /// a cirração do personagem.
    /// </summary>
    public class CharacterCreatorScreen : MonoBehaviour
    {
        /// <summary>
        /// Cached by the Instance getter, so only the first access pays for a scene search.
        /// </summary>
        private static CharacterCreatorScreen instance;
        /// <summary>
        /// StartCreation passes it the "Hello" animation with true.
        /// </summary>
        [SerializeField] private AnimatorManagerBase playerAnimationsManager; //define se o jogador vai estar parado ou caminhando durante a seleção de personagem
        private Animator gameObjectsPartsAnimator;
        private Animation gameObjectsPartsAnimation;
        //Cada uma dessas listas representa a tela correspondente do painel de personagem
        [SerializeField] private List<Button> skinTonesButton;
        [SerializeField] private List<Button> hairButtons;
        [SerializeField] private List<Button> hairColorsButton;
        [SerializeField] private List<Button> eyesButton;
        [SerializeField] private List<Button> eyebrownButton;
        [SerializeField] private List<Button> clothTopButtons;
        [SerializeField] private List<Button> clothTopColorsButtons;
        [SerializeField] private List<Button> clothBottomButtons;
        [SerializeField] private List<Button> clothBottomColorsButtons;
        [SerializeField] private List<Button> footButtons;
        [SerializeField] private List<Button> footColorsButtons;
        [SerializeField] private List<Button> accessoriesButtons;
        [SerializeField] private List<Button> capeColorsButtons;
        /// <summary>
        /// The cape and glasses colour lists are reached only through the accessories panel, as
        /// screens 12 and 13.
        /// </summary>
        [SerializeField] private List<Button> glassesColorsButtons;
        //botões de navagação
        [SerializeField] private Button back;
        /// <summary>
        /// Back and next are wired to Click in AssingButtons. backScreen and save get no listener
        /// here, so SetButtons only shows or hides them.
        /// </summary>
        [SerializeField] private Button next;
        [SerializeField] private Button backScreen;
        [SerializeField] private Button save;
        private Animator animatorConfirmButton;
        //A forma do botão selecionado e não selecionado
        [SerializeField] private Sprite buttonSelect;
        [SerializeField] private Sprite buttonNonSelect;
        /// <summary>
        /// Only the first entry is switched on here, in WaitCharacterAnimationHello.
        /// </summary>
        [SerializeField] private List<GameObject> selections; //as telas do painel de personagem
        /// <summary>
        /// Indexed by currentIndex. The last entry must be an AcessoriePanel, because ResetPos
        /// casts it.
        /// </summary>
        [SerializeField] private List<Panel> panels; //é a classe que cuida de todas as funções individuais das telas de personagem
        /// <summary>
        /// SetCurrentTela maps only the values 0 to 7; any other value leaves currentTela
        /// unchanged.
        /// </summary>
        private int currentIndex; //elemento do array panels
        /// <summary>
        /// Screen number from 0 to 13 as understood by ToPart, derived from currentIndex and
        /// addIndex.
        /// </summary>
        public int currentTela; //indice para controlar qual tela equivalente ao painel que deseja
        /// <summary>
        /// Each flag is set once the matching colour screen has been reached going forward, so the
        /// next forward click inside the accessories panel moves on to the other accessory instead
        /// of repeating the same one.
        /// </summary>
        private bool checkCape; //é um check para a lógica da capa
        private bool checkGlasses; //é um check para a lógica do óculos
        /// <summary>
        /// Offset of the screen inside the current panel: 0 for its first screen, 1 for the second,
        /// and 2 for the glasses colour screen of the accessories panel.
        /// </summary>
        private int addIndex;
        public static CharacterCreatorScreen Instance
        {
            get
            {
                // Unity's overloaded bool check also treats a destroyed object as missing, so the
                // search runs again after the cached one is destroyed.
                if (!instance)
                {
                    instance = FindObjectOfType<CharacterCreatorScreen>();
                }
                return instance;
            }
        }
        private void Awake()
        {
            // Listeners are added once per Awake. CharacterCreation.Instance must already resolve
            // at this point, because its methods are bound here.
            AssingButtons();
        }

        /// <summary>
        /// função para ser randomizada pelo componente event trigger do evento click de cada elemento da lista
        /// de botões de um determinado painel (por exemplo: skin, hair, eyes e etc...)
        /// o metodo recebe uma lista de botões e um metodo (Action serve para delegar funções) esse metodo 
        /// é responsável por fazer a alteração da roupa seja na cabeça, parte de cima e etc...
        /// dentro do metodo é criado uma variavél de id (tipo int) para representar cada botão  ao componente uma lambida faz 
        /// chamada dessa variavel que representa o metodo que será invocado e passado os parametros (metodo que muda a roupa e id).
        /// </summary>
        /// <param name="list"> Lista de botões</param>
        /// <param name="metodo"> esse action representa uma passagem de função no caso é o ChangeValue da classe CharacterCreation</param>
        private void SendMethodId(List<Button> list, System.Action<int> metodo)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // The copy gives every lambda its own index. A C# for-loop variable is shared
                // across iterations, so capturing i directly would make every button pass
                // list.Count.
                var id = i;
                // AddListener accumulates, so calling this twice on the same list would make each
                // click invoke the method twice.
                list[i].onClick.AddListener(() =>
                {
                    // For the third button of hairButtons, this invokes HairSelection(2).
                    metodo?.Invoke(id);
                });
            }
        }

        private void AssingButtons()
        {
            // Fourteen lists are bound, each to the method for the same part, so a button's index
            // in its Inspector list is the option index that method receives.
            SendMethodId(skinTonesButton, CharacterCreationManager.CharacterCreation.Instance.SkinToneSelection);
            SendMethodId(hairButtons, CharacterCreationManager.CharacterCreation.Instance.HairSelection);
            SendMethodId(eyesButton, CharacterCreationManager.CharacterCreation.Instance.EyesSelection);
            SendMethodId(eyebrownButton, CharacterCreationManager.CharacterCreation.Instance.EyebrownSelection);
            SendMethodId(clothTopButtons, CharacterCreationManager.CharacterCreation.Instance.ClothTopSelection);
            SendMethodId(clothBottomButtons, CharacterCreationManager.CharacterCreation.Instance.ClothBottomSelection);
            SendMethodId(footButtons, CharacterCreationManager.CharacterCreation.Instance.FootSelection);
            SendMethodId(hairColorsButton, CharacterCreationManager.CharacterCreation.Instance.HairColorSelection);
            SendMethodId(clothTopColorsButtons, CharacterCreationManager.CharacterCreation.Instance.ClothTopColorSelection);
            SendMethodId(clothBottomColorsButtons, CharacterCreationManager.CharacterCreation.Instance.ClothBottomColorSelection);
            SendMethodId(footColorsButtons, CharacterCreationManager.CharacterCreation.Instance.FootColorSelection);
            SendMethodId(accessoriesButtons, CharacterCreationManager.CharacterCreation.Instance.AccessoriesSelection);
            SendMethodId(capeColorsButtons, CharacterCreationManager.CharacterCreation.Instance.CapeColorSelection);
            SendMethodId(glassesColorsButtons, CharacterCreationManager.CharacterCreation.Instance.GlassesColorSelection);
            // Back and next share Click and differ only in the sign of the direction.
            back.onClick.AddListener(() =>
            {
                Click(-1);
            });
            next.onClick.AddListener(() =>
            {
                Click(1);
            });
        }
        /// <summary>
        /// OnEnable and OnDisable do the same reset, so the creator always restarts from the first
        /// panel with every navigation button hidden until the first screen is shown.
        /// </summary>
        private void OnEnable()
        {
            RebindAnimButton();
            SetButtons(3); //ativa/desativar botões de navegação dependendo da opção
            //reseta o painel 
            foreach (var item in panels)
            {
                // Every panel is reset, not just the current one, so no panel keeps a half-way
                // screen.
                item.ResetPanel();
            }
            currentIndex = 0;
            currentTela = 0;
            addIndex = 0;
            checkCape = checkGlasses = false;
        }
        /// <summary>
        /// Plays "Hello", resets the camera and enables the character. The first screen is then
        /// shown from a coroutine, so the navigation buttons stay as OnEnable left them until that
        /// point.
        /// </summary>
        public void StartCreation()
        {
            playerAnimationsManager.SetAnimation("Hello", true);
            
            CameraController.CameraCharacterCreationDeslocation.Instance.ResetCameraPosition();
            CharacterCreationManager.CharacterCreation.Instance.CharacterEnable();
            // The coroutine runs on this MonoBehaviour, so deactivating its GameObject before the
            // delay ends stops it, and the first screen never appears.
            StartCoroutine(WaitCharacterAnimationHello());
        }
        private void OnDisable()
        {
            RebindAnimButton();
            SetButtons(3); //ativa/desativar botões de navegação dependendo da opção
            //reseta o painel     
            foreach (var item in panels)
            {
                item.ResetPanel();
            }
            currentIndex = 0;
            currentTela = 0;
            addIndex = 0;
            checkCape = checkGlasses = false;
        }
        private IEnumerator WaitCharacterAnimationHello()
        {
            yield return new WaitForSeconds(1.8f);
            // Activates only the first selections entry. ToPart(0) then shows the skin tones with
            // the saved choice highlighted and the backScreen/next layout.
            selections[0].SetActive(true);
            ToPart(0);
        }
        public void RebindAnimButton()
        {
        }
        /// <summary>
        /// Maps the panel index plus add to a ToPart screen number. Panels 0 and 1 start at their
        /// own index. Panels 2 to 4 are shifted by one because panel 1 also holds hair colour.
        /// Panels 5, 6 and 7 start at fixed screens 7, 9 and 11, because panels 4 to 6 each hold
        /// two screens. Example: currentIndex 4 with add 1 gives 4 + 1 + 1 = 6, the top clothing
        /// colour screen.
        /// </summary>
        public void SetCurrentTela(int add)
        {
            switch (currentIndex)
            {
                case 0:
                case 1:
                    currentTela = currentIndex + add;
                    break;
                case 2:
                case 3:
                case 4:
                    currentTela = currentIndex + 1 + add;
                    break;
                case 5:
                    currentTela = 7 + add;
                    break;
                case 6:
                    currentTela = 9 + add;
                    break;
                // Accessories is screen 11; add 1 gives cape colour (12) and add 2 gives glasses
                // colour (13).
                case 7:
                    currentTela = 11 + add;
                    break;
            }
        }
        /// <summary>
        /// metodo para fazer a navegação com os botões de passar de tela e voltar tela e também cuida do caso dos botões a parte
        /// das telas selecionadas e fazer esses botões serem referente a capa e oculos quando o jogador ou ir para a capa/oculos (depende do caso)
        /// ou voltar para a tela das acessorias.
        /// </summary>
        /// <param name="direction"> Direção para fazer no elemento da lista panels "indo" ou "voltando"</param>
        private void Click(int direction)
        {
            // A false result from NextTela moves to the neighbouring panel. A true result keeps
            // currentIndex and only changes addIndex.
            if (!panels[currentIndex].NextTela(direction))
            {
                // The new index must stay inside panels and within 0 to 7. At the ends this relies
                // on SetButtons hiding back on screen 0 and next on the last screen.
                currentIndex += direction;
                foreach (var item in panels)
                {
                    item.ResetPanel();
                }
                // Shows the new panel's first screen, which matches addIndex being reset to 0 on
                // the next line.
                panels[currentIndex].ShowTela(0);
                addIndex = 0;
                checkCape = checkGlasses = false;
                // The timeline receives the new panel index and the direction, so it can move its
                // dot and fill bar.
                TimelineController.Instance.SetDotProgress(currentIndex, direction);
            }
            else
            {
                // Going forward inside the accessories panel picks the next screen from the
                // accessory flags: cape colour first if a cape is chosen and not yet shown, then
                // glasses colour, and 0 when neither accessory is chosen. Example: with both
                // chosen, the first next gives 1 (screen 12) and the second gives 2 (screen 13).
                if (currentIndex >= 7 && direction == 1)
                {
                    if (CharacterCreationManager.CharacterCreation.Instance.LastBoolwithCape && !checkCape)
                    {
                        addIndex = 1;
                        checkCape = true;
                    }
                    else if (CharacterCreationManager.CharacterCreation.Instance.LastBoolwithGlasses && !checkGlasses)
                    {
                        addIndex = 2;
                        checkGlasses = true;
                    }
                    else if (!CharacterCreationManager.CharacterCreation.Instance.LastBoolwithGlasses && !CharacterCreationManager.CharacterCreation.Instance.LastBoolwithCape)
                    {
                        addIndex = 0;
                    }
                }
                else
                {
                    // Any other in-panel move selects the panel's second screen; for a back move,
                    // this value is overwritten with 0 below.
                    addIndex = 1;
                }
            }
            if (direction == 1)
            {
                // Runs on every forward click, after the accessory flags have already been read in
                // this click.
                CharacterCreationManager.CharacterCreation.Instance.ResetBool();
            }
            else
            {
                // Moving back always lands on a panel's first screen and forgets which accessory
                // colour screens were shown. ResetPos also clears the accessories panel check.
                checkCape = checkGlasses = false;
                addIndex = 0;
                ResetPos();
            }
            // Must run after addIndex is final and before ToPart, which reads currentTela.
            SetCurrentTela(addIndex);
            ToPart(currentTela);
        }
        /// <summary>
        /// Faz a seleção da tela referente a parte do corpo do personagem que o jogador escolher
        /// </summary>
        /// <param name="indexPart"> Indica a tela no caso cada elemento de selections tem uma parte do corpo
        /// a variavel indexPart representa o indice desse elemento </param>
        private void ToPart(int indexPart)
        {
            // Every case follows the same order: tell CharacterCreation which part is being
            // edited, dim every button in that part's list, light up the saved choice, then set
            // the navigation layout (0 for the first screen, 1 for a middle screen, 2 for the
            // last).
            switch (indexPart)
            {
                case 0:
                    CharacterCreationManager.CharacterCreation.Instance.ToSkinTone();
                    SetButtonDeselect(skinTonesButton, 0, true);
                    SetButtonsSelect(skinTonesButton, CharacterCreationManager.CharacterCreation.Instance.LastIndexSkinTone);
                    SetButtons(0);
                    break;
                case 1:
                    CharacterCreationManager.CharacterCreation.Instance.ToHair();
                    SetButtonDeselect(hairButtons, 0, true);
                    SetButtonsSelect(hairButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexHair);
                    SetButtons(1);
                    break;
                case 2:
                    CharacterCreationManager.CharacterCreation.Instance.ToHairColor();
                    SetButtonDeselect(hairColorsButton, 0, true);
                    SetButtonsSelect(hairColorsButton, CharacterCreationManager.CharacterCreation.Instance.LastIndexHairColor);
                    SetButtons(1);
                    break;
                case 3:
                    CharacterCreationManager.CharacterCreation.Instance.ToEyes();
                    SetButtonDeselect(eyesButton, 0, true);
                    SetButtonsSelect(eyesButton, CharacterCreationManager.CharacterCreation.Instance.LastIndexEyes);
                    SetButtons(1);
                    break;
                case 4:
                    CharacterCreationManager.CharacterCreation.Instance.ToEyebronws();
                    SetButtonDeselect(eyebrownButton, 0, true);
                    SetButtonsSelect(eyebrownButton, CharacterCreationManager.CharacterCreation.Instance.LastIndexEyebrowns);
                    SetButtons(1);
                    break;
                case 5:
                    CharacterCreationManager.CharacterCreation.Instance.ToClothTop();
                    SetButtonDeselect(clothTopButtons, 0, true);
                    SetButtonsSelect(clothTopButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexClothTop); //recebendo a ultima checkagem do botão
                    SetButtons(1);
                    break;
                case 6:
                    CharacterCreationManager.CharacterCreation.Instance.ToClothTopColor();
                    SetButtonDeselect(clothTopColorsButtons, 0, true);
                    SetButtonsSelect(clothTopColorsButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexClothTopColor);
                    SetButtons(1);
                    break;
                case 7:
                    CharacterCreationManager.CharacterCreation.Instance.ToClothBottom();
                    SetButtonDeselect(clothBottomButtons, 0, true);
                    // The saved bottom is highlighted only when neither the dress flag nor the
                    // overalls flag is set; otherwise every bottom button stays dimmed.
                    if (!CharacterCreationManager.CharacterCreation.Instance.LastBoolWithDress &&
                        !CharacterCreationManager.CharacterCreation.Instance.LastBoolWithOverwalls)
                    {
                        SetButtonsSelect(clothBottomButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexClothBottom);
                    }
                    SetButtons(1);
                    break;
                case 8:
                    CharacterCreationManager.CharacterCreation.Instance.ToClothBottomColor();
                    SetButtonDeselect(clothBottomColorsButtons, 0, true);
                    SetButtonsSelect(clothBottomColorsButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexClothBottomColor);
                    SetButtons(1);
                    break;
                case 9:
                    CharacterCreationManager.CharacterCreation.Instance.ToFoot();
                    SetButtonDeselect(footButtons, 0, true);
                    SetButtonsSelect(footButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexFoot);
                    SetButtons(1);
                    break;
                case 10:
                    CharacterCreationManager.CharacterCreation.Instance.ToFootColor();
                    SetButtonDeselect(footColorsButtons, 0, true);
                    SetButtonsSelect(footColorsButtons, CharacterCreationManager.CharacterCreation.Instance.LastIndexFootColor);
                    SetButtons(1);
                    break;
                case 11:
                    CharacterCreationManager.CharacterCreation.Instance.ToAccessories();
                    SetButtonDeselect(accessoriesButtons, 0, true);
                    // Cape and glasses can both be lit (buttons 1 and 2). Button 0 is lit only
                    // when neither is chosen.
                    if (CharacterCreationManager.CharacterCreation.Instance.LastBoolwithCape)
                    {
                        SetButtonsSelect(accessoriesButtons, 1);
                    }
                    if (CharacterCreationManager.CharacterCreation.Instance.LastBoolwithGlasses)
                    {
                        SetButtonsSelect(accessoriesButtons, 2);
                    }
                    else if (!CharacterCreationManager.CharacterCreation.Instance.LastBoolwithCape && !CharacterCreationManager.CharacterCreation.Instance.LastBoolwithGlasses)
                    {
                        SetButtonsSelect(accessoriesButtons, 0);
                    }
                    // With an accessory chosen, a colour screen follows and next stays visible.
                    // Otherwise this is the last screen, and save replaces next.
                    if (CharacterCreationManager.CharacterCreation.Instance.LastBoolwithCape || CharacterCreationManager.CharacterCreation.Instance.LastBoolwithGlasses)
                    {
                        SetButtons(1);
                    }
                    else
                    {
                        SetButtons(2);
                    }
                    break;
                case 12:
                    CharacterCreationManager.CharacterCreation.Instance.ToCapeColor();
                    SetButtonDeselect(capeColorsButtons, 0, true);
                    SetButtonsSelect(capeColorsButtons, CharacterCreationManager.CharacterCreation.Instance.SaveIndexCapeColor);
                    // Glasses colour follows cape colour only when glasses are chosen; otherwise
                    // save is shown.
                    if (CharacterCreationManager.CharacterCreation.Instance.LastBoolwithGlasses)
                    {
                        SetButtons(1);
                    }
                    else
                    {
                        SetButtons(2);
                    }
                    break;
                case 13:
                    CharacterCreationManager.CharacterCreation.Instance.ToGlassesColor();
                    SetButtonDeselect(glassesColorsButtons, 0, true);
                    SetButtonsSelect(glassesColorsButtons, CharacterCreationManager.CharacterCreation.Instance.SaveIndexGlassesColor);
                    // Screen 13 is always the last one, so save is shown.
                    SetButtons(2);
                    break;
            }
        }
        /// <summary>
        /// Puts the buttonSelect sprite on the button's Image and sets full alpha on the Image of
        /// its first child, keeping that child's colour. Each button needs an Image and a first
        /// child with an Image, and index must lie within list.
        /// </summary>
        public void SetButtonsSelect(List<Button> list, int index)
        {
            list[index].GetComponent<Image>().sprite = buttonSelect;
            var image = list[index].transform.GetChild(0).transform.GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
        }
        /// <summary>
        /// With deselectAll true, index is ignored and the whole list gets the buttonNonSelect
        /// sprite and child alpha 0.6. With false, only list[index] changes. ToPart always passes
        /// true.
        /// </summary>
        public void SetButtonDeselect(List<Button> list, int index, bool deselectAll = true)
        {
            if (deselectAll)
            {
                foreach (var item in list)
                {
                    item.GetComponent<Image>().sprite = buttonNonSelect;
                    var image = item.transform.GetChild(0).transform.GetComponent<Image>();
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 0.6f);
                }
            }
            else
            {
                list[index].GetComponent<Image>().sprite = buttonNonSelect;
                var image = list[index].transform.GetChild(0).transform.GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.6f);
            }
        }
        /// <summary>
        /// Returns the serialized list itself for a known key, so changes to the result change this
        /// screen's list. Keys are case-sensitive and the accessories key is "Accesories"; any
        /// other string returns a new empty list.
        /// </summary>
        public List<Button> SelecList(string list)
        {
            var selectList = new List<Button>();
            switch (list)
            {
                case "Skin":
                    selectList = skinTonesButton;
                    break;
                case "Hair":
                    selectList = hairButtons;
                    break;
                case "HairColor":
                    selectList = hairColorsButton;
                    break;
                case "Eyes":
                    selectList = eyesButton;
                    break;
                case "Eyebrown":
                    selectList = eyebrownButton;
                    break;
                case "ClothTop":
                    selectList = clothTopButtons;
                    break;
                case "ClothBottom":
                    selectList = clothBottomButtons;
                    break;
                case "ClothTopColor":
                    selectList = clothTopColorsButtons;
                    break;
                case "ClothBottomColor":
                    selectList = clothBottomColorsButtons;
                    break;
                case "Foot":
                    selectList = footButtons;
                    break;
                case "FootColor":
                    selectList = footColorsButtons;
                    break;
                case "Accesories":
                    selectList = accessoriesButtons;
                    break;
                case "CapeColor":
                    selectList = capeColorsButtons;
                    break;
                case "GlassesColor":
                    selectList = glassesColorsButtons;
                    break;
            }
            return selectList;
        }
        /// <summary>
        /// Ativa ou desativar botão dentro de um certo painel
        /// </summary>
        /// <param name="type"></param>
        public void SetButtons(int type)
        {
            switch (type)
            {
                case 0:
                    backScreen.gameObject.SetActive(true);
                    back.gameObject.SetActive(false);
                    next.gameObject.SetActive(true);
                    save.gameObject.SetActive(false);
                    break;
                case 1:
                    back.gameObject.SetActive(true);
                    backScreen.gameObject.SetActive(false);
                    next.gameObject.SetActive(true);
                    save.gameObject.SetActive(false);
                    break;
                case 2:
                    back.gameObject.SetActive(true);
                    backScreen.gameObject.SetActive(false);
                    next.gameObject.SetActive(false);
                    save.gameObject.SetActive(true);
                    break;
                case 3:
                    back.gameObject.SetActive(false);
                    backScreen.gameObject.SetActive(false);
                    next.gameObject.SetActive(false);
                    save.gameObject.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// Clears hasCheckd on the last entry of panels. That entry must be an AcessoriePanel, or
        /// the cast throws InvalidCastException, and panels must not be empty.
        /// </summary>
        public void ResetPos()
        {
            ((AcessoriePanel)panels[panels.Count - 1]).hasCheckd = false;
        }
    }
}
