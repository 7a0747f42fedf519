using System;

namespace Misc.Audios
{
    /// <summary>
    /// Plain fields rather than events, so any class can raise them with X?.Invoke().
    /// </summary>
    public static class AudioEvents
    {
        public static Action ChangeTurn;
        public static Action CharacterMusic;
        public static Action ConfirmSound;
        public static Action Counter;
        public static Action Door;
        public static Action EnterNpc;
        public static Action EspecialSlot;
        public static Action HornSound;
        public static Action LooseSound;
        public static Action MenuMusic;
        public static Action PageFlip;
        public static Action PauseSound;
        public static Action Pop;
        public static Action Portal;
        public static Action Right2Sound;
        public static Action RightSound;
        public static Action RollDice;
        public static Action Step;
        public static Action WinnerIa;
        public static Action WinnerPlayer;
        public static Action WonSound;
        public static Action WrongSound;
    }
}
