/*
 * Collects one enemy's settings into a single serializable struct that Unity shows in the
 * inspector, grouped under headed sections: movement, rage, attack, wandering, navigation, stats
 * and loot. The nested EnemieType enum names the enemy the values belong to. The same enum is the
 * key that EnemiePoolData uses to group pooled enemies.
 */
using System;
using UnityEngine;

/// <summary>
/// Because this is a struct, assigning it copies every value field. It does not copy hitTransform
/// or the dropLootDatas array, which are references, so every copy shares the same Transform and
/// the same array.
/// </summary>
[Serializable]
public struct EnemieData
{
    public EnemieType enemieType;
    /// <summary>
    /// Header and Space only change how the fields are laid out in the inspector. They have no
    /// effect on the stored data.
    /// </summary>
    [Header("BasicBehaviour")]
    [Space(5)]
    public float walkSpeed;
    public float rotSpeed;
    [Header("RageSettings")]
    [Space(5)]
    public float followSpeed;
    public float rageRadius;
    public float relaxRadius;
    public float relaxDistance;
    public MinMaxSlider relaxStayTimeRange;
    [Header("AttackSettings")]
    [Space(5)]
    public float hitStartRadius;
    public float hitRadius;
    public float hitAngle;
    public float attackTime;
    public float doDamageTime;
    public float attackStartDelay;
    public float attackDelay;
    public float attackSpeed;
    [Header("WalkSettings")]
    [Space(5)]
    public float walkMinDist;
    public float maxWalkTime;
    public float walkDistance;
    public float walkSampleRadius;
    public MinMaxSlider walkStayTimeRange;
    [Header("Navigation")]
    [Space(5)]
    public float agentRadius;

    [Header("Stats")]
    [Space(5)]
    public int damageValue;
    public int healthAmount;

    [Header("Loot")]
    [Space(5)]
    public DropLootData[] dropLootDatas;

    /// <summary>
    /// Holds a scene Transform reference. The values in this struct only reach a Transform when
    /// this field is assigned.
    /// </summary>
    public Transform hitTransform;
    public bool canSpawnTurret;

    /// <summary>
    /// The members have implicit values that start at 0 and follow declaration order, and Unity
    /// stores enum fields as those integers. Inserting or reordering a member silently changes
    /// which type every existing asset refers to, so new members are added after Cyber.
    /// </summary>
    public enum EnemieType
    {
        Enemie_L1_Orange_Small,
        Enemie_L1_Green_Small,
        Enemie_L1_Orange_Large,
        Enemie_L1_Green_Large,
        Enemie_L1_Yellow_Boss,

        Enemie_L2_Orange_Small,
        Enemie_L2_Green_Small,
        Enemie_L2_Orange_Large,
        Enemie_L2_Green_Large,
        Enemie_L2_Yellow_Boss,
        Enemie_L2_Red_Boss,

        Enemie_L2_Orange_Armnored_Small,
        Enemie_L2_Green_Armnored_Small,
        Enemie_L2_Orange_Armnored_Large,
        Enemie_L2_Green_Armnored_Large,

        Enemie_L3_Wrench_Boss,
        Enemie_L3_Orange_Small,
        Enemie_L3_Green_Small,
        Enemie_L3_Orange_Large,
        Enemie_L3_Green_Large,
        Enemie_L3_Blue_Small,
        Enemie_L3_Blue_Large,
        Enemie_L3_Orange_Armnored_Small,
        Enemie_L3_Green_Armnored_Small,
        Enemie_L3_Blue_Armnored_Small,
        Enemie_L3_Orange_Armnored_Large,
        Enemie_L3_Green_Armnored_Large,
        Enemie_L3_Blue_Armnored_Large,
        Enemie_L3_WrenchHelp_Boss,

        Enemie_L4_BrainEater_Boss,
        Enemie_L4_TurretDefender_Boss,
        Enemie_L4_T1_Orange_Small,
        Enemie_L4_T1_Green_Small,
        Enemie_L4_T1_Orange_Large,
        Enemie_L4_T1_Green_Large,
        Enemie_L4_T1_Blue_Small,
        Enemie_L4_T1_Blue_Large,
        Enemie_L4_T2_Orange_Small,
        Enemie_L4_T2_Green_Small,
        Enemie_L4_T2_Orange_Large,
        Enemie_L4_T2_Green_Large,
        Enemie_L4_T2_Blue_Small,
        Enemie_L4_T2_Blue_Large,
        Enemie_L4_Sleeping_Boss,

        Enemie_L5_T1_Blue_Small,
        Enemie_L5_T1_Tube2_Small,
        Enemie_L5_T1_Brick2_Small,
        Enemie_L5_T1_Blue_Large,
        Enemie_L5_T1_Tube2_Large,
        Enemie_L5_T1_Brick2_Large,
        Enemie_L5_T2_Blue_Small,
        Enemie_L5_T2_Tube2_Small,
        Enemie_L5_T2_Brick2_Small,
        Enemie_L5_T2_Blue_Large,
        Enemie_L5_T2_Tube2_Large,
        Enemie_L5_T2_Brick2_Large,
        Enemie_L5_T3_Blue_Small,
        Enemie_L5_T3_Tube2_Small,
        Enemie_L5_T3_Brick2_Small,
        Enemie_L5_T3_Blue_Large,
        Enemie_L5_T3_Tube2_Large,
        Enemie_L5_T3_Brick2_Large,
        Enemie_L5_Key_Boss,
        Cyber,
    };
}
