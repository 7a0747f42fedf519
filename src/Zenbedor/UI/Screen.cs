/*
 * Entity kept on Manager's back-stack; clearStackOnShow empties the stack when it shows, and going
 * back is delegated to Manager.
 */
using UnityEngine;


namespace Zenbedor.UI
{

    public class Screen : Entity
    {
        [SerializeField] private bool clearStackOnShow;

        public bool ClearStackOnShow => clearStackOnShow;

        protected void GoToPreviousScreen()
        {
            Manager.Instance.GoToPreviousScreen();
        }

    }

}
