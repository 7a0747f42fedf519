/*
 * Moves a clothing-bottom panel between screen 0 and screen 1. The move is allowed only when the
 * last choice in CharacterCreation was neither a dress nor overalls. The flag is read again on
 * every call.
 */
using CharacterCreationManager;

public class ClothBottomPanel : Panel
{
    public bool hasSelectedClhotBottom;

    public override bool NextTela(int dir)
    {
        if (CharacterCreation.Instance.LastBoolWithDress || CharacterCreation.Instance.LastBoolWithOverwalls)
        {
            hasSelectedClhotBottom = false;
        }
        else
        {
            hasSelectedClhotBottom = true;
        }

        index += dir;

        if (index > telas.Count - 1 || index < 0)
        {
            index -= dir;
            return false;
        }

        // With a dress or overalls chosen, the step is refused, while index keeps the step applied
        // above.
        if (!hasSelectedClhotBottom)
        {
            return false;
        }

        if (dir == -1)
        {
            ShowTela(0);
            index = 0;
            return true;
        }
        else
        {
            if (hasSelectedClhotBottom)
            {
                ShowTela(1);
            }
        }

        return true;
    }
}
