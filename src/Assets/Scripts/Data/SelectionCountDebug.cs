/*
 * A component that holds one registered flag and is marked ExecuteInEditMode, so Unity also runs
 * it in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SelectionCountDebug : MonoBehaviour
{
    public bool registered;
}
