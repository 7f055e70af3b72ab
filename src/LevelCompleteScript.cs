/*
 * Checks the current level's goal every frame and raises StaticVariables.isLevelCompleted once
 * distance, score and close car passes all reach that level's thresholds; level 1 checks distance
 * only. This script only ever sets the flag. GameManager.Update clears it when it shows the
 * success screen.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A levelId outside 1 to 15 matches no case, so the level can never be completed here.
        switch (StaticVariables.levelId)
        {
            case 1:
                // Level 1 uses a strict comparison, so a distance of exactly 500 is not enough and
                // 501 is. Every other level uses >=.
                if (StaticVariables.distance > 500)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 2:
                // All three conditions must hold at once. On level 2, a distance of 1200 and a
                // score of 350 still wait for the first car pass.
                if ((StaticVariables.distance >= 1000 && StaticVariables.Score >= 300 && StaticVariables.CarPassCount >= 1))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 3:
                if ((StaticVariables.distance >= 1300 && StaticVariables.Score>=500 &&  StaticVariables.CarPassCount >= 1))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 4:
                // Thresholds rise with the level. The car passes needed go up by one every two
                // levels, 2 for levels 4 and 5 and 3 for 6 and 7, with level 15 needing 8.
                if ((StaticVariables.distance >= 1800 && StaticVariables.Score >= 800 && StaticVariables.CarPassCount >= 2))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 5:
                if ((StaticVariables.distance >= 2000 && StaticVariables.Score >= 1000 && StaticVariables.CarPassCount >= 2))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 6:
                if ((StaticVariables.distance >= 2300 && StaticVariables.Score >= 1200 && StaticVariables.CarPassCount >= 3))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 7:
                if ((StaticVariables.distance >= 2500 && StaticVariables.Score >= 1400 && StaticVariables.CarPassCount >= 3))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 8:
                if ((StaticVariables.distance >= 2800 && StaticVariables.Score >= 1700 && StaticVariables.CarPassCount >= 4))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 9:
                if ((StaticVariables.distance >= 3000 && StaticVariables.Score >= 2000 && StaticVariables.CarPassCount >= 4))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;

            case 10:
                if ((StaticVariables.distance >= 3200 && StaticVariables.Score >= 2200 && StaticVariables.CarPassCount >= 5))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 11:
                if ((StaticVariables.distance >= 3300 && StaticVariables.Score >= 2300 && StaticVariables.CarPassCount >= 5))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 12:
                if ((StaticVariables.distance >= 3500 && StaticVariables.Score >= 2500 && StaticVariables.CarPassCount >= 6))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 13:
                if ((StaticVariables.distance >= 3800 && StaticVariables.Score >= 2700 && StaticVariables.CarPassCount >= 6))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 14:
                if ((StaticVariables.distance >= 4000 && StaticVariables.Score >= 3000 && StaticVariables.CarPassCount >= 7))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 15:
                if ((StaticVariables.distance >= 4500 && StaticVariables.Score >= 3500 && StaticVariables.CarPassCount >= 8))
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
        }
    }
}
