/*
 * Opens a menu with its Open animation and hides it after the Close animation. The state changes
 * at once, so a repeated Close is ignored and Open cancels a pending hide.
 */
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
        if (state == State.Closed) gameObject.SetActive(false);
    }
    public void Open()
    {
        StopAllCoroutines();
        state = State.Open;
        gameObject.SetActive(true);
        anims.Play("Open");
    }
    public void Close()
    {
        if (state == State.Closed) return;
        state = State.Closed;
        StartCoroutine(CloseRoutine());
    }
    private IEnumerator CloseRoutine()
    {
        anims.Play("Close");
        // Waits one frame so the Animator has entered the Close state before that state's length
        // is read.
        yield return null;
        yield return new WaitForSeconds(anims.GetCurrentAnimatorStateInfo(0).length);
        gameObject.SetActive(false);
    }
}
