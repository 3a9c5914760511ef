/*
 * Keeps one queue of reusable Enemie objects for each enemie type listed in enemiePoolDatas,
 * reachable through the static instance set in Awake. GetEnemie dequeues a pooled object and calls
 * OnDequeued, or instantiates a new one from the matching sourceObj. EnqueueEnemie puts an object
 * back in the queue for its type and calls OnQueued.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemiesPool : MonoBehaviour
{
    public List<EnemiePoolData> enemiePoolDatas;

    public static EnemiesPool instance;

    private void Awake()
    {
        // Whichever pool runs Awake last becomes the shared instance.
        instance = this;
    }
    
    public Enemie GetEnemie(EnemieData.EnemieType enemieType)
    {
        for (var i = 0; i < enemiePoolDatas.Count; i++)
        {
            if (enemiePoolDatas[i].enemieType == enemieType)
            {
                if (enemiePoolDatas[i].Pool.Count == 0)
                {
                    // A new object is created instead, and it enters a queue only once it is
                    // passed to EnqueueEnemie.
                    return GetNewEnemie(enemieType);
                }

                var enemie = enemiePoolDatas[i].Pool.Dequeue();

                enemie.OnDequeued();
                
                return enemie;
            }
        }

        return GetNewEnemie(enemieType);
    }

    private Enemie GetNewEnemie(EnemieData.EnemieType enemieType)
    {
        for (var i = 0; i < enemiePoolDatas.Count; i++)
        {
            if (enemiePoolDatas[i].enemieType == enemieType)
            {
                return Instantiate(enemiePoolDatas[i].sourceObj).GetComponent<Enemie>();
            }
        }

        // When no entry matches the type, the first entry's prefab is used, which needs the list
        // to be non-empty.
        return Instantiate(enemiePoolDatas[0].sourceObj).GetComponent<Enemie>();
    }

    public void EnqueueEnemie(Enemie enemie)
    {
        for (var i = 0; i < enemiePoolDatas.Count; i++)
        {
            if (enemiePoolDatas[i].enemieType != enemie.enemieData.enemieType) continue;
            
            enemiePoolDatas[i].Pool.Enqueue(enemie);
            break;
        }
        
        // OnQueued runs even when no entry matches the type, and in that case the object is not
        // stored in any queue.
        enemie.OnQueued();
    }
}
