/*
 * Builds the character creator on top of the player's model: two close-up cameras, a photo rig
 * that renders the model into a texture, and the creator screen. The creator's option buttons come
 * from a table of (field, count) pairs that is grouped into panels. A progress timeline, rotate
 * buttons and three popups follow. The save and back buttons are built once and handed to both
 * CharacterCreatorScreen and CharacterScreen. The popup's confirm button calls
 * PrintController.Print.
 */
using System.Linq;
using CameraController;
using Cinemachine;
using PlayerAnimations;
using UI;
using UI.Popups;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The character creator: the player's model with its cameras and photo camera, CharacterScreen
        /// holding CharacterCreatorScreen (14 option screens in 8 panels), the timeline and the rotate
        /// buttons, then the creator's popups.
        /// </summary>
        static partial void InitialScreenCreator()
        {
            var character = PlayerModel("character");
            // PrintController and CharacterCreatorScreen both get this one AnimatorManagerBase, so
            // both drive the same model's animations.
            var animations = character.GetComponent<AnimatorManagerBase>();
            var cameras = Add<CameraCharacterCreationDeslocation>("CameraCharacterCreationDeslocation");
            // Both virtual cameras sit under the holder: camBody at body height 4 back, camFace at
            // head height (1.6) only 1.5 back.
            cameras.Set("camBody", Obj("camBody", cameras.transform, new Vector3(0, 1, -4)).AddComponent<CinemachineVirtualCamera>())
                   .Set("camFace", Obj("camFace", cameras.transform, new Vector3(0, 1.6f, -1.5f)).AddComponent<CinemachineVirtualCamera>());
            var print = Add<PrintController>("PrintController");
            // The photo camera is created inactive under PrintController.
            var cameraPrint = Add<Camera>("cameraPrint", print.transform, false);
            // With a targetTexture set, the camera draws into this RenderTexture rather than to
            // the display.
            cameraPrint.targetTexture = new RenderTexture { name = "cameraPrint" };
            cameraPrint.gameObject.AddComponent<CameraPrintPlayer>();
            print.Set("animatorManagerBase", animations).Set("cameraPrint", cameraPrint);

            var canvas = UIObj("CharacterCanvas").transform;
            // CharacterScreen starts inactive, and the creator, being its child, is hidden with
            // it.
            var screen = UI<CharacterScreen>("CharacterScreen", canvas, false);
            var creator = UI<CharacterCreatorScreen>("CharacterCreatorScreen", screen.transform);
            // The 14 screens in ToPart's order, each a list of option buttons; the panels group them.
            var lists = new[] { ("skinTonesButton", 5), ("hairButtons", 17), ("hairColorsButton", 4), ("eyesButton", 8), ("eyebrownButton", 4),
                ("clothTopButtons", 5), ("clothTopColorsButtons", 8), ("clothBottomButtons", 4), ("clothBottomColorsButtons", 8),
                ("footButtons", 6), ("footColorsButtons", 8), ("accessoriesButtons", 3), ("capeColorsButtons", 8), ("glassesColorsButtons", 8) };
            // Indices into lists: for example, panel 1 holds hair (17 buttons) and hair colours
            // (4), and panel 7 holds accessories, cape colours and glasses colours. Together the
            // eight panels use each of the 14 indices once.
            var panelScreens = new[] { new[] { 0 }, new[] { 1, 2 }, new[] { 3 }, new[] { 4 }, new[] { 5, 6 }, new[] { 7, 8 }, new[] { 9, 10 }, new[] { 11, 12, 13 } };
            // Filled inside the panel Select, which is lazy, so the array is complete only once
            // ToList below has run; it is handed to the creator after that.
            var selections = new GameObject[lists.Length];
            var panels = panelScreens.Select((telas, p) =>
            {
                // Panel 5 (bottoms) and panel 7 (accessories) get their own Panel subclasses;
                // every other panel is a plain Panel named panels+p.
                var panel = p == 5 ? UI<ClothBottomPanel>("panels5", creator.transform) : p == 7 ? UI<AcessoriePanel>("panels7", creator.transform) : UI<Panel>("panels" + p, creator.transform);
                foreach (var i in telas)
                {
                    // Each screen's container starts inactive and carries a SelectionsPanelLerp.
                    selections[i] = UIObj("selections" + i, panel.transform, false);
                    selections[i].AddComponent<SelectionsPanelLerp>();
                    var (field, count) = lists[i];
                    // Buttons are named field+j, for example hairButtons0 to hairButtons16, each
                    // with a child "image", and the list goes to the creator under the field's
                    // name.
                    creator.Set(field, Enumerable.Range(0, count).Select(j =>
                    {
                        var button = Button(field + j, selections[i].transform);
                        Image("image", button.transform);
                        return button;
                    }).ToList());
                }
                // The panel's telas are its own containers, in the order of its indices.
                panel.telas = telas.Select(i => selections[i]).ToList();
                return panel;
            }).ToList();
            // Kept in locals because CharacterScreen receives these same two buttons as
            // confirmButton and backInicialScreenButton.
            var save = Button("save", creator.transform);
            var backScreen = Button("backInicialScreenButton", creator.transform);
            creator.Set("playerAnimationsManager", animations).Set("back", Button("back", creator.transform)).Set("next", Button("next", creator.transform))
                   .Set("save", save).Set("backScreen", backScreen).Set("buttonSelect", Sprite("buttonSelect")).Set("buttonNonSelect", Sprite("buttonNonSelect"))
                   .Set("selections", selections).Set("panels", panels);

            var timeline = UI<TimelineController>("TimelineController", screen.transform);
            // Eight progress dots, the same count as the panels, each with its own Animator.
            timeline.Set("progressBar", Image("progressBar", timeline.transform)).Set("dotNull", Sprite("dotNull")).Set("dotComplete", Sprite("dotComplete"))
                    .Set("dotProgress", Enumerable.Range(0, 8).Select(i =>
                    {
                        var dot = Image("dotProgress" + i, timeline.transform);
                        dot.gameObject.AddComponent<Animator>();
                        return dot;
                    }).ToList());
            var rotation = UI<CharacterRotation>("CharacterRotation", screen.transform);
            var right = Button("rotDirButton", rotation.transform);
            var left = Button("rotEsqButton", rotation.transform);
            // The rotation component gets the model to turn and, separately, each button's Image.
            rotation.Set("rotDirButton", right).Set("rotEsqButton", left).Set("character", character)
                    .Set("imageDirButton", right.image).Set("imageEsqButton", left.image);
            screen.Set("confirmButton", save).Set("backInicialScreenButton", backScreen);

            var confirm = UI<ConfirmCharacterPopup>("ConfirmCharacterPopup", canvas, false);
            Text("confirmText", confirm.transform, "Confirmar este personagem?");
            // Confirming the character takes the photo through PrintController.Print.
            confirm.Set("confirmNameButton", Button("confirmNameButton", confirm.transform, print.Print))
                   .Set("backCharacterButton", Button("backCharacterButton", confirm.transform));
            var discard = UI<PopupBackToInitialScreen>("PopupBackToInitialScreen", canvas, false);
            Text("backText", discard.transform, "Voltar ao início sem salvar as mudanças?");
            discard.Set("confirmBackButton", Button("confirmBackButton", discard.transform))
                   .Set("confirmContinueButon", Button("confirmContinueButon", discard.transform));
            var warning = UI<WarningCharacter>("WarningCharacter", canvas, false);
            Text("warningText", warning.transform, "Crie seu personagem antes de jogar!");
            warning.Set("create", Button("create", warning.transform)).Set("back", Button("back", warning.transform));
        }
    }
}
