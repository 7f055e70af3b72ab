/*
 * Runs the vehicle selection screen. The left and right buttons step the shared
 * StaticVariables.SelectionIndex around three entries and repaint both body parts and the third
 * material of each wheel yellow, green or red. An entry whose PlayerPrefs flag RewardAd1 or
 * RewardAd2 is 1 shows a lock and stops the vehicle rotating. Start caches the wheel materials and
 * seeds both flags, so it must run before the handlers. NextBtn either loads the next build index
 * or, for a locked entry, swaps the vehicle for the reward ad screen, which NoBtn and YesBtn
 * close. GameManager.ColorSelection later reads the same index to paint the vehicle in play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;    
public class AutoSelectionScript1 : MonoBehaviour
{

    public GameObject AutoBody1;
    public GameObject AutoBody2;
    public GameObject WheelForward;
    public GameObject WheelBackward;
    public GameObject Lock;
    public GameObject Bike;

    public GameObject RewardAdScreen;

    /// <summary>
    /// Wheel material arrays cached in Start. Each handler writes element 2, so each wheel renderer
    /// needs at least three materials. Renderer.materials returns that renderer's own instances, so
    /// changing their colour repaints only that wheel.
    /// </summary>
    Material[] mats;
    Material[] mats1;

    public Material[] AutoMaterial;
    public GameObject LoadingScreen;

    public GameObject[] SceneObjects;
    int RewardAd1;
    int RewardAd2;

    static int LevelCounterRickShawSel = 0;
    // Use this for initialization
    void Start()
    {
        // Every visit to this screen starts on entry 0, which both handlers treat as never locked.
        StaticVariables.SelectionIndex = 0;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first launch reads 0 for both
        // flags.
        RewardAd1 = PlayerPrefs.GetInt("RewardAd1");
       
        RewardAd2 = PlayerPrefs.GetInt("RewardAd2");

        // A stored 0 is overwritten with 1, so after Start each flag is nonzero; 1 is the value
        // that locks an entry.
        if(RewardAd1 == 0)
        {
            PlayerPrefs.SetInt("RewardAd1", 1);
            RewardAd1 = PlayerPrefs.GetInt("RewardAd1");
        }
        if(RewardAd2 == 0)
        {
            PlayerPrefs.SetInt("RewardAd2", 1);
            RewardAd2 = PlayerPrefs.GetInt("RewardAd2");
        }
        Time.timeScale = 1;
        mats = WheelForward.GetComponent<Renderer>().materials;
        
        mats1 = WheelBackward.GetComponent<Renderer>().materials;
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ForwardBtn()
    {
        // The flags are re-read on each press, so a value written elsewhere since Start is picked
        // up. NextBtn relies on these cached fields.
        RewardAd1 = PlayerPrefs.GetInt("RewardAd1");

        RewardAd2 = PlayerPrefs.GetInt("RewardAd2");
        // Steps 0 to 1 to 2, then wraps 2 back to 0.
        if (StaticVariables.SelectionIndex < 2)
        {
            StaticVariables.SelectionIndex++;
        }

        else
        {
            StaticVariables.SelectionIndex = 0;
        }

        // Entry 0 always clears the lock and re-enables the rotation script, whatever the flags
        // hold.
        if (StaticVariables.SelectionIndex == 0)
        {
            Lock.SetActive(false);
            Bike.GetComponent<RickshawRotate>().enabled = true;
            AutoBody1.GetComponent<Renderer>().material.color = Color.yellow;
            AutoBody2.GetComponent<Renderer>().material.color = Color.yellow;

            mats[2].color = Color.yellow;
            mats1[2].color = Color.yellow;
        }
        if(StaticVariables.SelectionIndex == 1)
        {
            // A flag of 1 shows the lock and stops the vehicle rotating; any other value shows the
            // entry unlocked.
            if(RewardAd1 == 1)
            {
                Lock.SetActive(true);
                Bike.GetComponent<RickshawRotate>().enabled = false;
            }
            else
            {
                Lock.SetActive(false);
                Bike.GetComponent<RickshawRotate>().enabled = true;
            }
            AutoBody1.GetComponent<Renderer>().material.color = Color.green;
            AutoBody2.GetComponent<Renderer>().material.color = Color.green;

            mats[2].color = Color.green;
            mats1[2].color = Color.green;
        }
        if(StaticVariables.SelectionIndex == 2)
        {
            if (RewardAd2 == 1)
            {
                Lock.SetActive(true);
                Bike.GetComponent<RickshawRotate>().enabled = false;
            }
            else
            {
                Lock.SetActive(false);
                Bike.GetComponent<RickshawRotate>().enabled = true;
            }
            AutoBody1.GetComponent<Renderer>().material.color = Color.red;
            AutoBody2.GetComponent<Renderer>().material.color = Color.red;

            mats[2].color = Color.red;
            mats1[2].color = Color.red;
        }
    }

    public void BackBtn()
    {
        RewardAd1 = PlayerPrefs.GetInt("RewardAd1");

        RewardAd2 = PlayerPrefs.GetInt("RewardAd2");
        // Mirrors ForwardBtn in reverse: steps 2 to 1 to 0 and wraps 0 round to 2, then applies
        // the same colour and lock rules for each entry.
        if (StaticVariables.SelectionIndex > 0)
        {
            StaticVariables.SelectionIndex--;
        }
        else
        {
            StaticVariables.SelectionIndex = 2;
        }

        if (StaticVariables.SelectionIndex == 0)
        {
            Lock.SetActive(false);
            Bike.GetComponent<RickshawRotate>().enabled = true;
            AutoBody1.GetComponent<Renderer>().material.color = Color.yellow;
            AutoBody2.GetComponent<Renderer>().material.color = Color.yellow;

            mats[2].color = Color.yellow;
            mats1[2].color = Color.yellow;
        }
        if (StaticVariables.SelectionIndex == 1)
        {
            if (RewardAd1 == 1)
            {
                Lock.SetActive(true);
                Bike.GetComponent<RickshawRotate>().enabled = false;
            }
            else
            {
                Lock.SetActive(false);
                Bike.GetComponent<RickshawRotate>().enabled = true;
            }
            AutoBody1.GetComponent<Renderer>().material.color = Color.green;
            AutoBody2.GetComponent<Renderer>().material.color = Color.green;

            mats[2].color = Color.green;
            mats1[2].color = Color.green;
        }
        if (StaticVariables.SelectionIndex == 2)
        {
            if (RewardAd2 == 1)
            {
                Lock.SetActive(true);
                Bike.GetComponent<RickshawRotate>().enabled = false;
            }
            else
            {
                Lock.SetActive(false);
                Bike.GetComponent<RickshawRotate>().enabled = true;
            }
            AutoBody1.GetComponent<Renderer>().material.color = Color.red;
            AutoBody2.GetComponent<Renderer>().material.color = Color.red;
            mats[2].color = Color.red;
            mats1[2].color = Color.red;
        }
    }

    public void NextBtn()
    {
        // Entry 0 goes straight to loading. Entries 1 and 2 are checked against the flag values
        // last read in Start, ForwardBtn or BackBtn.
        if (StaticVariables.SelectionIndex == 1 || StaticVariables.SelectionIndex == 2)
        {
            if (StaticVariables.SelectionIndex == 1)
            {
                if (RewardAd1 == 1)
                {
                    // A locked entry does not load; the vehicle and lock are hidden so the reward
                    // ad screen stands alone.
                    Bike.SetActive(false);
                    Lock.SetActive(false);
                    RewardAdScreen.SetActive(true);
                }
                else
                {
                    // Scene objects are hidden and the loading screen is shown before the next
                    // build index loads, e.g. index 2 loads 3.
                    SceneObjectsDisable();
                    LoadingScreen.SetActive(true);
                    Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
            else if (StaticVariables.SelectionIndex == 2)
            {
                if (RewardAd2 == 1)
                {
                    Bike.SetActive(false);
                    Lock.SetActive(false);
                    RewardAdScreen.SetActive(true);
                }
                else
                {
                    SceneObjectsDisable();
                    LoadingScreen.SetActive(true);
                    Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }

        }

        else
        {
            SceneObjectsDisable();
            LoadingScreen.SetActive(true);
            Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    public void MainMenuBtn()
    {
        LoadingScreen.SetActive(true);
        // Returns to the scene one build index earlier.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }
    private void SceneObjectsDisable()
    {
        for (int i = 0; i < SceneObjects.Length; i++)
        {
            SceneObjects[i].SetActive(false);
        }
    }
    public void NoBtn()
    {
        // Undoes the hiding done in NextBtn: the vehicle and lock come back and the dialog closes.
        Bike.SetActive(true);
        Lock.SetActive(true);
        RewardAdScreen.SetActive(false);
    }
    public void YesBtn()
    {
        // Closes the dialog and shows the lock, but leaves the vehicle inactive as NextBtn left
        // it.
        Lock.SetActive(true);
        RewardAdScreen.SetActive(false);
    }
}
