/*
 * Each frame, counts StaticVariables.targetTime down by scaled frame time and shows the result as
 * MM:SS in TimeText.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManagerScript : MonoBehaviour {
    public Text TimeText;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        // Counts down by scaled frame time on each frame.
        StaticVariables.targetTime -= Time.deltaTime;

        TimeText.text = ToHourseMinutesSeconds(StaticVariables.targetTime);
        
	}
    /// <summary>
    /// Truncates to int before dividing to get minutes and takes the float remainder for seconds.
    /// For example, 125.7 gives m = 2 and s = 5.7, shown as "02:05".
    /// </summary>
    string ToHourseMinutesSeconds(float seconds)
    {
        float s = seconds % 60;

        int m = (int)seconds / 60;

        return ToDualDigit(m) + ":" + ToDualDigit((int)s);
    }
    /// <summary>
    /// Drops the seconds part when whole seconds are zero, so 120 gives "02Minutes" and 125 gives
    /// "02Min, 05Sec".
    /// </summary>
    string ToMinutesSeconds(float seconds)
    {
        float s = seconds % 60;

        int m = (int)seconds / 60;

        if (!ToDualDigit((int)s).Equals("00"))
        {
            return ToDualDigit(m) + "Min, " + ToDualDigit((int)s) + "Sec";
        }
        else
        {
            return ToDualDigit(m) + "Minutes";
        }
    }


    /// <summary>
    /// Pads values below 10 with a leading zero, so 7 becomes "07" and 42 stays "42".
    /// </summary>
    string ToDualDigit(int value)
    {
        if (value < 10)
            return "0" + value;
        else
            return string.Empty + value;
    }
}
