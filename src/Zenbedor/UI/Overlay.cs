/*
 * Entity subtype with no added behaviour; Manager gives it no special handling.
 */
namespace Zenbedor.UI
{
    public class Overlay : Entity { }
}
