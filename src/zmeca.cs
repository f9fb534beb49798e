/*
 * Holds two per-object values set in the inspector, Dmg_Multiplier (1 by default) and the invu
 * flag, with no behaviour of its own.
 */
using UnityEngine;

public class zmeca : MonoBehaviour
{
    public float Dmg_Multiplier = 1;
    public bool invu;
}
