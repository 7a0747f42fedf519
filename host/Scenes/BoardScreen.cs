using System.Collections.Generic;
using System.Linq;
using Board.Paralax;
using BoardController;
using CameraController;
using Cinemachine;
using MiniGames._0;
using PlayerAnimations;
using TMPro;
using UI;
using UI.Screens;
using UnityEngine;
using UnityEngine.AI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The board: BoardManager and what it refers to, the camera rig, both characters, the
        /// scenery spawners, the board UI (turns, dice, tutorial) and, last, the Board that
        /// generates the slots once the others have started.
        /// </summary>
        static partial void BoardScreen()
        {
            // Prefab templates sit active under an inactive holder, so their copies come out
            // active as copies of a prefab asset do.
            var prefabs = Obj("prefabs", active: false).transform;
            var manager = Add<BoardManager>("BoardManager");
            var slots = Add<Slots>("slots", manager.transform);
            var dice = Add<Dice>("dice", null, false);
            dice.Set("values", Enumerable.Range(1, 6).ToList())
                .Set("angle", new List<Vector3> { new(0, 0, 0), new(90, 0, 0), new(0, 0, 90), new(0, 0, -90), new(-90, 0, 0), new(180, 0, 0) });

            // Camera rig: the camera that flies over the board at the start, and the agent the
            // virtual camera follows between the characters.
            var rig = Add<CamerasMovimentBoard>("CamerasMovimentBoard");
            var cam = Add<Camera>("cam", rig.transform);
            cam.tag = "MainCamera";
            rig.Set("cam", cam.transform).Set("pos", Obj("pos", rig.transform).transform);
            var follow = Add<FollowCharacter>("followCharacter");
            follow.transform.position = new Vector3(-1, 4.21f, 1);
            follow.Set("navMeshAgent", follow.gameObject.AddComponent<NavMeshAgent>());
            var boardCameras = Obj("boardCameras");
            Add<CinemachineVirtualCamera>("virtualCamera", boardCameras.transform).Follow = follow.transform;
            var cameraCinemachine = Add<CameraCinemachine>("cameraCinemachine");

            // Both characters, then what walks them; CharactersBoard starts before Board places them.
            var player = BoardCharacter(PlayerModel("player"));
            var ia = BoardCharacter(OpponentModel("ia"));
            var characters = Add<CharactersBoard>("charactersBoard");
            characters.Set("followCharacter", follow)
                      .Set("playerAnimationsManager", player).Set("iaAnimationsManager", ia)
                      .Set("playerAgent", player).Set("iaAgent", ia);

            var cenary = Scenery(prefabs, out var houses, out var clouds, out var compositions, out var transitions);

            // The board's UI: house count, turn banner, dice panel and tutorial.
            var canvas = UIObj("gamePanelCanvas").transform;
            var gameUI = UI<GameUI>("gameUI", canvas);
            gameUI.Set("currentHouse", Text("currentHouse", gameUI.transform))
                  .Set("finalHouse", Text("finalHouse", gameUI.transform));
            var turnsUi = TurnBanner(gameUI.transform);
            var panelDice = DicePanel(canvas);
            BoardMiniGameParts(manager, canvas);
            BoardTutorial(canvas);
            // BoardManager.Start reads the semaphore banner's place; the banner itself comes with the
            // cards. What special slots open (the cards, the minigames) hangs on manager and canvas.
            var semaforo = UIObj("Semaforo", canvas);

            manager.Set("charactersBoard", characters).Set("charactersBoardUi", turnsUi).Set("diceCanvas", panelDice)
                   .Set("gameUI", gameUI).Set("cameraCinemachine", cameraCinemachine).Set("diceScript", dice)
                   .Set("slots", slots).Set("followCharacter", follow).Set("player", player).Set("ia", ia)
                   .Set("cenary", cenary).Set("boardCameras", boardCameras).Set("gamePanelCanvas", canvas.gameObject)
                   .Set("winnerText", Text("winnerText", canvas)).Set("dice", dice).Set("panelDice", panelDice)
                   .Set("cam", cam).Set("Semaforo", semaforo);

            // Last, so that every Start it relies on has run when it generates the slots.
            var board = Add<BoardController.Board>("BoardSlots");
            var firstBlocks = Enumerable.Range(0, 4).Select(i => Obj("firstBlocks" + i, board.transform)).ToList();
            GameObject Portal(string name) { var p = Obj(name, prefabs); Renderer<MeshRenderer>(p, name); return p; }
            board.Set("portal", Portal("portal")).Set("portalSemaforo", Portal("portalSemaforo"))
                 .Set("housesSpawn", houses).Set("cloudSpawn", clouds)
                 .Set("boardCompositions", compositions).Set("transitionsCompositions", transitions)
                 .Set("blueAndGreenSlots", SlotPrefabs("blueAndGreenSlots", 2, prefabs))
                 .Set("blueAndYellowSlots", SlotPrefabs("blueAndYellowSlots", 2, prefabs))
                 .Set("yellowAndBlueSlots", SlotPrefabs("yellowAndBlueSlots", 2, prefabs))
                 .Set("yellowAndGrenSlots", SlotPrefabs("yellowAndGrenSlots", 2, prefabs))
                 .Set("transitionsSlots", SlotPrefabs("transitionsSlots", 8, prefabs))
                 .Set("emptyFirstSlots", SlotPrefabs("emptyFirstSlots", 4, prefabs))
                 .Set("emptyLastSlots", SlotPrefabs("emptyLastSlots", 8, prefabs))
                 .Set("boardParent", Obj("boardParent", board.transform)).Set("roadParent", Obj("roadParent", board.transform))
                 .Set("road", Enumerable.Range(0, 3).Select(i => Obj("road" + i, prefabs)).ToList())
                 .Set("school", School(prefabs)).Set("firstBlocks", firstBlocks)
                 .Set("positionToSpwan", Obj("positionToSpwan", board.transform).transform);
            manager.Set("BoardSlots", board);
        }

        /// <summary>A character model with an agent to walk it over the board.</summary>
        private static AnimatorManagerBase BoardCharacter(GameObject model)
        {
            model.AddComponent<NavMeshAgent>().speed = 8;
            return model.GetComponent<AnimatorManagerBase>();
        }

        /// <summary>Slot prefabs: Peca, the two characters' spots at child 0 and the number label at child 1.</summary>
        private static List<GameObject> SlotPrefabs(string list, int count, Transform prefabs) => Enumerable.Range(0, count).Select(i =>
        {
            var slot = Obj(list + i, prefabs);
            slot.AddComponent<Peca>();
            Renderer<MeshRenderer>(slot, list + i);
            var spots = Obj("spots", slot.transform);
            Obj("playerSpot", spots.transform, new Vector3(3, 4.21f, 2.39f));
            Obj("opponentSpot", spots.transform, new Vector3(3, 4.21f, 0.8f));
            var label = Obj("label", slot.transform, new Vector3(3, 4.3f, -1));
            Add<TextMeshPro>("number", label.transform);
            return slot;
        }).ToList();

        /// <summary>The school past the last slot: its doors, a building and the Yellow and Blue fronts at children 3 and 4.</summary>
        private static GameObject School(Transform prefabs)
        {
            var school = Obj("school", prefabs);
            Renderer<MeshRenderer>(school, "school");
            Animator Door(string name) => Add<Animator>(name, school.transform);
            school.AddComponent<SchoolDoors>().Set("doorR", Door("doorR")).Set("doorL", Door("doorL"));
            Obj("building", school.transform);
            Obj("yellow", school.transform);
            Obj("blue", school.transform);
            return school;
        }

        /// <summary>The scenery spawners and their prefabs, under cenary.</summary>
        private static GameObject Scenery(Transform prefabs, out HousesSpawn houses, out CloudSpawn clouds,
            out BoardCompositions compositions, out TransitionsCompositions transitions)
        {
            var cenary = Obj("cenary");
            List<GameObject> Pieces(string list, int count) => Enumerable.Range(0, count).Select(i => Obj(list + i, prefabs)).ToList();
            // HousesSpawn lines houses up by their first child's mesh width.
            List<GameObject> Houses(string list) => Pieces(list, 4).Select(house =>
            {
                Renderer<MeshRenderer>(Obj(house.name + "Mesh", house.transform), house.name).transform.localScale = new Vector3(5, 4, 5);
                return house;
            }).ToList();
            houses = Add<HousesSpawn>("housesSpawn", cenary.transform)
                .Set("blueBiomaHouses", Houses("blueBiomaHouses")).Set("yellowBiomaHouses", Houses("yellowBiomaHouses"))
                .Set("bothBiomaHouses", Houses("bothBiomaHouses"));
            compositions = Add<BoardCompositions>("boardCompositions", cenary.transform)
                .Set("blueBioma", Pieces("blueBioma", 1)).Set("yellowBioma", Pieces("yellowBioma", 1)).Set("bothBioma", Pieces("bothBioma", 1))
                .Set("semaphoresBlueBioma", Pieces("semaphoresBlueBioma", 1)).Set("semaphoresBothBioma", Pieces("semaphoresBothBioma", 1));
            transitions = Add<TransitionsCompositions>("transitionsCompositions", cenary.transform)
                .Set("pilar", Pieces("pilar", 2)).Set("middle", Pieces("middle", 2));

            // Clouds, birds and cars drift along x; reaching a Paralax trigger sends them back to the start.
            var initialPos = Obj("initialPos", cenary.transform, new Vector3(-40, 18, 120));
            var initialBox = Box(initialPos, true, new Vector3(1, 20, 1));
            Sine Drifter(string name, bool collider)
            {
                var go = Obj(name, prefabs);
                if (collider) Box(go);
                return go.AddComponent<Sine>().Set("range", new Vector3(0, 1, 0)).Set("axisToMove", Vector3.right);
            }
            var cloud = Drifter("cloud", true);
            var bird = Drifter("bird", false);
            bird.bird = true;
            bird.gameObject.AddComponent<Animator>();
            var car = Drifter("car", true);
            car.isCar = true;
            var carMesh = Renderer<MeshRenderer>(car.gameObject, "car");
            car.gameObject.AddComponent<CarAndBus>().Set("meshRender", carMesh)
               .Set("bus", Obj("bus", car.transform)).Set("car", Obj("carBody", car.transform));
            var final = Obj("final", prefabs, tag: "Paralax");
            Box(final, true, new Vector3(2, 200, 200));
            clouds = Add<CloudSpawn>("cloudSpawn", cenary.transform)
                .Set("cloud", cloud).Set("initialPos", initialBox).Set("final", final).Set("car", car)
                .Set("carParent", Obj("carParent", cenary.transform)).Set("bird", bird);
            Add<ParalaxController>("ParalaxController", cenary.transform)
                .Set("initialObj", initialBox)
                .Set("initialPosCars", Obj("initialPosCars", cenary.transform, new Vector3(-60, 1, 40)).transform)
                .Set("finalPosCars", Obj("finalPosCars", cenary.transform, new Vector3(400, 1, 40)).transform);
            return cenary;
        }

        /// <summary>Whose turn it is: the two portraits, their current/next labels and the anchors they move between.</summary>
        private static CharactersBoardUi TurnBanner(Transform parent)
        {
            var ui = UI<CharactersBoardUi>("charactersBoardUi", parent);
            var t = ui.transform;
            var turns = UIObj("turns", t);
            var turnParent = UIObj("turnParent", turns.transform);
            var animator = turnParent.AddComponent<Animator>();
            GameObject Portrait(string name, string side, string current, string next)
            {
                var portrait = UIObj(name, turnParent.transform);
                ui.Set(side + "TurnImage", Image(side + "TurnImage", portrait.transform))
                  .Set(side + "CurrentTurnText", Text(side + "CurrentTurnText", portrait.transform, current).gameObject)
                  .Set(side + "NextTurnText", Text(side + "NextTurnText", portrait.transform, next).gameObject);
                return portrait;
            }
            ui.Set("playerUI", Portrait("playerUI", "player", "Sua vez!", "Você joga em seguida"))
              .Set("iaUi", Portrait("iaUi", "ia", "Vez do oponente", "Oponente joga em seguida"))
              .Set("arrows", UIObj("arrows", turnParent.transform))
              .Set("trocaText", Text("trocaText", turnParent.transform, "Troca de turno", false).gameObject)
              .Set("turns", turns).Set("turnParent", turnParent).Set("parentAnimator", new[] { animator })
              .Set("middlePos", UIObj("middlePos", t).transform).Set("cornerPos", Obj("cornerPos", t, new Vector3(-700, 400, 0)).transform)
              .Set("currentTurnPos", Obj("currentTurnPos", t, new Vector3(0, 40, 0)).transform)
              .Set("nextTurnpos", Obj("nextTurnpos", t, new Vector3(0, -40, 0)).transform)
              .Set("currentTurnSprite", Sprite("currentTurnSprite")).Set("nextTurnSprite", Sprite("nextTurnSprite"))
              .Set("mask", Image("mask", t, active: false).gameObject);
            return ui;
        }

        /// <summary>The dice panel: the roll prompt and the result, each with its button.</summary>
        private static DiceCanvasController DicePanel(Transform canvas)
        {
            var panel = UI<DiceCanvasController>("panelDice", canvas, false);
            var descriptive = Image("descriptive", panel.transform);
            var result = Image("descriptiveDiceValue", panel.transform);
            return panel.Set("rollDiceButton", Button("rollDiceButton", descriptive.transform, sprite: "rollDiceButton"))
                        .Set("nextPartButton", Button("nextPartButton", result.transform, sprite: "nextPartButton"))
                        .Set("descriptive", descriptive).Set("descriptiveText", Text("descriptiveText", descriptive.transform))
                        .Set("descriptiveDiceValue", result).Set("diceValue", Text("diceValue", result.transform));
        }

        /// <summary>The board's tutorial: three panels, each button wired as the inspector does, the last one starts the board.</summary>
        private static void BoardTutorial(Transform canvas)
        {
            var tutorial = UI<TutorialMiniGame>("TutorialMiniGame", canvas);
            var texts = new[]
            {
                "Chegue à escola antes do seu oponente! Jogue o dado e ande pelas casas do tabuleiro.",
                "Nas casas especiais você enfrenta um desafio: as cartas do semáforo ou um minijogo.",
                "Quem vence o desafio avança casas; quem perde volta. Boa sorte!",
            };
            var panels = texts.Select((text, i) =>
            {
                var panel = UI<Animator>("panel" + (i + 1), tutorial.transform);
                Text("tutorialText", panel.transform, text);
                int index = i + 1;
                if (index > 1) Button("backButton" + index, panel.transform, () => tutorial.BackToLastPanel(index - 1));
                if (index < texts.Length) Button("nextButton" + index, panel.transform, () => tutorial.GoToNextPanel(index + 1));
                return panel;
            }).ToList();
            Button("startButton", panels[^1].transform, tutorial.StartBoard);
            var anims = tutorial.gameObject.AddComponent<TutorialAnims>();
            anims.Set("panels", panels).Set("secondPanelItens", Add<Animator>("secondPanelItens", panels[1].transform))
                 .Set("gif1", Add<Animator>("gif1", panels[0].transform)).Set("gif2", Add<Animator>("gif2", panels[1].transform));
            tutorial.Set("tutorialAnims", anims);
        }
    }
}
