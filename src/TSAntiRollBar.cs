/*
 * Each physics step, multiplies the difference in compression between the two wheels by
 * coefficient and applies it to wheel1, with the negated value on wheel2. For example,
 * compressions 0.3 and 0.1 give 0.2 × 6000 = 1200 and −1200.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour
{
    public TSSimpleCar_Wheel wheel1;
    public TSSimpleCar_Wheel wheel2;
    public float coefficient = 6000;

    void FixedUpdate()
    {
        // update antirollbar forces
        float antiRollbarForce = (wheel1.compression - wheel2.compression) * coefficient;
        wheel1.AntiRollBarForce = antiRollbarForce;
        wheel2.AntiRollBarForce = -antiRollbarForce;
    }
}
