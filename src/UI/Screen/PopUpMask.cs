/*
 * A Screen whose only action, ResumeDice, hides it.
 */
using Zenbedor.UI;
namespace UI.Screen
{
    public class PopUpMask : Zenbedor.UI.Screen
    {
        public void ResumeDice()
        {
            Hide();
        }
    }
}
