/*
 * Builds checkNormals, an array of checkNormalsCount horizontal offsets of length sampleRadius,
 * spread evenly around the Y axis. It rebuilds them in both Awake and Start, including in edit
 * mode. Example: a count of 4 and a radius of 2 give rotations of 0, 90, 180 and 270 degrees,
 * meaning forward, right, back and left times 2. A count of 0 yields an empty array.
 */
using UnityEngine;
using UnityEngine.AI;

[ExecuteInEditMode]
public class EnemiesWalkController : MonoBehaviour
{
    public static EnemiesWalkController instance;

    public int checkNormalsCount;
    public float sampleRadius;
    [Header("EditorTools")]
    [Space(15)]
    public bool updateNormals;

    [Space(15)]
    [Header("Debug")]
    public Vector3[] checkNormals;

    void Awake()
    {
        instance = this;

        SetCheckNormals();
    }
    void Start()
    {
        SetCheckNormals();
    }  

    void SetCheckNormals()
    {
        checkNormals = new Vector3[checkNormalsCount];

        int lenth = checkNormalsCount;
        for (int c = 0; c < lenth; c++)
        {
            Vector3 sampleDir;
            if (c == 0)
            {
                sampleDir = Vector3.forward * sampleRadius;
            }
            else
            {
                float rotation = (360f / checkNormalsCount) * c;

                sampleDir = Quaternion.Euler(0f, rotation, 0f) * (sampleRadius * Vector3.forward);
            }

            checkNormals[c] = sampleDir;
        }
    }
}
