/*
 * Fills the end-of-minigame popup with a win, lose or tie heading, a sound, a detail panel and how
 * many board houses to move. Each end method reads the current GameState from
 * MiniGameManagerBase.Instance, the walk value from MiniGamesController and whose turn it is from
 * BoardManager, then builds the Portuguese text from them. Minigame 0 fills its own panel with
 * item counts, while minigames 1 to 4 share a panel with a sprite and one line of feedback.
 * QuitMiniGame routes a minigame number to the matching method with zero scores. The back button
 * unloads the minigame scene once.
 */
using Misc.Audios;
using Zenbedor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _Scripts.Singleton;
using MiniGames._2;
using MiniGames._3;

namespace MiniGames._0.UI
{
    public class EndGamePopup : Popup
    {
        [SerializeField]
        private Button backToBoard;
        [SerializeField]
        private TextMeshProUGUI winOrLoseText, housesToWalkText;

        /// <summary>
        /// Panel for minigame 0 showing the winner and the loser with their item counts.
        /// </summary>
        [SerializeField] private GameObject descritivePanel_MG_0;
        [SerializeField] private TextMeshProUGUI firstPanelWinnerText;
        [SerializeField] private TextMeshProUGUI secondPanelLoserText;
        [SerializeField] private TextMeshProUGUI firstPanelText;
        [SerializeField] private TextMeshProUGUI secondPanelText;



        /// <summary>
        /// Panel shared by minigames 1 to 4, holding a green, yellow or red sprite and a feedback
        /// line.
        /// </summary>
        [SerializeField] private GameObject descritivePanel_MG_1;
        [SerializeField] private Sprite green;
        [SerializeField] private Sprite yellow;
        [SerializeField] private Sprite red;
        [SerializeField] private Image signalsFeedback;
        [SerializeField] private TextMeshProUGUI signalsText;


        /// <summary>
        /// Set in Start and cleared after the first back click, so repeated presses unload the
        /// scene only once.
        /// </summary>
        bool click = false;
        void Awake()
        {
            backToBoard.onClick.AddListener(BackToBoard);
            housesToWalkText.fontSize = 32;
        }

        private void Start()
        {
            click = true;
        }

        void BackToBoard()
        {
            if (!click) return;

            MiniGamesController.Instance.UnloadScene();

            click = false;
        }

        /// <summary>
        /// Both panels start hidden, and each end method turns on the panel it fills.
        /// </summary>
        private void OnEnable()
        {
            descritivePanel_MG_0.SetActive(false);
            descritivePanel_MG_1.SetActive(false);
        }



        /// <summary>
        /// Numbers 0 to 4 map to the end methods and any other number does nothing. The zero
        /// arguments make minigame 0 show no items collected, and they make minigame 3 show the
        /// yellow sprite on a win because 0 lives is below 3.
        /// </summary>
        public void QuitMiniGame(int minigame)
        {
            switch (minigame)
            {
                case 0:
                    EndGame_MiniGame0(0, 0, 0, 0);
                    break;
                case 1:
                    EndGame_MiniGame1(0, 0);
                    break;
                case 2:
                    EndGame_MiniGame2();
                    break;
                case 3:
                    End_Minigame3(0);
                    break;
                case 4:
                    End_Minigame4();
                    break;

            }
        }

        public void EndGame_MiniGame0(int correctItensCollected_Player, int incorretItensCollected_Player, int correctItensCollected_IA, int incorretItensCollected_IA)
        {
            descritivePanel_MG_0.SetActive(true);
            GameState gameState = MiniGameManagerBase.Instance.CurrentGameState;
            bool isPlayer = false;
            // Without a board manager, isPlayer stays false and houses stays 0. The houses line is
            // then written only for a tie.
            if(BoardController.BoardManager.Instance)
            {
                isPlayer = BoardController.BoardManager.Instance.PlayerTurn;
            }

            int houses = 0;
            if(MiniGamesController.Instance)
            {
                houses = MiniGamesController.Instance.WalkValue;
            }


            // Any other GameState leaves every text as it was.
            switch (gameState)
            {
                case GameState.PlayerWinTheGame:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Você ganhou!";

                    SetTextPlayerWinOrTie(correctItensCollected_Player, incorretItensCollected_Player, correctItensCollected_IA,  incorretItensCollected_IA);

                    if (BoardController.BoardManager.Instance)
                    {
                        // The singular is used unless houses is above one. For example, 2 gives "
                        // CASAS" while 1 and 0 give " CASA".
                        string casas = houses > 1 ? " CASAS" : " CASA";
                        // On the player's turn this reads "AVANCE 3 CASAS", otherwise "OPONENTE
                        // VOLTE 3 CASAS."; only the opponent form ends with a period.
                        housesToWalkText.text = isPlayer ? "AVANCE " + (houses).ToString() + casas  : "OPONENTE VOLTE " + (houses).ToString() + casas  + ".";
                    }

                    break;

                case GameState.Tie:
                    winOrLoseText.text = "Empate!";
                    AudioEvents.WonSound?.Invoke();
                    SetTextPlayerWinOrTie(correctItensCollected_Player, incorretItensCollected_Player, correctItensCollected_IA,  incorretItensCollected_IA);
                    housesToWalkText.text = "NINGUÉM AVANÇA CASAS.";

                    break;

                case GameState.IaWinTheGame:
                    winOrLoseText.text = "Você perdeu!";
                    AudioEvents.LooseSound?.Invoke();

                    firstPanelWinnerText.text = "Oponente";
                    secondPanelLoserText.text = "Você";

                    // Zero and counts above one take the plural. For example, 0 gives " itens
                    // certos e ", 1 gives " item certo e " and 2 gives " itens certos e ". On a
                    // loss the opponent fills the first panel.
                    string thingsCorrect =  correctItensCollected_IA > 1 || correctItensCollected_IA == 0 ? " itens certos e " : " item certo e ";
                    string thingsIncorrect = incorretItensCollected_IA > 1 ||  incorretItensCollected_IA == 0 ? " itens errados" : " item errado";

                    firstPanelText.text = "Oponente coletou " + correctItensCollected_IA.ToString() + thingsCorrect + incorretItensCollected_IA.ToString() + thingsIncorrect + ".";

                     thingsCorrect =  correctItensCollected_Player > 1 || correctItensCollected_Player == 0 ? " itens certos e " : " item certo e ";
                     thingsIncorrect = incorretItensCollected_Player > 1 ||  incorretItensCollected_Player == 0 ? " itens errados" : " item errado";

                    secondPanelText.text = "Você coletou " + correctItensCollected_Player.ToString() + thingsCorrect + incorretItensCollected_Player.ToString() + thingsIncorrect + ".";

                    if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";
                        housesToWalkText.text = isPlayer ? "VOLTE " + (houses).ToString() + casas :  "OPONENTE AVANÇA " + (houses).ToString() + casas + ".";
                    }
                    break;
            }
        }

        /// <summary>
        /// Puts the player in the first panel and the opponent in the second, and is used for both
        /// a win and a tie.
        /// </summary>
        private void SetTextPlayerWinOrTie(int correctItensCollected_Player, int incorretItensCollected_Player, int correctItensCollected_IA, int incorretItensCollected_IA)
        {
            firstPanelWinnerText.text = "Você";
            secondPanelLoserText.text = "Oponente";

            string thingsCorrect =  correctItensCollected_Player > 1 || correctItensCollected_Player == 0 ? " itens certos e " : " item certo e ";
            string thingsIncorrect = incorretItensCollected_Player > 1 ||  incorretItensCollected_Player == 0 ? " itens errados" : " item errado";

            firstPanelText.text = "Você coletou " + correctItensCollected_Player.ToString() + thingsCorrect + incorretItensCollected_Player.ToString() + thingsIncorrect + ".";

            thingsCorrect =  correctItensCollected_IA > 1 || correctItensCollected_IA == 0 ? " itens certos e " : " item certo e ";
            thingsIncorrect = incorretItensCollected_IA > 1 ||  incorretItensCollected_IA == 0 ? " itens errados" : " item errado";

            secondPanelText.text = "Oponente coletou " + correctItensCollected_IA.ToString() + thingsCorrect + incorretItensCollected_IA.ToString() + thingsIncorrect + ".";
        }

        /// <summary>
        /// Unlike the other end methods, this one reads the MiniGamesController and BoardManager
        /// instances without checking them first, so both must exist. The plural word is chosen
        /// once, before the switch.
        /// </summary>
        public void EndGame_MiniGame1(int playerScore, int iaScore)
        {
            GameState gameState = MiniGameManagerBase.Instance.CurrentGameState;

            int houses =  MiniGamesController.Instance.WalkValue;

            descritivePanel_MG_1.SetActive(true);

            bool isPlayer = BoardController.BoardManager.Instance.PlayerTurn;

            string casas = houses > 1 ? " CASAS" : " CASA";
            switch (gameState)
            {
                case GameState.PlayerWinTheGame:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Você Ganhou!";

                    // A playerScore of 6 or more shows green with the full-respect text. For
                    // example, 6 gives green and 5 gives yellow.
                    signalsFeedback.sprite = playerScore >= 6 ? green : yellow;
                    signalsText.text = playerScore >= 6 ? "Você respeitou todos os sinais!" : "Você respeitou quase todos os sinais!";

                     if (BoardController.BoardManager.Instance)
                    {
                        housesToWalkText.text = isPlayer ? "AVANCE " + (houses).ToString() + casas : "OPONENTE VOLTE " + (houses).ToString() + casas + ".";
                    }

                    break;

                case GameState.IaWinTheGame:
                    AudioEvents.LooseSound?.Invoke();
                    winOrLoseText.text = "Você Perdeu!";

                    signalsFeedback.sprite = red;
                    signalsText.text = "Lembre-se de respeitar os sinais!";
                    if (BoardController.BoardManager.Instance)
                    {
                        housesToWalkText.text = isPlayer ? "VOLTE " + (houses).ToString() + casas :  "OPONENTE AVANÇA " + (houses).ToString() + casas + ".";
                    }
                    break;

                case GameState.Tie:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Empate!";
                    signalsFeedback.sprite = yellow;
                    // A tie always shows the yellow sprite, but the text still follows the same
                    // threshold of 6.
                    signalsText.text = playerScore >= 6 ? "Você respeitou todos os sinais!" : "Você respeitou quase todos os sinais!";

                     if (BoardController.BoardManager.Instance)
                    {
                        housesToWalkText.text = "NINGUÉM AVANÇA CASAS.";
                    }

                    break;
            }
        }
        /// <summary>
        /// Missing controllers fall back to 0 houses and to the opponent's turn. Each state then
        /// gets a fixed sprite and text.
        /// </summary>
        public void EndGame_MiniGame2()
        {
            GameState gameState = MiniGameManagerBase.Instance.CurrentGameState;

            int houses =  MiniGamesController.Instance? MiniGamesController.Instance.WalkValue: 0;

            bool isPlayer = BoardController.BoardManager.Instance? BoardController.BoardManager.Instance.PlayerTurn : false;

            descritivePanel_MG_1.SetActive(true);


            switch (gameState)
            {
                case GameState.PlayerWinTheGame:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Você Ganhou!";

                    signalsFeedback.sprite = green;
                    signalsText.text = "Você memorizou e chegou ao seu destino.";

                     if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";

                        housesToWalkText.text = isPlayer ? "AVANCE " + (houses).ToString() + casas : "OPONENTE VOLTE " + (houses).ToString() + casas + ".";
                    }

                    break;

                case GameState.IaWinTheGame:
                    AudioEvents.LooseSound?.Invoke();
                    winOrLoseText.text = "Você Perdeu!";
                    signalsFeedback.sprite = red;
                    signalsText.text = "Você não memorizou e não chegou ao seu destino.";
                    if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";
                        housesToWalkText.text = isPlayer ? "VOLTE " + (houses).ToString() + casas :  "OPONENTE AVANÇA " + (houses).ToString() + casas + ".";
                    }
                    break;

                case GameState.Tie:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Empate!";
                    signalsFeedback.sprite = yellow;
                    signalsText.text = "Você memorizou e chegou ao seu destino.";
                    // In this tie branch the houses text is written even without a board manager.
                    housesToWalkText.text = "NINGUÉM AVANÇA CASAS.";

                    break;
            }
        }

         public void End_Minigame3(int lifes)
        {
            GameState gameState = MiniGameManagerBase.Instance.CurrentGameState;

            int houses =  MiniGamesController.Instance? MiniGamesController.Instance.WalkValue: 0;

            bool isPlayer = BoardController.BoardManager.Instance? BoardController.BoardManager.Instance.PlayerTurn : false;

            descritivePanel_MG_1.SetActive(true);


            switch (gameState)
            {
                case GameState.PlayerWinTheGame:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Você Ganhou!";

                    // Lives of 3 or more show green and the full-help text; fewer show yellow and
                    // the "almost there" text.
                    signalsFeedback.sprite = lifes >= 3 ? green : yellow; // Condição pra decidir qual feedback receber

                    signalsText.text = lifes >= 3 ? "Parabéns! Você ajudou todas as pessoas" : "Quase lá! Você atravessou poucas pessoas!";

                     if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";

                        housesToWalkText.text = isPlayer ? "AVANCE " + (houses).ToString() + casas : "OPONENTE VOLTE " + (houses).ToString() + casas + ".";
                    }

                    break;

                case GameState.IaWinTheGame:
                    AudioEvents.LooseSound?.Invoke();
                    winOrLoseText.text = "Você Perdeu!";
                    // On a loss the sprite is yellow when PontosPlayer is greater than
                    // AmountOfPeople and red otherwise.
                    signalsFeedback.sprite = ((Minigame3Manager)MiniGameManagerBase.Instance).PontosPlayer > ((Minigame3Manager)MiniGameManagerBase.Instance).AmountOfPeople ? yellow : red; //Essa condição pra decidir qual feedback receber
                    signalsText.text = "Algumas pessoas ficaram impacientes!";
                    if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";
                        housesToWalkText.text = isPlayer ? "VOLTE " + (houses).ToString() + casas :  "OPONENTE AVANÇA " + (houses).ToString() + casas + ".";
                    }
                    break;
                // A tie in minigame 3 falls here and leaves the texts unchanged.
                default:
                    break;
            }
        }

        public void End_Minigame4()
        {
            GameState gameState = MiniGameManagerBase.Instance.CurrentGameState;
            int houses =  MiniGamesController.Instance? MiniGamesController.Instance.WalkValue: 0;
            bool isPlayer = BoardController.BoardManager.Instance? BoardController.BoardManager.Instance.PlayerTurn : false;

            descritivePanel_MG_1.SetActive(true);


            switch(gameState)
            {
                case GameState.PlayerWinTheGame:
                    AudioEvents.WonSound?.Invoke();
                    winOrLoseText.text = "Você Ganhou!";

                    signalsFeedback.sprite = green;

                    signalsText.text = "Você acertou todas as cartas!";

                     if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";

                        housesToWalkText.text = isPlayer ? "AVANCE " + (houses).ToString() + casas : "OPONENTE VOLTE " + (houses).ToString() + casas + ".";
                    }

                    break;

                case GameState.IaWinTheGame:
                    AudioEvents.LooseSound?.Invoke();
                    winOrLoseText.text = "Você Perdeu!";
                    signalsFeedback.sprite = red;
                    signalsText.text = "Você não acertou todas as cartas!";
                    if (BoardController.BoardManager.Instance)
                    {
                        string casas = houses > 1 ? " CASAS" : " CASA";
                        housesToWalkText.text = isPlayer ? "VOLTE " + (houses).ToString() + casas : "OPONENTE AVANÇA " + (houses).ToString() + casas + ".";
                    }
                    break;

                // For minigame 4 a tie plays the loss sound and shows the "Você Perdeu!" heading
                // with the yellow sprite.
                case GameState.Tie:
                    AudioEvents.LooseSound?.Invoke();
                    winOrLoseText.text = "Você Perdeu!";
                    signalsFeedback.sprite = yellow;
                    signalsText.text = "Você quase acertou todas as cartas!";
                    if (BoardController.BoardManager.Instance)
                    {
                        housesToWalkText.text = "NINGUÉM AVANÇA CASAS.";
                    }
                    break;
            }
        }
    }
}
