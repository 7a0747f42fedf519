/*
 * Base for UI entities whose visibility is the GameObject's active state; Show and Hide toggle it
 * and raise OnShow and OnHide, which Manager subscribes to for its screen stack and popup
 * handling, and the helpers reach other entities through Manager.Instance.
 */
using System;
using UnityEngine;

namespace Zenbedor.UI
{

    public abstract partial class Entity : MonoBehaviour
    {
        public event Action<Entity> OnShow;
        public event Action<Entity> OnHide;

        /// <summary>
        /// Uses activeInHierarchy, so an entity that is active itself but sits under an inactive
        /// parent counts as hidden.
        /// </summary>
        public bool IsShowing { get => gameObject.activeInHierarchy; }

        public virtual void Initialize()
        {
        }

        public virtual void Show(IContext context = null)
        {
            gameObject.SetActive(true);

            OnShow?.Invoke(this);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);

            OnHide?.Invoke(this);
        }

        public virtual void SetSceneString(string scene)
        {
            Manager.Instance.OnSetStringScene(scene);
        }
        
        protected T GetEntity<T>() where T : Entity
        {
            return Manager.Instance.GetEntity<T>();
        }

		
        protected void ShowEntity<T>(IContext context = null) where T : Entity
        {
            Manager.Instance.GetEntity<T>().Show(context);
        }
        

    }

}
