/*
 * Tracks progress through an ordered array of line exchange steps, saved in PlayerPrefs under key
 * + "step". Start only initializes the steps, and the first Update does the rest of the setup: it
 * loads the saved step, marks earlier steps as filled, shows the line object, sets the finished
 * and last flags and enables only the current step's bonus holder. CompleteStep jumps to a given
 * step, saves it and repeats this refresh. OnLootCollected counts toward an optional limit and
 * forwards onLootCollected.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;

public class LineExchanger : MonoBehaviour
{
    public string key;
    
    [Space(15), Header("Areas")]
    public LineExchangeStedData[] lineExchangeStedDatas;
    public Transform startLinePointTransform;

    [Space(15), Header("LineObjSettings")]
    public GameObject lineObj;
    public float lineSpeed;
    
    [Space(15), Header("Events")]
    public UnityEvent onFinished;
    public UnityEvent onLootCollected;
    
    [Space(15), Header("Limit")]
    public bool hasLimit;
    public int limitAmount;
    public UnityEvent onLimitReach;
    
    [Space(15), Header("EditorTools")]
    public int testStep;
    public bool test;
    
    [Space(15), Header("Debug")]
    public int processStep = 0;
    public int currStep;
    public bool isOnLastStep;
    public bool isFinished;
    
    [Space(5)]
    public bool isOnLimit;
    public int limitedAmount;

    private bool started;

    private void Start()
    {
        // Init runs here, before the first Update's LoadStep writes dropCurrent on these steps.
        for (var i = 0; i < lineExchangeStedDatas.Length; i++)
        {
            var step = lineExchangeStedDatas[i];

            step.Init();
        }
    }

    private void Update()
    {
        if (!started)
        {
            LoadStep();

            if (hasLimit)
            {
                LoadLimit();
            }

            ResetLine();

            UpdateFinished();
            UpdateLast();

            UpdateDropAreas();

            UpdateTubeObj();

            started = true;
        }

        // This inspector toggle runs CompleteStep(testStep) once and then clears itself.
        if (test)
        {
            test = false;
            CompleteStep(testStep);
        }
    }
    
    private void UpdateFinished()
    {
        // processStep can equal Length once every step is done. For example, with 3 steps,
        // processStep 3 means finished. onFinished fires on every refresh while finished,
        // including the first-frame load.
        isFinished = processStep >= lineExchangeStedDatas.Length;

        if (isFinished) onFinished?.Invoke();
    }

    private void UpdateTubeObj()
    {
    }

    private void UpdateLast()
    {
        isOnLastStep = currStep == lineExchangeStedDatas.Length - 1;
    }

    private void LoadLimit()
    {
        if (!hasLimit)
        {
            return;
        }

        limitedAmount = 0;
    }

    private void UpdateLimited()
    {
        // isOnLimit is not cleared in this class, so onLimitReach fires at most once.
        if (!isOnLimit && limitedAmount >= limitAmount)
        {
            isOnLimit = true;

            onLimitReach?.Invoke();
        }
    }

    private void SaveLimit()
    {
        if (!hasLimit)
        {
            return;
        }
    }

    private void LoadStep()
    {
        processStep = PlayerPrefs.GetInt(key + "step", 0);
            
        // currStep is clamped to the last index but processStep is not. With 3 steps and a saved
        // value of 5, currStep is 2, steps 0 and 1 are filled and the line counts as finished.
        var startStep = Mathf.Min(processStep, lineExchangeStedDatas.Length - 1);

        for (var i = 0; i < startStep; i++)
        {
            lineExchangeStedDatas[i].dropCurrent = lineExchangeStedDatas[i].dropAmount;
        }
        
        currStep = startStep;
    }
    private void SaveStep()
    {
        PlayerPrefs.SetInt(key + "step", processStep);
    }
    
    public void CompleteStep(int step)
    {
        processStep = step;
        // Same clamp as in LoadStep, so currStep always indexes a real step.
        currStep = Mathf.Min(step, lineExchangeStedDatas.Length - 1);
        SaveStep();
        ResetLine();

        UpdateFinished();
        
        UpdateLast();

        UpdateDropAreas();
    }

    private void UpdateDropAreas()
    {
        DisableAllDropAreas();   

        if (isFinished) return;
        
        // The isFinished check above keeps processStep below Length here, so only the active
        // step's bonus holder is enabled.
        lineExchangeStedDatas[processStep].EnableBonusHolder();   
    }
    
    private void DisableAllDropAreas()
    {
        for (var i = 0; i < lineExchangeStedDatas.Length; i++)
        {
            lineExchangeStedDatas[i].DisableBonusHolder();
        }
    }

    private void AddToLimit()
    {
        if (!hasLimit)
        {
            return;
        }

        // Each collected loot adds exactly one toward limitAmount.
        limitedAmount++;

        SaveLimit();
        UpdateLimited();
    }

    private void ResetLine()
    {
        if (!isFinished)
        {
            lineObj.SetActive(true);
        }
    }

    public void OnLootCollected()
    {
        AddToLimit();
        
        onLootCollected?.Invoke();
    }
    
    
}
