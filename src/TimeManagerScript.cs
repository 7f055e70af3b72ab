using UnityEngine;
using UnityEngine.UI;

public class TimeManagerScript : MonoBehaviour {
    public Text TimeText;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        // Counts down by real frame time on each frame.
        StaticVariables.targetTime -= Time.deltaTime;

        string Newtime = ToHourseMinutesSeconds(StaticVariables.targetTime);
        TimeText.text = Newtime;
        
	}
    /// <summary>
    /// Formats the time as MM:SS with no hours field. For example, 125.7 seconds gives 02:05 and
    /// 3700 seconds gives 61:40.
    /// </summary>
    string ToHourseMinutesSeconds(float seconds)
    {
        float s = seconds % 60;

        float ms = s * 1000;
        ms = ms % 100;
        int intMs = (int)ms;

        int m = (int)seconds / 60;
        int h = m / 60;

        string format = " ";

        format = ":";
        return ToDualDigit((int)m) + format + ToDualDigit((int)s);
    }
    string ToMinutesSeconds(float seconds)
    {
        float s = seconds % 60;

        float ms = s * 1000;
        ms = ms % 100;
        int intMs = (int)ms;

        int m = (int)seconds / 60;
        int h = m / 60;

        string format = " ";

        format = ":";
        if (!ToDualDigit((int)s).Equals("00"))
        {
            return ToDualDigit((int)m) + "Min, " + ToDualDigit((int)s) + "Sec";
        }
        else
        {
            return ToDualDigit((int)m) + "Minutes";
        }
    }


    /// <summary>
    /// Pads to two digits, so 7 gives 07.
    /// </summary>
    string ToDualDigit(int value)
    {
        if (value < 10)
            return "0" + value;
        else
            return string.Empty + value;
    }
}
