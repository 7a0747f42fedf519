/*
 * Entity subtype that Manager tracks as the single open popup, with a blocker behind it.
 */
namespace Zenbedor.UI
{
    public class Popup : Entity { }
}
