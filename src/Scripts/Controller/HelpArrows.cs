/*
 * HelpArrow shows or hides its own object; HelpArrows switches a set of them together, gathering
 * them from active children in Awake unless customData keeps the assigned list.
 */
using UnityEngine;

public class HelpArrow : MonoBehaviour
{
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}

public class HelpArrows : MonoBehaviour
{
    public HelpArrow[] helpArrows;

    public bool customData;

    private void Awake()
    {
        if (!customData) WriteHelpArrows();
    }

    private void WriteHelpArrows()
    {
        helpArrows = GetComponentsInChildren<HelpArrow>();
    }

    public void SetActiveArrows(bool value)
    {
        if (helpArrows == null) return;

        for (int i = 0; i < helpArrows.Length; i++)
        {
            helpArrows[i].SetActive(value);
        }
    }
}
