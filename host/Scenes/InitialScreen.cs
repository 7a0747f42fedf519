/*
 * Builds the opening scene. A Manager object is created first, and its children hold what must
 * outlive scene loads: the scene loader, the transitions, audio, skyboxes, the opponent's random
 * values and a canvas with pause, loading and quit UI. The menu and the character creator are
 * built after it. Menu sets up the menu cameras, NPC walkers, splash, terms, the first screen with
 * animated buttons, the settings with sound toggles and a quality dropdown, and the credits. Some
 * wiring goes through reflection: AudioInventory's fields are filled by type, and
 * MenuButtonsAnim's entries are made from a type found by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Scripts.Character;
using MiniGames._0.UI;
using MiniGames._3.NPC;
using Misc;
using Misc.Audios;
using PlayerAnimations;
using TMPro;
using UI.Popups;
using UI.Screens;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;
using Zenbedor.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The persistent Manager with what outlives a scene change, then the menu.</summary>
        private static void InitialScreen()
        {
            // The Manager's transform is the parent of every persistent object below, and
            // SceneLoader receives the Manager itself as its uiManager.
            var manager = Add<Manager>("Manager");
            var persistent = manager.transform;
            Add<SceneLoader>("SceneLoader", persistent).Set("uiManager", manager);
            Transitions(persistent);
            Audio(persistent);
            // One SkyBoxScene per SceneNames value, each listing only that scene and a material
            // named "skybox" plus the value's name, for example skyboxMiniGame0.
            Add<SkyBox>("SkyBox", persistent).Set("lista", Enum.GetValues(typeof(SceneNames)).Cast<SceneNames>()
                .Select(s => new SkyBoxScene { sceneNames = new List<SceneNames> { s }, material = Material("skybox" + s) }).ToList());
            // IACreation reads IARandomValues when it dresses the opponent (see OpponentModel), so
            // it sits under the persistent root.
            Add<IARandomValues>("IARandomValues", persistent);

            var canvas = UIObj("Canvas", persistent).transform;
            // The blocker Image starts inactive, and the Manager is given its GameObject rather
            // than the Image.
            var popupBlocker = Image("popupBlocker", canvas, active: false);
            var pause = Add<PopUpButton>("PopUpButton", canvas, false);
            pause.Set("pauseButton", Button("pauseButton", pause.transform, sprite: "pauseButton"));
            var loadingObj = UIObj("loadingObj", canvas, false);
            var loadingSlider = UI<Slider>("loadingSlider", loadingObj.transform);
            var newPause = UIObj("newPause", canvas, false);
            // The second pause entry starts hidden under newPause, and its button calls PauseGame
            // on the same PopUpButton as the first.
            Button("pauseButton", newPause.transform, () => pause.PauseGame(), sprite: "pauseButton");
            var pausePopup = UI<PausePopupGeral>("PausePopupGeral", canvas, false);
            // The popup's resume button is PopUpButton's too, which puts the pause button back.
            var resume = Button("resumeButton", pausePopup.transform);
            pause.Set("resumeButton", resume);
            // The pause popup gets both an Animator and a legacy Animation component on its own
            // object.
            pausePopup.Set("resumeButton", resume)
                      .Set("leaveButton", Button("leaveButton", pausePopup.transform))
                      .Set("animator", pausePopup.gameObject.AddComponent<Animator>())
                      .Set("animation", pausePopup.gameObject.AddComponent<Animation>());
            // The quit popup has its own resume and leave buttons, separate from the pause
            // popup's.
            var quit = UI<QuitMiniGame>("QuitMiniGame", canvas, false);
            quit.Set("resumeButton", Button("resumeButton", quit.transform))
                .Set("leaveButton", Button("leaveButton", quit.transform));
            // eventListner is an empty persistent child passed to the Manager.
            manager.Set("popupBlocker", popupBlocker.gameObject).Set("popUpButton", pause)
                   .Set("loadingObj", loadingObj).Set("loadingSlider", loadingSlider)
                   .Set("eventListner", Obj("eventListner", persistent)).Set("newPause", newPause);

            Menu();
            InitialScreenCreator();
        }

        /// <summary>TransitionsManager and its four groups: shapes (each with a coloured child Image) and off-screen points.</summary>
        private static void Transitions(Transform persistent)
        {
            // The transitions get their own canvas, also under the persistent root.
            var canvas = UIObj("TransitionsCanvas", persistent).transform;
            var manager = Add<TransitionsManager>("TransitionsManager", persistent);
            manager.colors = new[] { new Color32(230, 57, 70, 255), new Color32(244, 162, 97, 255), new Color32(42, 157, 143, 255), new Color32(69, 123, 157, 255) };
            Image[] Shapes(string name, Transform group, int count) => Enumerable.Range(0, count).Select(i =>
            {
                var shape = Image(name + i, group);
                // The shapes form a 5 by 2 grid. Column i % 5 gives x -800, -400, 0, 400 or 800,
                // and the first five sit at y 200, the rest at -300. For example, shape 7 lands at
                // (0, -300).
                shape.transform.localPosition = new Vector3(-800 + 400 * (i % 5), i < 5 ? 200 : -300, 0);
                // Each shape has a child Image named "color".
                Image("color", shape.transform);
                return shape;
            }).ToArray();
            // Ten off-screen points, five at x -1500 and five at 1500. Within each five, the first
            // three are at y 400 and the last two at -400, so local6 is (1500, 400).
            Transform[] Locals(Transform group) => Enumerable.Range(0, 10).Select(i =>
                Obj("local" + i, group, new Vector3(i < 5 ? -1500 : 1500, i % 5 < 3 ? 400 : -400, 0)).transform).ToArray();

            // Triangles and quads get shapes and points; star and hexag get shapes only, plus an
            // Image on the group object itself.
            var triangles = UI<TrianglesTransition>("triangles", canvas, false);
            triangles.Set("triangles", Shapes("triangle", triangles.transform, 10)).Set("locals", Locals(triangles.transform));
            var quad = UI<QuadTransitions>("quad", canvas, false);
            quad.Set("quads", Shapes("quad", quad.transform, 10)).Set("locals", Locals(quad.transform));
            var star = UI<StarTransitions>("star", canvas, false);
            star.gameObject.AddComponent<Image>();
            star.Set("stars", Shapes("star", star.transform, 10));
            var hexag = UI<HexagonosTransitions>("hexag", canvas, false);
            hexag.gameObject.AddComponent<Image>();
            hexag.Set("hexag", Shapes("hex", hexag.transform, 10));
            // The manager gets each transition component and, separately, its GameObject.
            manager.Set("trianglesTransition", triangles).Set("triangles", triangles.gameObject)
                   .Set("quadTransition", quad).Set("quad", quad.gameObject)
                   .Set("starTransition", star).Set("star", star.gameObject)
                   .Set("hexTransition", hexag).Set("hexag", hexag.gameObject);
        }

        /// <summary>AudioManager's two sources and AudioInventory's clips, each clip named after its field.</summary>
        private static void Audio(Transform persistent)
        {
            var audio = Add<AudioManager>("AudioManager", persistent);
            audio.Set("musicSource", Add<AudioSource>("musicSource", audio.transform))
                 .Set("soundSource", Add<AudioSource>("soundSource", audio.transform));
            var inventory = Add<AudioInventory>("AudioInventory", persistent);
            // GetFields() lists public fields. An AudioClip field gets the clip named after it,
            // and an AudioClip[] field gets exactly three clips named field0 to field2; fields of
            // other types are left alone.
            foreach (var field in typeof(AudioInventory).GetFields())
            {
                if (field.FieldType == typeof(AudioClip)) field.SetValue(inventory, Clip(field.Name));
                else if (field.FieldType == typeof(AudioClip[]))
                    field.SetValue(inventory, Enumerable.Range(0, 3).Select(i => Clip(field.Name + i)).ToArray());
            }
        }

        /// <summary>The menu: cameras and walkers, splash, terms, first screen, settings and credits.</summary>
        private static void Menu()
        {
            var cameras = Add<InitialScreenCamera>("InitialScreenCamera");
            var characterCamera = Add<Camera>("characterScreenCamera", cameras.transform).gameObject;
            // Both menu cameras carry the MainCamera tag; the character camera is 4 units back at
            // height 1, the initial camera 20 back at height 8.
            characterCamera.tag = "MainCamera";
            characterCamera.transform.localPosition = new Vector3(0, 1, -4);
            var initialCamera = Add<Camera>("initialScreenCamera", cameras.transform).gameObject;
            initialCamera.tag = "MainCamera";
            initialCamera.transform.localPosition = new Vector3(0, 8, -20);
            // The initial camera's Animator starts disabled and is later handed to SplashScreen as
            // _animator.
            var cameraAnimator = initialCamera.AddComponent<Animator>();
            cameraAnimator.enabled = false;
            var point = Obj("point", cameras.transform);
            // Six walk points under "point", at x -10 to 10 in steps of 4, with z alternating
            // between 10 and 13. For example, pointToWalk3 is at (2, 0, 13).
            for (int i = 0; i < 6; i++) Obj("pointToWalk" + i, point.transform, new Vector3(-10 + 4 * i, 0, 10 + 3 * (i % 2)));
            cameras.Set("mainCameras", new[] { characterCamera, initialCamera })
                   .Set("virtualCameras", new[] { Add<Cinemachine.CinemachineVirtualCamera>("virtualCamera", cameras.transform).gameObject })
                   .Set("point", point.transform);

            // Three root-level walkers at x -6, 0 and 6. DestinationRandom feeds each one's
            // NpcDestination, which drives that walker's own AnimatorManagerBase.
            for (int i = 0; i < 3; i++)
            {
                var walker = Obj("walker" + i, null, new Vector3(-6 + 6 * i, 0, 8));
                walker.AddComponent<NavMeshAgent>();
                walker.AddComponent<Animator>();
                walker.AddComponent<Animation>();
                var animations = walker.AddComponent<AnimatorManagerBase>().Set("stars", Obj("stars", walker.transform, false));
                var destination = walker.AddComponent<NpcDestination>().Set("_animationManager", animations);
                walker.AddComponent<DestinationRandom>().Set("destination", destination);
            }

            var canvas = UIObj("MenuCanvas").transform;
            var splash = UI<SplashScreen>("SplashScreen", canvas, false);
            // The splash's showCam button starts inactive.
            splash.Set("showCam", Button("showCam", splash.transform, active: false)).Set("_animator", cameraAnimator)
                  .Set("video", UI<RawImage>("video", splash.transform)).Set("videoBG", Image("videoBG", splash.transform));

            var terms = UI<TermsPopUp>("TermsPopUp", canvas, false);
            Text("termsText", terms.transform, "Termos de uso");
            // Accepting calls TermsPopUp.AcceptTerms directly.
            Button("acceptButton", terms.transform, terms.AcceptTerms);

            var first = UI<FirstScreen>("FirstScreen", canvas, false);
            // Each button's sprite has the same name as the button.
            var buttons = new[] { "openGameButton", "openCharacterButton", "openSettingsButton", "quitButton" }
                .Select((name, i) => Button(name, first.transform, sprite: name)).ToArray();
            // The four buttons are stacked 120 apart from y 200: 200, 80, -40, -160.
            for (int i = 0; i < buttons.Length; i++) buttons[i].transform.localPosition = new Vector3(0, 200 - 120 * i, 0);
            // The car at x -15 and the bus at x 15 are root objects, each with an AudioSource
            // playing carEngine or busEngine.
            var cars = new[] { "car", "bus" }.Select(name =>
            {
                var car = Obj(name, null, new Vector3(name == "car" ? -15 : 15, 0, 5));
                car.AddComponent<AudioSource>().clip = Clip(name + "Engine");
                return car.AddComponent<CarAndBusCollision>();
            }).ToList();
            first.Set("openGameButton", buttons[0]).Set("openCharacterButton", buttons[1])
                 .Set("openSettingsButton", buttons[2]).Set("quitButton", buttons[3]).Set("carAndBusCollisions", cars);
            var anim = first.gameObject.AddComponent<MenuButtonsAnim>();
            // ButtonsAndPos is found by name in MenuButtonsAnim's assembly, in the global
            // namespace, and built with each button's transform and Vector3.zero. If the name does
            // not resolve, GetType returns null and CreateInstance throws.
            var entryType = typeof(MenuButtonsAnim).Assembly.GetType("ButtonsAndPos");
            anim.Set("buttons", buttons.Select(b => Activator.CreateInstance(entryType, b.transform, Vector3.zero)).ToList());

            var settings = UI<SettingsScreen>("SettingsScreen", canvas, false);
            settings.Set("backFirstScreenButton", Button("backFirstScreenButton", settings.transform))
                    .Set("quitButton", Button("quitButton", settings.transform))
                    .Set("creditsButton", Button("creditsButton", settings.transform));
            // Both sound toggles get this single mixer.
            var mixer = new AudioMixer { name = "audioMixer" };
            // musicButton drives the mixer parameter audioMusic and effectsButton drives
            // audioEffects; their sprites are name+On and name+Off.
            foreach (var (name, parameter) in new[] { ("musicButton", "audioMusic"), ("effectsButton", "audioEffects") })
            {
                var toggle = Button(name, settings.transform);
                // Two different Settings types are used: DefaultNamespace.Settings for the sound
                // toggles, and global::Settings (the global-namespace one) for quality.
                var sound = toggle.gameObject.AddComponent<DefaultNamespace.Settings>();
                sound.Set("on", Sprite(name + "On")).Set("off", Sprite(name + "Off")).Set("currentImage", toggle.GetComponent<Image>())
                     .Set("audioMixer", mixer).Set("volumeParameter", parameter);
                toggle.onClick.AddListener(sound.ChangeSound);
            }
            var dropdown = UI<TMP_Dropdown>("qualityDropdown", settings.transform);
            var quality = dropdown.gameObject.AddComponent<global::Settings>();
            quality.dropdown = dropdown;
            // The dropdown's new index is passed to ChangeQuality on each change.
            dropdown.onValueChanged.AddListener(quality.ChangeQuality);

            var credits = UI<CreditsScreen>("CreditsScreen", canvas, false);
            // The credits text is a child of the ScrollRect, and the Scrollbar is built beside it.
            var scroll = UI<ScrollRect>("scrollRect", credits.transform);
            Text("creditsText", scroll.transform, "Créditos");
            credits.Set("backSettings", Button("backSettings", credits.transform)).Set("scrollRect", scroll)
                   .Set("scrollbar", UI<Scrollbar>("scrollbar", credits.transform));
        }

        /// <summary>
        /// A partial method with no body here; InitialScreen.Creator.cs gives it one, which is what
        /// makes the call in InitialScreen run.
        /// </summary>
        static partial void InitialScreenCreator();
    }
}
