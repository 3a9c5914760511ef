/*
 * Drives a wandering walk on a NavMeshAgent. After snapping onto the NavMesh, it repeatedly picks
 * a reachable point about 8 units away, walks there, and picks another once the agent no longer
 * has a path. The walk animation is driven through the Cyber Enemie's EnemieAnims, fetched from
 * EnemiesController in Start, so that controller's Awake must already have run. StopWalk pauses
 * the agent and moves the isWalking and isStaying flags. ResumeWalk restarts the agent toward its
 * old target, while ResumeWalkDelayed waits and then picks a fresh walk point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class EnemieWalking : MonoBehaviour
{
    [Header("EditorTools")]
    [Space(15)]
    public bool displayWalkData;

    [Space(15)]
    [Header("Debug")]
    public bool isWalking;
    public bool isStaying;
    Enemie enemie;
    Vector3 nextDestination;
    /// <summary>
    /// Handle of the running RecheckRoutine, kept so that choosing a new walk point stops the
    /// previous loop instead of stacking a second one.
    /// </summary>
    Coroutine recheckRoutine;
    void Start()
    {
        enemie = EnemiesController.instance.GetEnemieByType(EnemieData.EnemieType.Cyber);
    }
    public void SetAtRandomPointOnStartAndSetNextWalkPoint()
    {
        StartCoroutine(SetAtRandomPointOnStartAndSetNextWalkPointRoutine());
    }
    IEnumerator SetAtRandomPointOnStartAndSetNextWalkPointRoutine()
    {
        NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
        // Agent-driven rotation is turned off, so the agent moves the transform but leaves its
        // facing to other code.
        navMeshAgent.updateRotation = false;

        NavMeshHit hit;
        // An infinite search radius finds the nearest NavMesh point however far from the mesh the
        // object starts, and Warp then places the agent there without pathing.
        NavMesh.SamplePosition(transform.position, out hit, Mathf.Infinity, NavMesh.AllAreas);

        navMeshAgent.Warp(hit.position);
        navMeshAgent.ResetPath();

        yield return new WaitForSeconds(0.1f);

        SetNextWalkPoint();
    }

    void SetNextWalkPoint()
    {
        NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();

        // Six random headings are tried, each 8 units out. A candidate with a complete path
        // replaces nextDestination only if it is strictly farther from the agent than the current
        // pick, so ties keep the earlier one. If no candidate is reachable, nextDestination stays
        // at the current position.
        float rays = 6f;
        float rayRadius = 8f;
        nextDestination = transform.position;
        for (int i = 0; i < rays; i++)
        {
            Vector3 randomDir = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * (Vector3.forward * rayRadius);
            Vector3 destination = ((transform.position + randomDir));
            NavMeshPath navMeshPath = new NavMeshPath();
            navMeshAgent.CalculatePath(destination, navMeshPath);

            if (navMeshPath.status == NavMeshPathStatus.PathComplete)
            {
                if ((destination - transform.position).magnitude > (nextDestination - transform.position).magnitude)
                {
                    nextDestination = destination;
                }
            }

            if (displayWalkData)
            {
                Color rayColor;
                if (navMeshPath.status == NavMeshPathStatus.PathComplete)
                {
                    rayColor = Color.green;
                }
                else
                {
                    rayColor = Color.red;
                }
                Debug.DrawLine(transform.position, destination, rayColor, 5f, false);
            }
        }

        navMeshAgent.SetDestination(nextDestination);
        isWalking = true;

        if (recheckRoutine != null) StopCoroutine(recheckRoutine);
        recheckRoutine = StartCoroutine(RecheckRoutine());
        StartCoroutine(WalkRoutine());
    }

    IEnumerator RecheckRoutine()
    {
        NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();

        // Skips one frame after SetDestination before polling hasPath. It then waits until the
        // agent has no path and chains the next walk point, which restarts this routine, so the
        // walk loops.
        yield return null;
        while (navMeshAgent.hasPath)
        {
            yield return null;
        }
        SetNextWalkPoint();
    }

    IEnumerator WalkRoutine()
    {
        EnemieAnim enemieAnim = enemie.enemieAnims.GetAnim("Walk");
        // Every frame, pushes the walk clip's normalized time (currTime / animationLenth) to
        // EnemieAnims with a transition value of 2, until currTime reaches the clip length. This
        // loop only reads currTime.
        while (enemieAnim.currTime < enemieAnim.animationLenth)
        {
            enemie.enemieAnims.SetTimePercentTrans(enemieAnim.animName, enemieAnim.currTime / enemieAnim.animationLenth, 2f);
            yield return null;
        }
    }

    IEnumerator DelayedWalkRoutine(float stayDelay)
    {
        NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
        // Any running animation transition must finish before the stay countdown begins.
        while (enemie.enemieAnims.inTransition)
        {
            yield return null;
        }

        while (stayDelay > 0f)
        {
            stayDelay -= Time.deltaTime;
            yield return null;
        }
        navMeshAgent.isStopped = false;
        isWalking = true;
        isStaying = false;

        SetNextWalkPoint();

        enemie.enemieAnims.ResetTimeValue("Walk");
    }

    public void ResumeWalk()
    {
        NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
        navMeshAgent.isStopped = false;
        isWalking = true;
        isStaying = false;
    }

    public void ResumeWalkDelayed()
    {
        // Example: a Walk currTime of 0.25 gives a 0.5 s stay after the transition. At 0.75 or
        // more the countdown is skipped, and walking resumes as soon as the transition ends.
        float stayDelay = enemie.enemieAnims.GetAnim("Walk").currTime;
        enemie.enemieAnims.ResetTimeValue("Walk");

        StartCoroutine(DelayedWalkRoutine(0.75f - stayDelay));
    }

    public void StopWalk()
    {
        NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
        // Stopping the agent keeps its path, so ResumeWalk continues toward the same point,
        // whereas DelayedWalkRoutine picks a new one.
        navMeshAgent.isStopped = true;
        isWalking = false;
        isStaying = true;

        EnemieAnim enemieAnim = enemie.enemieAnims.GetAnim("Walk");
        enemie.enemieAnims.SetTimePercentTrans(enemieAnim.animName, enemieAnim.currTime / enemieAnim.animationLenth, 2f);
    }

    void OnDrawGizmos()
    {
    }
}
