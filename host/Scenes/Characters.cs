using System.Collections.Generic;
using System.Linq;
using CharacterCreationManager;
using PlayerAnimations;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The player's model: CharacterCreation dresses it from the save (or at random) half a second after it wakes.</summary>
        public static GameObject PlayerModel(string name, Transform parent = null)
        {
            var model = Model(name, parent);
            Dress(model.AddComponent<CharacterCreation>()).Set("playerAnimationsManager", model);
            return model;
        }

        /// <summary>The opponent's model: IACreation dresses it on Start from IARandomValues.</summary>
        public static GameObject OpponentModel(string name, Transform parent = null)
        {
            var model = Model(name, parent);
            Dress(model.AddComponent<IACreation>());
            return model;
        }

        private static GameObject Model(string name, Transform parent)
        {
            var model = Obj(name, parent);
            model.AddComponent<Animator>();
            model.AddComponent<Animation>();
            model.AddComponent<AnimatorManagerBase>().Set("stars", Obj("stars", model.transform, false));
            return model;
        }

        /// <summary>
        /// The parts, as many as IARandomValues draws (hair 0-16, eyes 0-7, eyebrows 0-3, tops 0-4 with
        /// 3 the overalls and 4 the dress, bottoms 0-3, feet 0-5; accessories: 0 the cape, 1 the glasses),
        /// each with a renderer for its colour list. CharacterCreation and IACreation share these fields.
        /// </summary>
        private static T Dress<T>(T creation) where T : Component
        {
            var model = creation.transform;
            List<GameObject> Parts(string field, int count) => Enumerable.Range(0, count)
                .Select(i => Renderer<SkinnedMeshRenderer>(Obj(field + i, model), field + i).gameObject).ToList();
            List<Renderer> Renderers(IEnumerable<GameObject> parts) => parts.Select(p => p.GetComponent<Renderer>()).ToList();
            List<Sprite> Sprites(string field, int count) => Enumerable.Range(0, count).Select(i => Sprite(field + i)).ToList();

            var hair = Parts("hair", 17);
            var clothTop = Parts("clothTop", 5);
            var clothBottom = Parts("clothBottom", 4);
            var foot = Parts("foot", 6);
            var accessories = Parts("accessories", 2);
            return creation.Set("skinTone", Renderer<SkinnedMeshRenderer>(Obj("skinTone", model), "skinTone"))
                .Set("hair", hair).Set("clothTop", clothTop).Set("clothBottom", clothBottom).Set("foot", foot).Set("accessories", accessories)
                .Set("eyes", Sprites("eyes", 8)).Set("eyeBrowns", Sprites("eyeBrowns", 4))
                .Set("eyeCloseM", Sprite("eyeCloseM")).Set("eyeCloseF", Sprite("eyeCloseF"))
                .Set("eyebrow", Material("eyebrow")).Set("eyeOpen", Material("eyeOpen")).Set("eyeClose", Material("eyeClose"))
                .Set("hairColor", Renderers(hair)).Set("clothes_Top_Renderer", Renderers(clothTop))
                .Set("clothes_Bottom_Renderer", Renderers(clothBottom)).Set("clothes_Foot_Renderer", Renderers(foot))
                .Set("clothes_Cape_Renderer", Renderers(accessories.Take(1))).Set("clothes_Glasses_Renderer", Renderers(accessories.Skip(1)));
        }
    }
}
