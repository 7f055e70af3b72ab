// Stand-in for the wheel of an outside vehicle-physics package: only the two values that
// TSAntiRollBar reads and writes. No suspension is simulated.
using UnityEngine;

public class TSSimpleCar_Wheel : MonoBehaviour
{
    public float compression;
    public float AntiRollBarForce;
}
