/*
 * Runs mini-game 3: NPCs queue in four lines, the player picks a line and sends its front NPC
 * across, then walks over after it, while a timed AI earns points or loses lives on its own.
 * EndTutorial starts the countdown, and StartGame launches the first NPC, the NPC spawner and the
 * AI loop. Cross moves the front NPC, shifts its line and sends the player. The round ends when
 * either side reaches AmountOfPeople points or the player's lives reach zero. EndGame then stops
 * every coroutine, clears the NPCs and reports the state to MiniGamesController.
 */
using System.Collections;
using System.Collections.Generic;
using Zenbedor.UI;
using _Scripts.MiniGames._3.NPC;
using _Scripts.Singleton;
using BoardController.Misc;
using Misc.Audios;
using MiniGames._0.UI;
using MiniGames._2;
using UnityEngine;
using Random = UnityEngine.Random;

namespace MiniGames._3
{
    public class Minigame3Manager : MiniGameManagerBase
    {

        [Header("ScriptsReferences")]
        private InputManagerMinigame3 inputs;
        
        private UIMinigame2 uiManager;

        [Header("OtherVariables")]
        public ItensUI itensUi;


        /// <summary>
        /// One list per line, with the front of the line at index 0; the index matches
        /// inputs.CurrentIndex, lines, positionsSpawn and both walk-position lists. The lists are
        /// created in Initialize.
        /// </summary>
        private List<Npc>[] npcs = new List<Npc>[4];
        
        /// <summary>
        /// Each line's children are its queue slots; child i is where the NPC at list index i
        /// waits.
        /// </summary>
        [SerializeField] private Transform[] lines;
        
        [SerializeField] private List<PositionWalk> _positionsWalkNpc = new List<PositionWalk>();

        [SerializeField] private List<PositionWalk> _positionsWalkPlayer = new List<PositionWalk>();
        
        [SerializeField] public Transform[] positionsSpawn;

        public CountStartMiniGame countStartMiniGame;
        [SerializeField] private GameObject npcPrefab;

        private const int MinTimeToSpawn = 2, MaxTimeToSpawn = 5;
        
        /// <summary>
        /// Points either side needs to win the round.
        /// </summary>
        public int AmountOfPeople { get; private set; } = 8;
        
        /// <summary>
        /// Set when the player starts crossing and blocks Move; in this class only BackCrossPlayer
        /// clears it.
        /// </summary>
        public bool playerCrossing { get; private set; }
        
        public bool BackingPlayer { get; private set; }


        private int pontosPlayer;

        private int pontosIa;
        
        /// <summary>
        /// Cleared by Cross and set again one second later by DelayCross, so at most one crossing
        /// starts per second.
        /// </summary>
        public bool _canCross = true;

        public Transform finalPos;


        /// <summary>
        /// The agent speed saved in Initialize and restored at the end of BackCrossPlayer.
        /// </summary>
        private float currenPlayerSpeed;
        
        /// <summary>
        /// Static, so the life arrays below can be sized from them; Initialize gives the player
        /// full lives again for each round.
        /// </summary>
        private static int playerlifes = 3;
        private static int iaLifes = 3;
        
        public int PontosPlayer
        {
            get { return pontosPlayer; }
            set
            {
                // Scores clamp at 0, and every change refreshes both texts and can end the round.
                if (value < 0)
                {
                    value = 0; 
                }

                pontosPlayer = value;
                uiManager.SetTexts(pontosPlayer,pontosIa);
                CheckPoints();
            }
        }
        public int PontosIa
        {
            get
            {
            
                return pontosIa;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;

                }
                pontosIa = value;

                uiManager.SetTexts(pontosPlayer,pontosIa);
                // Reaching AmountOfPeople ends the round as an AI win.
                CheckPoints();
            }
        }

        public int Lifes
        {
            get => playerlifes;
            set
            {
                // Never below 0: the life arrays are sized from it when the next round is made.
                if (value < 0)
                {
                    value = 0;
                }
                playerlifes = value;
                CheckGameOver();
            }
        }
        public int IaLifes
        {
            get => iaLifes;
            set
            {
                // Never below 0: the life arrays are sized from it when the next round is made.
                if (value < 0)
                {
                    value = 0;
                }
                iaLifes = value;
                CheckGameOver();
            }
        }

        /// <summary>
        /// Sized from the starting lives; the life shown at the new count is hidden, none at the
        /// full count, so Lifes must stay between 0 and its length.
        /// </summary>
        [SerializeField] private GameObject[] playerLifesObj = new GameObject[playerlifes];
        [SerializeField] private GameObject[] iaLifesObj = new GameObject[iaLifes];

        /// <summary>
        /// Runs on every life change and hides the icon at the player's current count, none while
        /// the player has all lives (an AI life change); only the player running out ends the round.
        /// </summary>
        private void CheckGameOver()
        {
            Debug.Log("Gameover");
            if (GameEnded)
            { return; }

            if (playerLifesObj.Length==0 || playerlifes >= playerLifesObj.Length)
            {
                return;
            }
            // With three icons: losing lives 3 to 2 hides icon 2, 2 to 1 hides icon 1, and 1 to 0
            // hides icon 0 and ends the round as an AI win.
            playerLifesObj[playerlifes].SetActive(false);
            if (playerlifes <= 0)
            {
                CurrentGameState = GameState.IaWinTheGame;
                EndGame();
            }
            
        }
        private void CheckPoints()
        {
            // Checked on every score change, with the player tested before the AI.
            if (pontosPlayer >= AmountOfPeople)
            {
                CurrentGameState = GameState.PlayerWinTheGame;
                EndGame();
            }
            else if (pontosIa >= AmountOfPeople)
            {
                CurrentGameState = GameState.IaWinTheGame;
                EndGame();
            }
        }
        /// <summary>
        /// Called from the base Start. It caches the input and UI components on this object, saves
        /// the player's normal agent speed and restores full lives. It must run before StartGame
        /// because the npcs lists are created here.
        /// </summary>
        public override void Initialize()
        {
            inputs = GetComponent<InputManagerMinigame3>();
            currenPlayerSpeed = inputs.playerDestination.navMeshAgent.speed;
            uiManager = GetComponent<UIMinigame2>();
            playerlifes = 3;

            for (int i = 0; i < npcs.Length; i++)
            {
                npcs[i] = new List<Npc>();
            }
        }

        public void StartedGame()
        {
            countStartMiniGame.StarMiniGame();
        }
        
        /// <summary>
        /// Opens clicking, spawns the first NPC at once and starts the spawner and AI loops.
        /// </summary>
        public override void StartGame()
        {
            base.StartGame();
            StartCoroutine(EnterNpcRoutine());
            inputs.CanClick = true;

            EnterNpc();
            StartCoroutine(PlayIa());
        }

        private IEnumerator EnterNpcRoutine()
        {
            // Integer Random.Range gives 8 to 11 seconds between spawns; each run schedules the
            // next until GameEnded or StopAllCoroutines.
            yield return new WaitForSeconds(Random.Range(8, 12));
            if (GameEnded)
            {
                yield break;
            }
            EnterNpc();
            StartCoroutine(EnterNpcRoutine());
        }

        /// <summary>
        /// Spawns one NPC at the spawn point of a random open line and sends it to that line's next
        /// free slot; does nothing when every line is full.
        /// </summary>
        public void EnterNpc()
        {
            int line = FindRandomNotFilledLine();

            if (line == -1)
            {
                return;
            }
            var spawnPos = positionsSpawn[line];

            List<Vector3> walkPoint = new List<Vector3>();

            // The next free child is the current count: with two NPCs already queued, the new one
            // walks to child 2.
            int walkIndex = npcs[line].Count;

            walkPoint.Add(lines[line].GetChild(walkIndex).position);

           
            var npc = Instantiate(npcPrefab, spawnPos.position, Quaternion.identity).GetComponent<Npc>();
            npcs[line].Add(npc);
            npc.currentIndex = line;
            npc.SetType(RandomEnumValues.RandomEnumValue<NpcType>());
            AudioEvents.EnterNpc?.Invoke();
            StartCoroutine(npc.MoveNpc(walkPoint, NpcState.Walking));
        }

        int FindRandomNotFilledLine()
        {
            List<int> lines = new List<int>();

            for (int i = 0; i < npcs.Length; i++)
            {
                // A line stays open while its count is below childCount-1, so a line with 5
                // children takes at most 4 NPCs; -1 means every line is full.
                if (npcs[i].Count < this.lines[i].childCount-1)
                {
                    lines.Add(i);
                }
            }
            
            return lines.Count != 0 ? lines[Random.Range(0,lines.Count)] : -1;
            
        }


        /// <summary>
        /// Needs the player standing still at a line whose front NPC has stopped, with _canCross
        /// set.
        /// </summary>
        public void Cross()
        {
            
            if (inputs.playerDestination.IsWalking) {return;}
            if (npcs[inputs.CurrentIndex].Count == 0)
            {
                return;
            }
            if (npcs[inputs.CurrentIndex][0].State != NpcState.Stopped)
            {
                return;
            }
            if(!_canCross) return;
            _canCross = false;
            var npc = npcs[inputs.CurrentIndex][0];
                
            List<Vector3> walkPoint = new List<Vector3>();
            walkPoint.Add(_positionsWalkNpc[inputs.CurrentIndex].initialPos.position);
            walkPoint.Add(_positionsWalkNpc[inputs.CurrentIndex].finalPos.position);

            // The front NPC walks this line's crossing from initialPos to finalPos and is then
            // dropped from the list, which is why DestroyNPC also sweeps the scene for Npc
            // objects.
            StartCoroutine(npc.MoveNpc(walkPoint, NpcState.Crossing));
            
            
            RemoveFirstOfTheLine(inputs.CurrentIndex);
            // Shifts the rest forward so the NPC at index i moves to child i.
            UpdateLine(inputs.CurrentIndex);
            inputs.CanClick = false;
            
            
            // Both coroutines wait one second: DelayCross reopens crossing and clicking, while
            // CrossPlayer sends the player after the NPC.
            StartCoroutine(DelayCross());
            StartCoroutine(CrossPlayer());
        }

        public void RemoveFirstOfTheLine(int line)
        {
            if (npcs[line].Count>0)
            {
                npcs[line].RemoveAt(0);
            }
        }

        void SetPlayerSpeed(float speed)
        {
            inputs.playerDestination.navMeshAgent.speed = speed;
        }

        IEnumerator DelayCross()
        {
            yield return new WaitForSeconds(1f);
            _canCross = true;
            inputs.CanClick = true;
        }

        public override void EndTutorial()
        {
            base.EndTutorial();
            StartedGame();
        }

        public void UpdateLine(int index)
        {
            for (int i = 0; i < npcs[index].Count; i++)
            {
                List<Vector3> walkPoint = new List<Vector3>();
                walkPoint.Add(lines[index].GetChild(i).position);
                
               StartCoroutine(npcs[index][i].MoveNpc(walkPoint, NpcState.Walking));
            }
        }
        
        IEnumerator CrossPlayer()
        {
            yield return new WaitForSeconds(1f);
            // Faster crossing speed; the saved speed comes back in BackCrossPlayer.
            SetPlayerSpeed(4.8f);

            playerCrossing = true;
            // Heads to the start of this line's crossing path, then half a second later to its
            // end.
            inputs.playerDestination.SetDestination(_positionsWalkPlayer[inputs.currentIndex].initialPos.position);

            yield return new WaitForSeconds(.5f);
            inputs.playerDestination.SetDestination(_positionsWalkPlayer[inputs.currentIndex].finalPos.position);
        }

        /// <summary>
        /// Walks the player back at speed 15 to the path start and then to its place at the line.
        /// After 2.7 seconds in all it clears playerCrossing and BackingPlayer and restores the
        /// saved speed.
        /// </summary>
        public IEnumerator BackCrossPlayer()
        {
            SetPlayerSpeed(15);
            BackingPlayer = true;
            inputs.playerDestination.SetDestination(_positionsWalkPlayer[inputs.currentIndex].initialPos.position);

            yield return new WaitForSeconds(.5f);
            inputs.playerDestination.SetDestination(inputs.placesPlayer[inputs.currentIndex].position);

            yield return new WaitForSeconds(2.2f);
            playerCrossing = false;
            BackingPlayer = false;
            SetPlayerSpeed(currenPlayerSpeed);


        }

        IEnumerator PlayIa()
        {
            // Integer Random.Range gives a turn every 6 or 7 seconds.
            yield return new WaitForSeconds((float)Random.Range(6, 8));
            int current;
            // Values 30 to 99 out of 0 to 99 mean 70% of turns give the AI a point and the other
            // 30% cost it a life; either change can end the round through CheckPoints or
            // CheckGameOver.
            if (Random.Range(0,100) >= 30)
            {
                current = PontosIa;
                PontosIa = current + 1;					
            }
            else
            {
                current = IaLifes;
                IaLifes = current - 1;	

            }
            // Reschedules itself only while the round has not ended.
            if (!GameEnded)
            {
                StartCoroutine(PlayIa());   
            }
        }

        /// <summary>
        /// StopAllCoroutines halts the spawner, the AI loop and any crossing coroutines before
        /// clean-up; base.EndGame runs later, inside DestroyNPC.
        /// </summary>
        public override void EndGame()
        {   
            StopAllCoroutines();
            StartCoroutine(DestroyNPC());
        }


        private IEnumerator DestroyNPC()
        {
            yield return new WaitForSeconds(.5f);

            for (int i = 0; i < npcs.Length; i++)
            {
                for (int j = 0; j < npcs[i].Count; j++)
                {
                    Destroy(npcs[i][j].gameObject);
                }
            }
            
            // Also catches NPCs that are no longer in the lists, such as those crossing.
            Npc[] allNPC = FindObjectsOfType<Npc>();

            foreach (Npc npc in allNPC)
            {
                Destroy(npc.gameObject);
            }

            base.EndGame();

            var endPopup = Manager.Instance.GetEntity<EndGamePopup>();

            for (int i = 0; i < npcs.Length; i++)
            {
                for (int j = 0; j < npcs[i].Count; j++)
                {
                    Destroy(npcs[i][j].gameObject);
                }
            }
            // Pauses the game and marks it ended, then shows the popup, reports CurrentGameState
            // to MiniGamesController and passes the player's remaining lives to the popup.
            Manager.Instance.PauseGame();
            GameEnded = true;
            endPopup.Show();
            MiniGamesController.Instance.EndMiniGame(CurrentGameState);
            endPopup.End_Minigame3(Lifes);

        }
        
       
    }
}
