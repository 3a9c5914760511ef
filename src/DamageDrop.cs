using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DamageDrop: MonoBehaviour
{
    public TextMeshPro textMesh;


    public void SetActive(bool value)
    {

    }

    public void SetData(int damageAmount, Color textColor, float scale)
    {

    }

    public void SetDrop(Vector3 startPos)
    {
    }

    private void DisableAndEnqueue()
    {

    }

    private IEnumerator DropRoutine(Vector3 startPos)
    {
        return null;
    }
}
