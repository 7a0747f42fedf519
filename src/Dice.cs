/*
 * Spins the die every frame while it rolls. After a fixed delay it picks a value from a range that
 * depends on how far apart the two sides are, poses the die on the matching face and reports the
 * value to the board manager. RollDice is ignored until the previous roll has finished, and on the
 * first roll the second roller rolls again until it differs from the first.
 */
using System;
using Misc.Audios;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Dice : MonoBehaviour
{
    [System.Serializable]
    internal struct DiceValues
    {
        /// <summary>
        /// min is inclusive and max is exclusive, because both go straight into Random.Range.
        /// </summary>
        public DiceMode mode;
        public int min;
        public int max;

        public DiceValues(DiceMode mode, int min, int max)
        {
            this.mode = mode;
            this.min = min;
            this.max = max;
        }
    }

    [System.Serializable]
    internal enum DiceMode
    {
        NormalMode = 0,
        HighMode = 1,
        LowMode = 2,
    }

    private int randomValueDice;
    private int playerDiceValue;
    private const float timeToStopRoll = 0.6f;

    [SerializeField] private List<int> values;
    [SerializeField] private List<Vector3> angle;

    private bool canRoll = true;
    private bool canClick = true;

    private List<DiceValues> diceValues = new List<DiceValues>();

    private void OnEnable()
    {
        canClick = true;
        // Enabling the die stops any spin and allows a new click.
        canRoll = false;
    }

    private void Start()
    {
        diceValues.Clear();
        // With six entries in values, normal mode rolls 1–6, low mode 1–3 and high mode 4–6.
        diceValues.Add(new DiceValues(DiceMode.NormalMode, 1, values.Count + 1));
        diceValues.Add(new DiceValues(DiceMode.LowMode, 1, 4));
        diceValues.Add(new DiceValues(DiceMode.HighMode, 4, values.Count + 1));
    }

    public void RollDice()
    {
        if (!canClick) return;
        AudioEvents.RollDice?.Invoke();
        canRoll = true;
        canClick = false;
        StartCoroutine(StopDice());
    }

    private void Update()
    {
        if (canRoll) transform.rotation = Random.rotation;
    }

    private IEnumerator StopDice()
    {
        yield return new WaitForSeconds(timeToStopRoll);
        canRoll = false;
        canClick = true;
        RandomValue();
    }

    /// <summary>
    /// If the two sides are within 8 slots, the roll is normal. Otherwise the side whose turn it is
    /// rolls low when ahead and high when behind: for example, player at 20, IA at 5 on the
    /// player's turn gives LowMode.
    /// </summary>
    private DiceMode GetDiceMode()
    {
        if (Math.Abs(BoardController.BoardManager.Instance.SlotIndex_Player -
                BoardController.BoardManager.Instance.SlotIndex_IA) <= 8)
            return DiceMode.NormalMode;

        return BoardController.BoardManager.Instance.PlayerTurn
            ? BoardController.BoardManager.Instance.SlotIndex_Player >
              BoardController.BoardManager.Instance.SlotIndex_IA
                ? DiceMode.LowMode
                : DiceMode.HighMode
            : BoardController.BoardManager.Instance.SlotIndex_IA >
              BoardController.BoardManager.Instance.SlotIndex_Player
                ? DiceMode.LowMode
                : DiceMode.HighMode;
    }

    private void RandomValue()
    {
        DiceMode dMode = GetDiceMode();
        var data = diceValues.Find(ctx => ctx.mode == dMode);
        randomValueDice = Random.Range(data.min, data.max);

        if (BoardController.BoardManager.Instance.FirstRollDice)
        {
            CheckIfTheSameValueFirstRollDice();
        }
        else
        {
            StopDiceAndSendValue();
        }
    }

    private void StopDiceAndSendValue()
    {
        SetAngleDice();
        BoardController.BoardManager.Instance.ReciveDiceValue(randomValueDice);
    }

    private void CheckIfTheSameValueFirstRollDice()
    {
        if (BoardController.BoardManager.Instance.PlayerTurn)
        {
            playerDiceValue = randomValueDice;
            StopDiceAndSendValue();
        }
        else
        {
            // If this roll ties the player's first roll, the die rolls again at once, so the two
            // first rolls never match.
            if (randomValueDice == playerDiceValue)
            {
                RandomValue();
            }
            else
            {
                StopDiceAndSendValue();
            }
        }
    }

    private void SetAngleDice()
    {
        // Face values start at 1, so a 4 uses angle[3], and angle needs one entry per possible
        // value.
        transform.localEulerAngles = angle[randomValueDice - 1];
    }
}
