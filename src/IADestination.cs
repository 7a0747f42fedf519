/*
 * Drives the rival character on a NavMeshAgent and reacts to the triggers it walks into across
 * three mini games. Targets come either from a Transform list, where the first live entry is
 * followed, or, when isInMinigame2 is set, from a queue of points taken one at a time whenever the
 * agent stops walking. Update toggles the walk animation by distance to the agent's destination,
 * and OnTriggerEnter scores items, advances crossings or resolves street strips on the active
 * manager.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using MiniGames;
using PlayerAnimations;
using _Scripts.Singleton;
using MiniGames._2;
using Misc.Audios;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class IADestination : CharacterCreationManager.BaseDestination
{
    public List<Transform> destination;
    private Queue<Vector3> listDestination = new Queue<Vector3>();
    Transform currentDestination;
    private const float WaitToWalkToDestination = 0.5f;
    private bool isInMiniGame0;
    /// <summary>
    /// Keeps a RunDestination hit from advancing the crossing more than once per target, and is
    /// cleared whenever a new destination is set.
    /// </summary>
    bool triggerOnce;

    private const float WaitEndApresentation = 2.2f;
    bool IsWalking = false;

    [SerializeField]
    private bool isInMinigame2 = false;

    [SerializeField] private AnimatorManagerBase animator;

    void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        triggerOnce = false;
    }

    public void SendIaDestination(Transform target, bool corretObject)
    {
        // Int Range excludes 9, so random is 0 to 8 and a wrong object is still chased with one
        // chance in nine.
        int random = Random.Range(0, 9);

        if (corretObject)
        {
            ReciveTarget(target);
        }
        else
        {
            if (random == 4)
            {
                ReciveTarget(target);
            }
        }
    }

    public void ReciveTarget(Transform dest)
    {
        destination.Add(dest);
    }

    public void ClearList()
    {
        // Drops both the agent's current path and any queued minigame-2 points.
        navMeshAgent.ResetPath();
        listDestination.Clear();
    }

    public void SetPosition(Vector3 localDestination)
    {
        navMeshAgent.SetDestination(localDestination);
        // Unity's null check on the singleton falls back to the serialized animator when no
        // mini-game manager exists.
        if (MonoSingleton<MiniGameManagerBase>.Instance)
            MonoSingleton<MiniGameManagerBase>.Instance.iaAnimationsManager.SetAnimation("Walk", true);
        else
            animator.SetAnimation("Walk", true);
            
        triggerOnce = false;
    }

    void Update()
    {
        // Being within 0.5 units of the agent's destination counts as arrived, and IsWalking makes
        // each animation change fire once per transition rather than every frame.
        if (Vector3.Distance(transform.position, navMeshAgent.destination) < 0.5f)
        {
            if (IsWalking)
            {
                if (MonoSingleton<MiniGameManagerBase>.Instance)
                    MonoSingleton<MiniGameManagerBase>.Instance.iaAnimationsManager.SetAnimation("Walk", false);
                else animator.SetAnimation("Walk", false);
                IsWalking = false;
            }
        }
        else
        {
            if (!IsWalking)
            {
                if (MonoSingleton<MiniGameManagerBase>.Instance)
                    MonoSingleton<MiniGameManagerBase>.Instance.iaAnimationsManager.SetAnimation("Walk", true);
                else animator.SetAnimation("Walk", true);
                IsWalking = true;
            }
        }

        if (isInMinigame2)
        {
            bool tem = listDestination.Count > 0;
            if (tem)
            {
                if (!IsWalking)
                {
                    Debug.Log(listDestination.Count);
                    SetPosition(listDestination.Dequeue());
                }
            }
        }
        else
        {
            // Retargets when the agent has no path or the current target has been destroyed.
            if (!navMeshAgent.hasPath || !currentDestination)
            {
                // Find returns the first entry that is neither null nor destroyed. The lambda
                // parameter shadows the field of the same name.
                currentDestination = destination.Find(currentDestination => currentDestination);

                if (currentDestination)
                {
                    navMeshAgent.SetDestination(currentDestination.position);
                    triggerOnce = false;
                }
            }
        }
    }

    public void SetDestination(Vector3 localDestination)
    {
        listDestination.Enqueue(localDestination);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Each tag branch casts the manager to a specific mini-game subclass, so a tag must appear
        // only in that mini game or the cast throws.
        if (other.CompareTag("CorrectItem"))
        {
            ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).UpdateCountItens_IA(true);
            ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).SetScore(1, false);
            ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).SetCorrectAndIncorretItensValue(1, true, false);
            // Correct items add 1 to the rival's score and incorrect ones subtract 1, and the item
            // is destroyed so it cannot be collected again.
            AudioEvents.RightSound?.Invoke();
            Destroy(other.gameObject);
        }

        if (other.CompareTag("IncorrectItem"))
        {
            ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).UpdateCountItens_IA(false);
            ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).SetScore(-1, false);
            ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).SetCorrectAndIncorretItensValue(1, false, false);
            AudioEvents.WrongSound?.Invoke();
            Destroy(other.gameObject);
        }

        if (other.CompareTag("RunDestination"))
        {
            // The marker is destroyed at once, and triggerOnce still blocks a second increment if
            // another marker is hit before a new destination is set.
            Destroy(other.gameObject);
            if (!triggerOnce)
            {
                triggerOnce = true;
                ((MiniGame1Manager)MonoSingleton<MiniGameManagerBase>.Instance).IaIndex++;
                ((MiniGame1Manager)MonoSingleton<MiniGameManagerBase>.Instance).IaIsCrossing = false;
            }
        }

        if (other.CompareTag("InitalPos"))
        {
            if (!other.transform.parent.GetComponent<StreetCrossSlot>().IsValid) return;
            Debug.Log("Trigger");
            ((Minigame2Manager)(MonoSingleton<MiniGameManagerBase>.Instance)).FadeStrip(false);
        }

        if (other.CompareTag("EndPos"))
        {
            if (!other.transform.parent.TryGetComponent(out StreetCrossSlot s)) return;
            if (!s.IsValid) return;

            // Only the slot that FindRight returns for the strip the rival is currently on counts,
            // so triggers from other strips do not advance it.
            if (((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).stripControllers.Find(c => c.FindRight() == s).strip != ((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).IAStripIndex) return;

            Debug.Log("Trigger");
            ((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).AddStrip(false);
            // Sends the street at IAStripIndex - 1 back through the input handler, then checks the
            // player's side after 0.3 s.
            StartCoroutine(((Minigame2Manager)(MonoSingleton<MiniGameManagerBase>.Instance)).Inputs.BackStreet(((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).stripControllers[((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).IAStripIndex - 1]));
            StartCoroutine(CheckIfOtherIsWrong());
        }
    }

    IEnumerator Tonto(StreetCrossSlot slot)
    {
        yield return new WaitForSeconds(0.3f);
        ((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).Wrong(slot, true);
    }

    IEnumerator CheckIfOtherIsWrong()
    {
        yield return new WaitForSeconds(0.3f);

        // If the player has not been marked right by then, the player's strip is sent back too,
        // and both flags are reset for the next round.
        if (!((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).Inputs.playerRight)
        {
            StartCoroutine(((Minigame2Manager)(MonoSingleton<MiniGameManagerBase>.Instance)).Inputs.BackStreet(((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).stripControllers[((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).PlayerStripIndex]));
        }

        ((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).Inputs.playerRight = false;
        ((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).Inputs.IaRight = false;
    }

    /// <summary>
    /// Goes straight to the agent, bypassing the minigame-2 queue.
    /// </summary>
    public override void Move(Vector3 pos)
    {
        SetPosition(pos);
    }
}
