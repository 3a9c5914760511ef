using System.Collections;
using UnityEngine;

public class UIMenu : MonoBehaviour
{
    public enum State
    {
        Open,
        Closed,
    }

    public Animator anims;
    public State state;

    private void Start()
    {
        
    }
    public void Open()
    {

    }
    public void Close()
    {
        
    }
    private IEnumerator CloseRoutine()
    {
        return default;
    }
}
