/*
 * Drives a vehicle selection screen with five choices, tracked in StaticVariables.SelectionIndex
 * from 0 to 4. ForwardBtn and BackBtn cycle the index with wraparound, recolor the body and
 * wheels, and refresh the buy button through CoinCheck. Ownership of choices 1 to 4 is saved as
 * PlayerPrefs BuyCheck1 to BuyCheck4 and mirrored into StaticVariables every frame; choice 0 needs
 * no purchase. SelectBtn loads LevelSelection for an owned choice, otherwise opens a purchase
 * dialog or a short no-coins notice, and Yes deducts the price. SceneObjectsDisable must run
 * before SceneObjectsEnable, since it records which object to restore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class AutoSelectionScript : MonoBehaviour {

    public GameObject[] Vehicles;
    public GameObject LoadingScreen;
    public GameObject RewardAdScreen;
    public GameObject Nocoin;

    public GameObject BuyButton;

    public GameObject[] SceneObjects;

    static int LevelCounterRickShawSel = 0;
    // The SceneObjects index that SceneObjectsDisable hid last.
    int hiddenIndex;

    int RewardAd1 = 0;
    int RewardAd2 = 0;
    int RewardAd3 = 0;
    int RewardAd4 = 0;
    int RewardAd5 = 0;
    private AudioSource audio;
    public Text CoinText;
    int CoinNum;
    public  Text BuyButtonText;
    bool BuyCheck1;

    bool BuyCheck2;
    bool BuyCheck3; 
    bool BuyCheck4;
    int buy1Val;
    int buy2Val;
    int buy3Val; 
    int buy4Val;


  public  GameObject AutoBody1;
  public GameObject AutoBody2;

    public GameObject WheelForward;
    public GameObject WheelBackward;

    /// <summary>
    /// Material arrays of the two wheels, cached in Start; slot 2 of each is recolored, so each
    /// wheel needs at least three materials.
    /// </summary>
    Material[] mats;
    Material[] mats1;
    public GameObject Lock;
    public GameObject Bike;

    void Start()
    {
        // Missing keys read as 0, so a fresh install owns none of choices 1 to 4.
        buy1Val = PlayerPrefs.GetInt("BuyCheck1");
        buy2Val = PlayerPrefs.GetInt("BuyCheck2");
        buy3Val = PlayerPrefs.GetInt("BuyCheck3");
        buy4Val = PlayerPrefs.GetInt("BuyCheck4");

        StaticVariables.SelectionIndex = 0;

        // Tells AdManager to handle ad results as selection-screen results (coins and scene-object
        // restore) rather than in-play ones.
        StaticVariables.AutoSelectLevel = true;
        audio = GetComponent<AudioSource>();


        // Coins is saved as a float and is rounded only for display.
        CoinText.text = Mathf.Round(PlayerPrefs.GetFloat("Coins")).ToString();

        Time.timeScale = 1;

        mats = WheelForward.GetComponent<Renderer>().materials;
        mats1 = WheelBackward.GetComponent<Renderer>().materials;

        StaticVariables.AutoSelectLevel = true;
        // The index was set to 0 above, so this branch always runs and the buy button starts
        // hidden.
        if (StaticVariables.SelectionIndex == 0)
        {
            BuyButton.SetActive(false);
            BuyButtonText.enabled = false;
        }

    }
    /// <summary>
    /// Re-reads the saved ownership keys every frame, so a purchase stored by Yes shows up on the
    /// next frame; only a stored 1 counts as owned.
    /// </summary>
    void Update()
    {
        buy1Val = PlayerPrefs.GetInt("BuyCheck1");
        buy2Val = PlayerPrefs.GetInt("BuyCheck2");
        buy3Val = PlayerPrefs.GetInt("BuyCheck3");
        buy4Val = PlayerPrefs.GetInt("BuyCheck4");
        CoinText.text = Mathf.Round(PlayerPrefs.GetFloat("Coins")).ToString();

     if (buy1Val == 1)
            StaticVariables.VehicleCheck1 = true;
     else
         StaticVariables.VehicleCheck1 = false;

        if (buy2Val == 1)
            StaticVariables.VehicleCheck2 = true;
        else
            StaticVariables.VehicleCheck2 = false;

        if (buy3Val == 1)
            StaticVariables.VehicleCheck3 = true;
        else
            StaticVariables.VehicleCheck3 = false;

        if (buy4Val == 1)
            StaticVariables.VehicleCheck4 = true;
        else
            StaticVariables.VehicleCheck4 = false;
    }
    /// <summary>
    /// Steps the index up, wrapping 4 to 0, then repaints the vehicle in that choice's color and
    /// updates the buy button. Example: from 4 the next press gives 0, which is yellow and
    /// re-enables RickshawRotate on Bike.
    /// </summary>
    public void ForwardBtn()
    {
        if (StaticVariables.SelectionIndex < 4)
        {
            StaticVariables.SelectionIndex++;
        }
        else
        {
            StaticVariables.SelectionIndex = 0;
        }

        // Each choice paints both body parts and wheel material slot 2 the same color: 0 yellow, 1
        // green, 2 red, 3 blue, 4 black.
        if (StaticVariables.SelectionIndex == 0)
        {
            // RickshawRotate is switched on only here and in BackBtn; no branch in this script
            // turns it off.
            Bike.GetComponent<RickshawRotate>().enabled = true;
            AutoBody1.GetComponent<Renderer>().material.color = Color.yellow;
            AutoBody2.GetComponent<Renderer>().material.color = Color.yellow;
            mats[2].color = Color.yellow;
            mats1[2].color = Color.yellow;



        }
        if (StaticVariables.SelectionIndex == 1)
        {

            AutoBody1.GetComponent<Renderer>().material.color = Color.green;
            AutoBody2.GetComponent<Renderer>().material.color = Color.green;
            mats[2].color = Color.green;
            mats1[2].color = Color.green;
        }
        if (StaticVariables.SelectionIndex == 2)
        {

            AutoBody1.GetComponent<Renderer>().material.color = Color.red;
            AutoBody2.GetComponent<Renderer>().material.color = Color.red;
            mats[2].color = Color.red;
            mats1[2].color = Color.red;

        }
        if (StaticVariables.SelectionIndex == 3)
        {

            AutoBody1.GetComponent<Renderer>().material.color = Color.blue;
            AutoBody2.GetComponent<Renderer>().material.color = Color.blue;
            mats[2].color = Color.blue;
            mats1[2].color = Color.blue;


        }
        if (StaticVariables.SelectionIndex == 4)
        {

            AutoBody1.GetComponent<Renderer>().material.color = Color.black;
            AutoBody2.GetComponent<Renderer>().material.color = Color.black;
            mats[2].color = Color.black;
            mats1[2].color = Color.black;


        }
        CoinCheck();

    }
    /// <summary>
    /// Mirror of ForwardBtn stepping down, with 0 wrapping to 4; the color for each choice is the
    /// same.
    /// </summary>
    public void BackBtn()
    {
        if (StaticVariables.SelectionIndex > 0)
        {
            StaticVariables.SelectionIndex--;
        }
        else
        {
            StaticVariables.SelectionIndex = 4;
        }

        if (StaticVariables.SelectionIndex == 0)
        {
            Bike.GetComponent<RickshawRotate>().enabled = true;
            AutoBody1.GetComponent<Renderer>().material.color = Color.yellow;
            AutoBody2.GetComponent<Renderer>().material.color = Color.yellow;
            mats[2].color = Color.yellow;
            mats1[2].color = Color.yellow;



        }
        if (StaticVariables.SelectionIndex == 1)
        {
            
            AutoBody1.GetComponent<Renderer>().material.color = Color.green;
            AutoBody2.GetComponent<Renderer>().material.color = Color.green;
            mats[2].color = Color.green;
            mats1[2].color = Color.green;


        }
        if (StaticVariables.SelectionIndex == 2)
        {
            
            AutoBody1.GetComponent<Renderer>().material.color = Color.red;
            AutoBody2.GetComponent<Renderer>().material.color = Color.red;
            mats[2].color = Color.red;
            mats1[2].color = Color.red;


        }
        if (StaticVariables.SelectionIndex == 3)
        {
            
            AutoBody1.GetComponent<Renderer>().material.color = Color.blue;
            AutoBody2.GetComponent<Renderer>().material.color = Color.blue;
            mats[2].color = Color.blue;
            mats1[2].color = Color.blue;

        }
        if (StaticVariables.SelectionIndex == 4)
        {
            
            AutoBody1.GetComponent<Renderer>().material.color = Color.black;
            AutoBody2.GetComponent<Renderer>().material.color = Color.black;
            mats[2].color = Color.black;
            mats1[2].color = Color.black;
        }
        CoinCheck();
    }
    /// <summary>
    /// Loads LevelSelection for choice 0 or an owned choice. For an unowned one, coins strictly
    /// above the price (5000, 15000, 25000, 40000 for choices 1 to 4) open RewardAdScreen to
    /// confirm the purchase; otherwise Nocoin is shown for one second. Both dialogs first hide the
    /// current choice's scene object.
    /// </summary>
    public void SelectBtn()
    {
        if (StaticVariables.SelectionIndex == 0)
        {
                SceneManager.LoadScene("LevelSelection");
        }
        if (StaticVariables.SelectionIndex == 1)
        {
         
            // Strictly greater: with exactly 5000 coins the no-coins notice appears, even though
            // Yes would only subtract 5000.
            if (PlayerPrefs.GetFloat("Coins") > 5000 || StaticVariables.VehicleCheck1)
            {
                if (StaticVariables.VehicleCheck1)
                {
                    SceneManager.LoadScene("LevelSelection");
                }
            
                else
                {
                    SceneObjectsDisable();

                    RewardAdScreen.SetActive(true);
                }

            }
            else
            {
                SceneObjectsDisable();

                Nocoin.SetActive(true);
                // NoCoinDisable hides the notice and restores the hidden scene object after one
                // second of scaled time.
                Invoke("NoCoinDisable", 1f);
            }
        }
        if (StaticVariables.SelectionIndex == 2)
        {
     
            // 5000*3 is 15000, matching the price shown by CoinCheck and deducted by Yes.
            if (PlayerPrefs.GetFloat("Coins") > 5000*3 || StaticVariables.VehicleCheck2)
            {
          
                if (StaticVariables.VehicleCheck2)
                {
                    SceneManager.LoadScene("LevelSelection");
                }

                else
                {
                    SceneObjectsDisable();

                    RewardAdScreen.SetActive(true);
                }
            }
            else
            {
                SceneObjectsDisable();

                Nocoin.SetActive(true);
                Invoke("NoCoinDisable", 1f);
            }
        }
        if (StaticVariables.SelectionIndex == 3)
        {
   
            if (PlayerPrefs.GetFloat("Coins") > 5000*5 || StaticVariables.VehicleCheck3)
            {
    
                if (StaticVariables.VehicleCheck3)
                {
                    SceneManager.LoadScene("LevelSelection");
                }

                else
                {
                    SceneObjectsDisable();

                    RewardAdScreen.SetActive(true);
                }
            }

            else
            {
                SceneObjectsDisable();

                Nocoin.SetActive(true);
                Invoke("NoCoinDisable", 1f);
            }
        }
        if (StaticVariables.SelectionIndex == 4)
        {
    
            // 5000*8 is 40000, the highest price.
            if (PlayerPrefs.GetFloat("Coins") > 5000*8 || StaticVariables.VehicleCheck4)
            {
      
                if (StaticVariables.VehicleCheck4)
                {
                    SceneManager.LoadScene("LevelSelection");
                }

                else
                {
                    SceneObjectsDisable();

                    RewardAdScreen.SetActive(true);
                }
            }
            else
            {
                SceneObjectsDisable();

                Nocoin.SetActive(true);
                Invoke("NoCoinDisable", 1f);
            }
        }
    }

    public void MainMenuBtn()
    {
        // Goes to the scene one place before this one in the build settings order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    /// <summary>
    /// Hides SceneObjects at the current SelectionIndex and remembers that index in hiddenIndex. If
    /// the index is not below the array length nothing is hidden, and SceneObjectsEnable later
    /// finds nothing to restore.
    /// </summary>
    public void SceneObjectsDisable()
    {
        hiddenIndex = StaticVariables.SelectionIndex;

        for (int i = 0; i < SceneObjects.Length; i++)
        {
            if (StaticVariables.SelectionIndex == i)
            {

                SceneObjects[i].SetActive(false);
            }
        }
   

    }

    /// <summary>
    /// Counterpart of SceneObjectsDisable; it restores the same single entry, even if the index
    /// has moved on since.
    /// </summary>
    public void SceneObjectsEnable()
    {

        for (int i = 0; i < SceneObjects.Length; i++)
        {
            // An index outside the array matches no entry, so nothing is enabled.
            if (hiddenIndex == i)
            {

                SceneObjects[i].SetActive(true);
            }
        }


    }
    /// <summary>
    /// Starts a rewarded ad through the AdManager on the same GameObject; the result is handled in
    /// its callback.
    /// </summary>
    public void YesBtn()
    {
        GetComponent<AdManager>().ShowAd();

    }
    /// <summary>
    /// Invoked one second after the no-coins notice appears.
    /// </summary>
    void NoCoinDisable()
    {
        Nocoin.SetActive(false);


        SceneObjectsEnable();
    }

    /// <summary>
    /// Shows the buy button with its price text only for an unowned choice from 1 to 4; choice 0
    /// and owned choices hide it. Called after every index change and after a purchase.
    /// </summary>
    public void CoinCheck()
    {

        if (StaticVariables.SelectionIndex == 0)
        {
            BuyButton.SetActive(false);
            BuyButtonText.enabled = false;

        }
        if (StaticVariables.SelectionIndex == 1)
        {
            if (StaticVariables.VehicleCheck1)
            {
                BuyButton.SetActive(false);
                BuyButtonText.enabled = false;

            }
            else
            {

                BuyButton.SetActive(true);
                BuyButtonText.enabled = true;
                BuyButtonText.text = "5000";
            }
        }
        if (StaticVariables.SelectionIndex == 2)
        {
            if (StaticVariables.VehicleCheck2)
            {
                BuyButton.SetActive(false);
                BuyButtonText.enabled = false;
            }
            else
            {
                BuyButton.SetActive(true);
                BuyButtonText.enabled = true;
                BuyButtonText.text = "15000";
            }
        }
        if (StaticVariables.SelectionIndex == 3)
        {
            if (StaticVariables.VehicleCheck3)
            {
                BuyButton.SetActive(false);
                BuyButtonText.enabled = false;
            }
            else
            {
                BuyButton.SetActive(true);
                BuyButtonText.enabled = true;
                BuyButtonText.text = "25000";
            }
        }
        if (StaticVariables.SelectionIndex == 4)
        {
            if (StaticVariables.VehicleCheck4)
            {
                BuyButton.SetActive(false);
                BuyButtonText.enabled = false;
            }
            else
            {
                BuyButton.SetActive(true);
                BuyButtonText.enabled = true;
                BuyButtonText.text = "40000";
            }
        }
    }


    /// <summary>
    /// Confirms the purchase opened by SelectBtn: closes the dialog, restores the hidden scene
    /// object, subtracts the current choice's price from Coins and saves ownership. Example: with
    /// 20000 coins on choice 2, Coins becomes 5000 and BuyCheck2 is saved as 1. The balance was
    /// checked by SelectBtn before the dialog opened.
    /// </summary>
    public void Yes()
    {
        RewardAdScreen.SetActive(false);

        SceneObjectsEnable();
       
        if (StaticVariables.SelectionIndex == 1)
        {
            PlayerPrefs.SetFloat("Coins", (PlayerPrefs.GetFloat("Coins")-5000));
            BuyCheck1 = true;
            StaticVariables.VehicleCheck1 = true;
            

            // Saved so that the per-frame sync in Update keeps VehicleCheck1 true on later frames
            // and later visits.
            PlayerPrefs.SetInt("BuyCheck1", 1);

        }
        if (StaticVariables.SelectionIndex == 2)
        {
      
            PlayerPrefs.SetFloat("Coins", (PlayerPrefs.GetFloat("Coins")-15000));
            BuyCheck2 = true;
            StaticVariables.VehicleCheck2 = true;
            

            PlayerPrefs.SetInt("BuyCheck2", 1);
        }
        if (StaticVariables.SelectionIndex == 3)
        {

            PlayerPrefs.SetFloat("Coins", (PlayerPrefs.GetFloat("Coins") - 25000));
            BuyCheck3 = true;
            StaticVariables.VehicleCheck3 = true;
            

            PlayerPrefs.SetInt("BuyCheck3", 1);
        }
        if (StaticVariables.SelectionIndex == 4)
        {
            PlayerPrefs.SetFloat("Coins", (PlayerPrefs.GetFloat("Coins") - 40000));
            BuyCheck4 = true;
            StaticVariables.VehicleCheck4 = true;

            PlayerPrefs.SetInt("BuyCheck4", 1);
        }
        // With the choice now owned, this hides the buy button.
        CoinCheck();
        

    }
    /// <summary>
    /// Cancels the purchase dialog and restores the scene object that SelectBtn hid, without
    /// spending coins.
    /// </summary>
    public void No()
    {
        SceneObjectsEnable();

        RewardAdScreen.SetActive(false);


    }
}
