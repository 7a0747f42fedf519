/*
 * Generates a numbered, left-to-right board of slot prefabs with a road strip beside it, then
 * hands the result to BoardManager, the cloud spawner and the camera. Start runs Initialize and
 * then Create, which clears the previous board, lays six lead-in roads from x = -36, places a
 * first slot at x = 0, five random groups of playable slots joined by four transition slots, and a
 * final slot. Every slot passes through InsertSlot, which moves the shared positionToSpwan cursor
 * 6 units along X. InsertSlot's call for the final slot, recognised by boardOver, also adds the
 * school, transition compositions, notifications and trailing roads.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace BoardController
{
    public class Board : MonoBehaviour
    {
        /// <summary>
        /// Prefab placed beside slots tagged SpecialMiniGameSlot; portalSemaforo is the one used
        /// for SpecialSemaphoreSlot. InsertPortal instantiates both.
        /// </summary>
        [SerializeField] GameObject portal;
        [SerializeField] GameObject portalSemaforo;

        [SerializeField] HousesSpawn housesSpawn;
        /// <summary>
        /// Counts roads since houses were last requested. InsertRoad asks housesSpawn for houses
        /// when it is 0 and wraps it at 3, so houses come with the 1st, 4th, 7th road and so on.
        /// ResetState leaves it alone, so the rhythm carries on across Create calls.
        /// </summary>
        int countToSpawnHousesAgain = 0;

        //Controle de bioma
        string bioma;
        //-------------

        [SerializeField] CloudSpawn cloudSpawn;
        //Instancia o próximo bloco em relação a coordenada do bloco anterior.
        [SerializeField] BoardCompositions boardCompositions;
        /// <summary>
        /// Receives the X positions where neighbouring slots change biome, computed by
        /// InsertTransitionComposition once the board is complete.
        /// </summary>
        [SerializeField] TransitionsCompositions transitionsCompositions;
        float slotOffset;
        int boardSize; //tamanho do Board 

        //List para determinar o bioma e em qual lado do mesmo estará as slots de transição e vazia
        //Board Banco de Dados, Storage Data

        //Bioma Azul e direita verde
        [SerializeField] List<GameObject> blueAndGreenSlots;

        //Bioma Azul e direita amarelo
        [SerializeField] List<GameObject> blueAndYellowSlots;

        //Bioma Amarelo e direita Azul
        [SerializeField] List<GameObject> yellowAndBlueSlots;

        //Bioma Amarelo e direita verde
        [SerializeField] List<GameObject> yellowAndGrenSlots;



        //Slots de Transição
        [SerializeField] List<GameObject> transitionsSlots;

        //Slots iniciais e finais
        [SerializeField] List<GameObject> emptyFirstSlots;
        /// <summary>
        /// Final slot prefabs, indexed 2 * typeOfBlock + a random 0 or 1 in InsertLastEmptySlot, so
        /// indices 0 to 7 are read.
        /// </summary>
        [SerializeField] List<GameObject> emptyLastSlots;
        [SerializeField] GameObject boardParent;
        [SerializeField] GameObject roadParent;
        /// <summary>
        /// Road pieces: index 0 is the first lead-in road, index 1 the regular piece used beside
        /// slots, and index 2 the last trailing piece.
        /// </summary>
        [SerializeField] List<GameObject> road;
        [SerializeField] GameObject school;
        /// <summary>
        /// Four scene objects toggled by InsertRandomInitialSlot: entries 0 and 1 are shown for a
        /// Yellow start, 2 and 3 for a Blue start.
        /// </summary>
        [SerializeField] List<GameObject> firstBlocks;
        /// <summary>
        /// Current slot family, 0 to 3: 0 reads yellowAndGrenSlots, 1 yellowAndBlueSlots, 2
        /// blueAndYellowSlots and 3 blueAndGreenSlots. Families 0 and 1 give biome Yellow, 2 and 3
        /// give Blue. It changes only at the first slot and at each transition.
        /// </summary>
        int typeOfBlock;

        /// <summary>
        /// Family before the latest transition; paired with typeOfBlock it selects the transition
        /// prefab.
        /// </summary>
        int lastTypeOfBlock;
        int randomLastSlot;
        int finalSlot;
        /// <summary>
        /// Set by InsertTransitionBlock so the next empty or special slot is drawn from
        /// GetRandomTransitionSlot, which clears it again, so only one slot per transition takes
        /// that path.
        /// </summary>
        bool isInTransitionSlot;
        int countBlocksOfTheCenary;
        /// <summary>
        /// Becomes true once InsertPlayableSlots finishes, so only the final slot's InsertSlot call
        /// runs the end-of-board steps.
        /// </summary>
        bool boardOver = false;

        /// <summary>
        /// Every instantiated slot in board order; its index equals the number printed on the slot.
        /// </summary>
        [SerializeField] List<GameObject> level;

        //Guarda a posição dos slots posteriormente da criação.
        [SerializeField] List<Vector3> slotOffsetPositions;
        /// <summary>
        /// Scratch result shared by GetRandomSlot and GetRandomTransitionSlot. When the transition
        /// switch calls GetRandomSlot, that call writes it and returns it.
        /// </summary>
        GameObject block;
        GameObject lastEmptySlotInserted;
        /// <summary>
        /// Length of the current run of empty slots; specialSlotsInserted holds the run of special
        /// ones. Inserting one kind zeroes the other, so at most one of them is non-zero.
        /// </summary>
        int emptySlotsInsertded;
        int specialSlotsInserted;
        int countBoardsize;
        int randomSlot;
        int randomSpecialSlot;
        float lastInstance;
        float ySpawnerPosition;
        /// <summary>
        /// Slots built as real transitions. InsertTransitionComposition reads them to find biome
        /// borders.
        /// </summary>
        List<GameObject> transitions = new List<GameObject>();
        //Estradas, portais e escola instanciados, para o próximo Create os remover.
        List<GameObject> built = new List<GameObject>();

        /// <summary>
        /// Set by InsertEmptySlot and InsertSpecialSlot. InsertSlot reads it to choose between a
        /// portal with a special tag and the EmptySlot tag.
        /// </summary>
        bool isSpecialSlot;

        //Flag para mudar a posição Z.
        bool isFirstOrFinalSlot;

        //Eixo Y para elevar o nivel
        const float BoardLevelUp = 2f;
        const float BoardLevelDown = 2f;

        //Fazendo uma analogia, seria as ruas no chão para poder passar carros(slots), 
        //pode ser alterado os espaçamentos dependendo do board necessitado;
        const int SpaceToSpawn = 6;

        //Regra de negócio do specialslots
        const int MaxSpecialSlotRepeat = 3;

        //Regra de negócio dos empty slots
        const int MaxEmptySlotRepeat = 2;

        //Vetor para passar as posições
        Vector3 position;
        Vector3 lastPosition;

        //Objeto posição onde o incializar será instanciado, Child de Board_0;
        [SerializeField] Transform positionToSpwan;

        /// <summary>
        /// While true, InsertRoad advances the cursor itself. It is set only around the lead-in
        /// roads in Create, because InsertSlot advances the cursor for slot roads.
        /// </summary>
        bool firstRoadInsert;

        /// <summary>
        /// Random.Range with ints excludes the maximum, so each group has 5 to 10 slots.
        /// </summary>
        const int MinBlocks = 5;
        const int MaxBlocks = 11;
        const int MaxTransitions = 5;

        /// <summary>
        /// Set only for the final slot. It suppresses the slot's own road, the first-slot
        /// composition and the cursor step.
        /// </summary>
        bool lastSlot;
        /// <summary>
        /// Marks the slot being built as a transition so InsertSlot records it in transitions.
        /// GetRandomSlot clears it, so a transition whose family did not change is not recorded.
        /// </summary>
        bool transitionTrue;

        /// <summary>
        /// Running slot number. It is read for the label of the slot being built and incremented
        /// afterwards, so after Create it equals the total slot count.
        /// </summary>
        public int CountBoardsize
        {
            get { return countBoardsize; }
            set { countBoardsize = value; }
        }

        /// <summary>
        /// Initialize has to come first: ResetState inside Create iterates level, which Initialize
        /// creates.
        /// </summary>
        void Start()
        {
            Initialize();
            Create();
        }

        void Initialize()
        {
            level = new List<GameObject>();
        }

        void ResetState()
        {
            // Clears the slots, roads, portals and school of a previous Create, and its numbering,
            // transitions and camera positions. Houses and compositions belong to their spawners.
            foreach(var obj in level)
            {
                Destroy(obj);
            }
            level.Clear(); 

            foreach(var obj in built)
            {
                Destroy(obj);
            }
            built.Clear();
            transitions.Clear();
            slotOffsetPositions.Clear();
            // Numbering restarts so labels begin at 0 again.
            countBoardsize = 0;

            emptySlotsInsertded = specialSlotsInserted = 0;

            boardOver = false;
            lastSlot = false;

            isInTransitionSlot = false;
        }

        public void Create()
        {
            ResetState();

            // Lead-in roads start six steps left of the first slot. With firstRoadInsert set, each
            // InsertRoad moves the cursor 6, so the six roads sit at x = -36, -30, ..., -6.
            positionToSpwan.transform.position = new Vector3(-36, 0, 0);

            firstRoadInsert = true;

            InsertRoad(road[0]);
            for (int i = 0; i < 5; i++)
            {
                InsertRoad(road[1]);
            }

            firstRoadInsert = false;

            // The cursor goes back to the origin, so the first slot lands at x = 0 with Y and Z at
            // 0.
            positionToSpwan.transform.position = new Vector3(0, 0, 0);

            InsertFirstEmptySlot();

            InsertPlayableSlots();

            // Runs after InsertPlayableSlots has set boardOver, so this slot's InsertSlot call
            // finishes the board.
            InsertLastEmptySlot();


        }

        void InsertPlayableSlots()
        {
            countBlocksOfTheCenary = Random.Range(MinBlocks, MaxBlocks);

            // Five groups, with a transition slot after each of the first four. That gives 4
            // transitions and 5*5+4 = 29 to 5*10+4 = 54 playable slots, or 31 to 56 slots counting
            // the first and last.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < countBlocksOfTheCenary; j++)
                {
                    // Run limits: three specials in a row force an empty slot, and two empties in
                    // a row force a special one; otherwise a coin flip decides. For example
                    // special, special, special forces an empty slot, which resets the special run
                    // to 0.
                    if (specialSlotsInserted >= MaxSpecialSlotRepeat)
                    {
                        InsertEmptySlot();
                    }
                    else
                    if (emptySlotsInsertded >= MaxEmptySlotRepeat)
                    {
                        InsertSpecialSlot();
                    }
                    else
                    {
                        InsertRandomSlot();
                    }
                }

                if (i < 4)
                {
                    InsertTransitionBlock();
                    countBlocksOfTheCenary = Random.Range(MinBlocks, MaxBlocks);
                }
            }
            boardOver = true;
        }

        void InsertTransitionBlock()
        {
            // The flag makes the next Insert*Slot call draw from GetRandomTransitionSlot. The new
            // family equals the old one 1 time in 4, and then that method returns a normal slot.
            isInTransitionSlot = true;

            lastTypeOfBlock = typeOfBlock;

            typeOfBlock = Random.Range(0, 4);

            // The transition slot obeys the same run limits as the playable slots and counts
            // toward them.
            if (specialSlotsInserted >= MaxSpecialSlotRepeat)
            {
                InsertEmptySlot();
            }
            else
            if (emptySlotsInsertded >= MaxEmptySlotRepeat)
            {
                InsertSpecialSlot();
            }
            else
            {
                InsertRandomSlot();
            }

        }

        void InsertFirstEmptySlot()
        {
            isFirstOrFinalSlot = true;
            isSpecialSlot = false;
            lastInstance = 0;

            InsertRandomInitialSlot();
        }

        void InsertLastEmptySlot()
        {
            isFirstOrFinalSlot = true;
            lastSlot = true;
            isSpecialSlot = false;

            #region SetFinalSlot
            // finalSlot becomes 2 * typeOfBlock + randomLastSlot; for example typeOfBlock 2 with
            // randomLastSlot 1 gives index 5.
            randomLastSlot = Random.Range(0, 2);

            switch (typeOfBlock)
            {
                case 0:
                    if (randomLastSlot == 0)
                    {
                        finalSlot = 0;

                    }
                    else
                    {
                        finalSlot = 1;
                    }
                    break;

                case 1:
                    if (randomLastSlot == 0)
                    {
                        finalSlot = 2;
                    }
                    else
                    {
                        finalSlot = 3;
                    }
                    break;
                case 2:
                    if (randomLastSlot == 0)
                    {
                        finalSlot = 4;
                    }
                    else
                    {
                        finalSlot = 5;
                    }
                    break;
                case 3:
                    if (randomLastSlot == 0)
                    {
                        finalSlot = 6;
                    }
                    else
                    {
                        finalSlot = 7;
                    }
                    break;
            }

            switch (typeOfBlock)
            {
                case 0:
                case 1:
                    bioma = "Yellow";
                    break;
                case 2:
                case 3:
                    bioma = "Blue";
                    break;
            }

            // With lastSlot set, InsertSlot places no road for this slot; the roads after it come
            // from InsertSlot's end-of-board loop.
            InsertSlot(emptyLastSlots[finalSlot], road[2]);

            #endregion
        }

        void InsertRandomInitialSlot()
        {
            // All four start decorations are hidden first, so on a rebuild only the pair for the
            // chosen biome stays visible.
            foreach(var item in firstBlocks)
            {
                item.SetActive(false);
            }

            // Chooses the starting family. emptyFirstSlots is indexed by it directly, so four
            // entries are read.
            typeOfBlock = Random.Range(0, 4);

            switch (typeOfBlock)
            {
                case 0:
                case 1:

                    bioma = "Yellow";

                    firstBlocks[0].SetActive(true);
                    firstBlocks[1].SetActive(true);
                    break;
                              

                case 2:
                case 3:

                    bioma = "Blue";

                    firstBlocks[2].SetActive(true);
                    firstBlocks[3].SetActive(true);
                    break;
            }

            InsertSlot(emptyFirstSlots[typeOfBlock], road[1]);
        }
        void InsertEmptySlot()
        {
            // Inside a transition the prefab depends on the old and new families. A null result
            // falls back to a regular slot of the new family.
            if (!isInTransitionSlot)
            {
                lastEmptySlotInserted = GetRandomSlot();
            }
            else
            {
                lastEmptySlotInserted = GetRandomTransitionSlot();
            }

            if (lastEmptySlotInserted == null)
            {
                lastEmptySlotInserted = GetRandomSlot();
            }

            isFirstOrFinalSlot = false;
            isSpecialSlot = false;

            InsertSlot(lastEmptySlotInserted, road[1]);

            // Counters change after InsertSlot, so a run limit takes effect from the next slot.
            emptySlotsInsertded++;
            specialSlotsInserted = 0;

        }

        void InsertSpecialSlot()
        {
            if (!isInTransitionSlot)
            {
                lastEmptySlotInserted = GetRandomSlot();
            }
            else
            {
                lastEmptySlotInserted = GetRandomTransitionSlot();
            }

            if (lastEmptySlotInserted == null)
            {
                lastEmptySlotInserted = GetRandomSlot();
            }

            isFirstOrFinalSlot = false;
            // Inside InsertSlot, a special slot gets a portal and loses its number label.
            isSpecialSlot = true;

            InsertSlot(lastEmptySlotInserted, road[1]);

            specialSlotsInserted++;
            emptySlotsInsertded = 0;
        }

        void InsertRandomSlot()
        {
            // Equal chance of empty and special; randomSlot only records the draw.
            switch (randomSlot = Random.Range(0, 2))
            {
                case 0:
                    InsertEmptySlot(); break;

                case 1:
                    InsertSpecialSlot(); break;

            }
        }

        /// <summary>
        /// retorna um slot aleatorio de acordo com o bioma
        /// </summary>
        /// <returns></returns>
        GameObject GetRandomSlot()
        {
            // Cleared here so a normal slot is not listed as a transition, even when
            // GetRandomTransitionSlot is the caller.
            transitionTrue = false;

            switch (typeOfBlock)
            {
                case 0:
                    block = yellowAndGrenSlots[Random.Range(0 , yellowAndGrenSlots.Count)];
                    break;

                case 1:
                    block = yellowAndBlueSlots[Random.Range(0 , yellowAndBlueSlots.Count)];
                    break;

                case 2:
                    block = blueAndYellowSlots[Random.Range(0 , blueAndYellowSlots.Count)];
                    break;

                case 3:
                    block = blueAndGreenSlots[Random.Range(0 , blueAndGreenSlots.Count)];
                    break;
            }

            switch (typeOfBlock)
            {
                case 0:
                case 1:
                    bioma = "Yellow";
                    break;
                case 2:
                case 3:
                    bioma = "Blue";
                    break;
            }

            return block;

        }

       
        /// <summary>
        /// Returns the slot that joins lastTypeOfBlock to typeOfBlock and sets bioma to match it.
        /// The same family gives a normal slot; otherwise the result is a fixed transitionsSlots
        /// entry, a random pick between two entries, or a pick from a regular slot list. Indices 0
        /// to 7 of transitionsSlots are read.
        /// </summary>
        GameObject GetRandomTransitionSlot()
        {
            transitionTrue = true;

            switch (typeOfBlock)
            {
                case 0:

                    switch (lastTypeOfBlock)
                    {
                        case 0:
                            block = GetRandomSlot();
                            break;
                        case 1:
                            block = transitionsSlots[0];
                            bioma = "Yellow";
                            break;

                        case 2:
                            block = transitionsSlots[1];
                            bioma = "Blue";
                            break;

                        case 3:
                            block = yellowAndGrenSlots[Random.Range(0, yellowAndGrenSlots.Count)];
                            bioma = "Yellow";
                            break;
                    }                    

                    break;

                case 1:

                    switch (lastTypeOfBlock)
                    {
                        case 0:
                            block = transitionsSlots[2];
                            bioma = "Yellow";
                            break;
                        case 1:
                            block = GetRandomSlot();
                            break;

                        case 2:

                            #region UniaoBiomas
                           // Random.Range(3, 5) yields 3 or 4; 3 counts as Yellow and 4 as Blue.
                           int index =  Random.Range(3, 5);
                            block = transitionsSlots[index];

                            if(index == 3)
                            {
                                bioma = "Yellow";
                            }
                            else
                            {
                                bioma = "Blue";
                            }

                            #endregion

                           break;

                        case 3:

                            block = transitionsSlots[2];
                            bioma = "Yellow";

                            break;
                    }
                    break;

                case 2:

                    switch (lastTypeOfBlock)
                    {
                        case 2:
                            block = GetRandomSlot();
                            break;
                        case 0:
                            block = transitionsSlots[5];
                            bioma = "Blue";
                            break;

                        case 1:

                            #region UniaoBiomas
                            // Yields 6 or 7; 6 counts as Yellow and 7 as Blue.
                            int index = Random.Range(6, 8);
                            block = transitionsSlots[index];

                            if (index == 6)
                            {
                                bioma = "Yellow";
                            }
                            else
                            {
                                bioma = "Blue";
                            }

                            #endregion

                                break;

                        case 3:

                            block = transitionsSlots[5];
                            bioma = "Blue";

                            break;
                    }
                    break;

                case 3:

                    switch (lastTypeOfBlock)
                    {
                        case 3:
                            block = GetRandomSlot();
                            break;

                        case 0:
                            block = blueAndGreenSlots[Random.Range(0 , blueAndGreenSlots.Count)];
                            bioma = "Blue";
                            break;

                        case 1:
                            block = transitionsSlots[0];
                            bioma = "Yellow";
                            break;

                        case 2:
                            block = transitionsSlots[1];
                            bioma = "Blue";

                            break;
                    }

                    break;                
            }
            // Cleared so that only one slot per transition takes this path.
            isInTransitionSlot = false;
            return block;
        }

        void InsertSlot(GameObject slot, GameObject roadSlot)
        {
            // The slot is placed at the cursor's current value.
            position = new Vector3(positionToSpwan.position.x, positionToSpwan.position.y, positionToSpwan.position.z);

            var obj = Instantiate(slot, position, Quaternion.identity, boardParent.transform);

            // Each slot prefab is expected to hold its label at child 0 of child 1.
            TextMeshPro txt = obj.transform.GetChild(1).GetChild(0).GetComponent<TextMeshPro>();
            txt.text = CountBoardsize.ToString();

            // Font size shrinks with the number of digits: 7 gets 24, 42 gets 18 and 105 gets 12.
            if (countBoardsize >= 100)
            {
                txt.fontSize = 12;
            }
            else if (countBoardsize >= 10)
            {
                txt.fontSize = 18;
            }
            else
            {
                txt.fontSize = 24;
            }

            // The method that chose the prefab set bioma just before, so the biome matches the
            // slot.
            if (bioma == "Yellow")
            {
                obj.GetComponent<Peca>().SetBiome(Biome.Yellow);
            }
            else
                if (bioma == "Blue")
            {
                obj.GetComponent<Peca>().SetBiome(Biome.Blue);
            }

            if (lastSlot == false)
            {
                // InsertRoad overwrites the position field with the road's coordinates (y - 1.5, z
                // + 29), and the composition calls below receive that value. X stays the slot's X.
                InsertRoad(roadSlot);
            }

            level.Add(obj);

            if(transitionTrue == true)
            {
                transitions.Add(obj);

                transitionTrue = false;
            }

            // Only the first slot gets a composition here; the final slot gets none at all.
            if (isFirstOrFinalSlot == true && lastSlot == false)
            {
                boardCompositions.ChooseeComposition(bioma , false , position);
            }

            if(isFirstOrFinalSlot == false && isSpecialSlot == true)
            {

                // Each special slot has equal odds of becoming a mini-game portal or a semaphore
                // portal. Only the semaphore variant passes true to ChooseeComposition.
                randomSpecialSlot = Random.Range(0, 2);

                GameObject objToSetInSlot;

                if (randomSpecialSlot == 0)
                {
                    obj.tag = "SpecialMiniGameSlot";
                    boardCompositions.ChooseeComposition(bioma , false , position);
                    objToSetInSlot = portal;
                }
                else
                {

                    obj.tag = "SpecialSemaphoreSlot";
                    boardCompositions.ChooseeComposition(bioma , true , position);
                    objToSetInSlot = portalSemaforo;
                }

                InsertPortal(obj.transform.position , objToSetInSlot);

                // Special slots show no number, though they still use one.
                txt.text = "";
            }
            else
                if (isFirstOrFinalSlot == false && isSpecialSlot == false)
                {

                     obj.tag = "EmptySlot";
                     boardCompositions.ChooseeComposition(bioma , false , position);
                }

            CountBoardsize = CountBoardsize + 1;

            // The final slot does not move the cursor, so the trailing roads start at its X.
            if(lastSlot == false)
            positionToSpwan.transform.position = new Vector3(positionToSpwan.position.x + 6f, ySpawnerPosition, 0);

            // Stores the cursor after the step. For every slot but the last this is the next
            // slot's position, and for the last it is its own; for example slots at 0, 6 and 12
            // (last) store 6, 12, 12.
            slotOffsetPositions.Add(positionToSpwan.transform.position);

            lastInstance = slot.transform.position.y;
            lastPosition = position;

            // Only the final slot gets past this point, because boardOver is set just before
            // InsertLastEmptySlot.
            if (boardOver == false)
                return;

            InsertSchool();

            InsertTransitionComposition();

            // level holds every slot at this point, and the last slot's number is CountBoardsize -
            // 1.
            BoardManager.Instance.BoardEnded(level);

           cloudSpawn.ReciveBoardSize(CountBoardsize);
           BoardManager.Instance.SetFinalHouseText(CountBoardsize - 1);

            BoardManager.Instance.SendListToCamera(slotOffsetPositions , CountBoardsize -1);

            // Eleven closing roads, ten regular ones with road[2] last, run from the final slot's
            // X in steps of 6. InsertRoad does not move the cursor here because firstRoadInsert is
            // false, so the loop moves it.
            for (int i = 0; i < MaxBlocks; i++)
            {
                if (i < 10)
                {
                    InsertRoad(road[1]);

                }
                else
                {
                    InsertRoad(road[2]);
                }
                positionToSpwan.transform.position = new Vector3(positionToSpwan.position.x + 6f, ySpawnerPosition, 0);

                position = new Vector3(positionToSpwan.position.x, positionToSpwan.position.y, positionToSpwan.position.z);

            }

        }

        void InsertSchool()
        {
            // Placed one step past the final slot at a fixed height and depth. It is parented to
            // this object rather than boardParent and added to built so the next Create removes
            // it.
            Vector3 pos = new Vector3(position.x + SpaceToSpawn, 4.21f, -8.6f);

            var obj = Instantiate(school, pos, Quaternion.identity, transform);
            built.Add(obj);

            obj.transform.eulerAngles = new Vector3(0, 90, 0);

            // Children 3 and 4 are the Yellow and Blue variants; only the one for the final biome
            // is shown.
            obj.transform.GetChild(3).gameObject.SetActive(false);
            obj.transform.GetChild(4).gameObject.SetActive(false);

            if (bioma == "Yellow")
            {
                obj.transform.GetChild(3).gameObject.SetActive(true);
            }
            else
                if(bioma == "Blue")
            {
                obj.transform.GetChild(4).gameObject.SetActive(true);
            }
        }

        void InsertTransitionComposition()
        {
            // A border is reported at the previous slot's X when that slot's biome differs from
            // the transition's. Otherwise it is reported at the transition's own X when the next
            // slot differs. Both neighbours exist: the first transition has index 6 or more, and
            // the final slot follows the last one.
            for (int i = 0; i < level.Count; i++)

            {
                for (int j = 0; j < transitions.Count; j++)
                {
                    if (level[i] == transitions[j])
                    {
                        if(level[i - 1].GetComponent<Peca>().biome != level[i].GetComponent<Peca>().biome)
                        {
                            transitionsCompositions.ReciveLocalToSpawn(new Vector3(level[i - 1].transform.position.x, 0 ,0));

                        }else
                        if (level[i + 1].GetComponent<Peca>().biome != level[i].GetComponent<Peca>().biome)
                        {
                            transitionsCompositions.ReciveLocalToSpawn(new Vector3(level[i].transform.position.x , 0, 0));
                        }
                    }
                }
            }
        }

        float LevelUp()
        {
            // The spawn height rises by the last slot prefab's own Y plus 2; for example 0 + 0.5 +
            // 2 = 2.5. The cursor takes this Y at its next step.
            ySpawnerPosition = ySpawnerPosition + lastInstance + BoardLevelUp;

            return ySpawnerPosition;
        }

        float LevelDown()
        {
            // Same as LevelUp but subtracts 2; for example 2.5 + 0.5 - 2 = 1.
            ySpawnerPosition = ySpawnerPosition + lastInstance - BoardLevelDown;
            return ySpawnerPosition;
        }

        float StabilizeLevel()
        {
            return ySpawnerPosition;
        }

        void InsertPortal(Vector3 pos , GameObject obj)
        {
            // The portal sits 3 units to the right of the slot at a fixed height and depth. It is
            // kept in built so ResetState destroys it.
            Vector3 positionFor = new Vector3(pos.x + 3, 4.2f, 3.15f);

            built.Add(Instantiate(obj, positionFor , Quaternion.identity, boardParent.transform));
        }

        void InsertRoad(GameObject roadSlot)
        {
            // Roads sit 1.5 below the cursor and 29 along Z, forming a parallel row.
            position = new Vector3(positionToSpwan.position.x, positionToSpwan.position.y - 1.5f, positionToSpwan.position.z + 29f);
            built.Add(Instantiate(roadSlot , position , Quaternion.identity, roadParent.transform));

            if(countToSpawnHousesAgain >= 3)
            {
                countToSpawnHousesAgain = 0;
            }

            if(countToSpawnHousesAgain < 1)
            {
                // The houses use the biome that is current when this road is built.
                housesSpawn.ChooseeHouses(bioma);
            }


            countToSpawnHousesAgain++;

            if (firstRoadInsert == true)
            positionToSpwan.transform.position = new Vector3(positionToSpwan.position.x + 6f, ySpawnerPosition, 0);

        }
    }
}
