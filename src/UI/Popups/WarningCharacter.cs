using Zenbedor.UI;
using BoardController;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;


namespace UI.Popups
{
    public class WarningCharacter : Popup
    {
        [SerializeField] Button create;
        [SerializeField] Button back;

        //adicionando os metodos ao evento click dos botões da Popup
        private void Awake()
        {
            create.onClick.AddListener(CreateCharacter);
            back.onClick.AddListener(BackToInitialScreen);
        }
        /// <summary>
        /// Adicionando ao evento click do botão create a ação de chamar a criação do personagem
        /// </summary>
        private void CreateCharacter()
        {
            Hide();
            CharacterCreatorScreen.Instance.StartCreation();
        }
        /// <summary>
        /// Retornar para tela inicial do game
        /// </summary>
        //Adicionado ao botão back que retorna para tela inicial
        private void BackToInitialScreen()
        {
            Hide();
            ShowEntity<FirstScreen>();
        }
    }
}
