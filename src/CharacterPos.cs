/*
 * Stages the post-match scene: the winner stands on the raised spot with a random victory
 * animation while the other plays a defeat animation, and the matching background and audio event
 * are triggered. The result comes from the UI manager's Winner field.
 */
using UnityEngine;

public class CharacterPos : MonoBehaviour
{
    [SerializeField] private GameObject winnerBGSprite;
    [SerializeField] private GameObject loserBGSprite;
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject ia;
    [SerializeField] private PlayerAnimations.AnimatorManagerBase animatorManagerBasePlayer;
    [SerializeField] private PlayerAnimations.AnimatorManagerBase animatorManagerBaseIa;
    [SerializeField] private CloudSpawn cloudSpawn;

    /// <summary>
    /// winnerPos is higher and further right than loserPos, and the two characters swap between
    /// these spots depending on the result.
    /// </summary>
    private Vector3 winnerPos = new Vector3(0.8f, 1.1f, 0f);
    private Vector3 loserPos = new Vector3(-0.77f, 0.34f, 0f);

    private void Start()
    {
        int rand;

        // Cloud spawning gets a fixed board size of 20 here, and ShowPause is called with false
        // for the board screen.
        cloudSpawn.ReciveBoardSize(20);
        Zenbedor.UI.Manager.Instance.ShowPause(false, Misc.SceneNames.BoardScreen);

        // Any state other than PlayerWinTheGame, including a tie, is shown here as a rival win.
        if (Zenbedor.UI.Manager.Instance.Winner == MiniGames.GameState.PlayerWinTheGame)
        {
            Misc.Audios.AudioEvents.WinnerPlayer?.Invoke();
            player.transform.position = winnerPos;
            ia.transform.position = loserPos;

            winnerBGSprite.SetActive(true);

            // Range with int bounds excludes the maximum, so rand is 0, 1 or 2 and each victory
            // clip has a one-in-three chance.
            rand = Random.Range(0, 3);
            switch (rand)
            {
                case 0: animatorManagerBasePlayer.SetAnimation("Vitoria1", true); break;
                case 1: animatorManagerBasePlayer.SetAnimation("Vitoria2", true); break;
                case 2: animatorManagerBasePlayer.SetAnimation("Vitoria3", true); break;
            }

            animatorManagerBaseIa.SetAnimation("Derrota", true);
        }
        else
        {
            Misc.Audios.AudioEvents.WinnerIa?.Invoke();
            player.transform.position = loserPos;
            ia.transform.position = winnerPos;

            loserBGSprite.SetActive(true);

            rand = Random.Range(0, 3);
            switch (rand)
            {
                case 0: animatorManagerBaseIa.SetAnimation("Vitoria1", true); break;
                case 1: animatorManagerBaseIa.SetAnimation("Vitoria2", true); break;
                case 2: animatorManagerBaseIa.SetAnimation("Vitoria3", true); break;
            }

            animatorManagerBasePlayer.SetAnimation("Derrota", true);
        }
    }
}
