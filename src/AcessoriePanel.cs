/*
 * Steps through accessory sub-screens, but only when glasses or a cape was chosen, reading those
 * choices from the CharacterCreation singleton. The choices are read once per pass, guarded by
 * hasCheckd, and each flag is cleared as its sub-screen is shown. Successive forward calls
 * therefore show screen 1 (cape) and then screen 2 (glasses). Going back shows screen 0 and lets
 * the next call read the choices again.
 */
using CharacterCreationManager;

public class AcessoriePanel : Panel
{
    public bool hasSlectedAcessorie;
    public bool hasSlectedGlasses;
    public bool hasSelectedCape;
    public bool hasCheckd;

    public override bool NextTela(int dir)
    {
        // Read the choices only on the first call of a pass; later calls work from the flags as
        // earlier steps left them.
        if (!hasCheckd)
        {
            hasSlectedGlasses = CharacterCreation.Instance.LastBoolwithGlasses;
            hasSelectedCape = CharacterCreation.Instance.LastBoolwithCape;

            if (hasSlectedGlasses || hasSelectedCape)
            {
                hasSlectedAcessorie = true;
            }
            else
            {
                hasSlectedAcessorie = false;
            }
            hasCheckd = true;
        }

        index += dir;

        // An out-of-range step is undone and refused, so index keeps its previous value.
        if (index > telas.Count - 1 || index < 0)
        {
            index -= dir;
            return false;
        }

        // With no accessory chosen the step is refused, but index keeps the step already applied
        // above.
        if (!hasSlectedAcessorie)
        {
            return false;
        }

        if (dir == -1)
        {
            ShowTela(0);
            hasCheckd = false;
            index = 0;
            return true;
        }
        else
        {
            if (hasSelectedCape)
            {
                ShowTela(1);
                // Cleared so that the next forward call falls through to the glasses screen.
                hasSelectedCape = false;
            }
            else
            {
                if (hasSlectedGlasses)
                {
                    // When no cape was chosen, screen 1 is skipped, so index is advanced once more
                    // to match screen 2. Example: index 0, dir 1 gives 1, then +1 gives 2.
                    if (!CharacterCreationManager.CharacterCreation.Instance.LastBoolwithCape)
                    {
                        index += dir;
                    }

                    ShowTela(2);
                    hasSlectedGlasses = false;
                }
                else
                {
                    // Both flags are cleared, so each chosen sub-screen has already been shown.
                    return false;
                }
            }
        }

        return true;
    }

}
