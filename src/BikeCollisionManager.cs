/*
 * Tracks the vehicle during a run. Each frame adds the distance moved to StaticVariables.distance
 * and drains the fuel bar in timed steps. Trigger contacts collect items into the GameManager
 * score, end the run on the sea, or refill fuel from petrol pickups.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeCollisionManager : MonoBehaviour
{
    /// <summary>
    /// Arms the fuel drain. It is cleared when a drain happens and set again by Toggle two seconds
    /// later.
    /// </summary>
    bool FillCheck = true;
    public GameObject CoinEffect;
    public GameManager GameManagerScript;
    public AudioClip CoinCollect;
    public GameObject MainCamera;
    public Image FuelBar;
    AudioSource audio;
    public int ScorePoints = 10;
    Vector3 lastPosition;
    float driven;
    // Start is called before the first frame update
    void Start()
    {
        audio = MainCamera.GetComponent<AudioSource>();
        lastPosition = transform.position;
        // The shared distance is zeroed so a new run starts counting from 0.
        StaticVariables.distance = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Whole units driven since the run began, for LevelCompleteScript.
        driven += Vector3.Distance(lastPosition, transform.position);
        lastPosition = transform.position;
        StaticVariables.distance = (int)driven;
        // Drains while the whole part of targetTime modulo 5 is 0; for example, 120.7 % 5 gives
        // 0.7, which casts to 0. The two-second re-arm stops one window from draining on every
        // frame.
        if((int)(StaticVariables.targetTime%5)==0 && FillCheck)
        {
            FillCheck = false;
            Debug.Log("Running");
            FuelBar.fillAmount -= 0.026f;
            Invoke("Toggle", 2);
        }
        // Image.fillAmount is clamped to 0..1, so steps of 0.026 land exactly on 0. From a full
        // bar, the 39th drain clamps the remaining 0.012 to 0.
        if(FuelBar.fillAmount == 0)
        {
            StaticVariables.GameOverCrash = true;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.tag == "Item")
        {
            //Instantiate Coin Effect
            Instantiate(CoinEffect, other.gameObject.transform.position, other.gameObject.transform.rotation);
            //Play Sound
            audio.PlayOneShot(CoinCollect);
            //Increase Score
            GameManagerScript.IncreaseScore(ScorePoints);
            //Destroy Item
            Destroy(other.gameObject);
        }
        else if(other.gameObject.tag == "Sea")
        {
            // Game over arrives through a flag set 0.2 seconds later, not at once.
            GameManagerScript.GameOverFun();
        }
        else if (other.gameObject.tag == "petrol")
        {
            other.gameObject.SetActive(false);
            // Both the pickup and its parent are hidden so the pickup can't refill twice. The
            // added fuel clamps at 1.
            other.gameObject.transform.parent.gameObject.SetActive(false);
            FuelBar.fillAmount += 0.046f;
        }
    }

    void Toggle()
    {
        FillCheck = true;
    }
}
