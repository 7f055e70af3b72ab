/*
 * Casts a ray 2 units along the world left axis each frame; the first time it hits an object
 * tagged Player, it counts a pass and adds 10 points. carCheck is never set back to true, so each
 * instance scores only once, and hitToggle re-arms only hitCheck after one second.
 */
using UnityEngine;


public class RaycastLeft : MonoBehaviour
{

    public RaycastHit hit;
    bool hitCheck;
    int score = 10;
    bool carCheck=true;
   


    void Start()
    {
        hitCheck = true;
    }


    void Update()
    {
        if (Physics.Raycast(transform.position, Vector3.left, out hit, 2f))
        {
            Debug.DrawLine(transform.position, hit.point, Color.cyan);

            if (hit.collider.gameObject.tag == "Player" && hitCheck && carCheck)
            {
                hitCheck = false;
                carCheck = false;
                StaticVariables.CarPassCount++;
              // Needs a GameManager component on the object tagged MainCamera.
              GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManager>().IncreaseScore(score);
              Invoke("hitToggle", 1f);
            }


           
        }
        
    }
    void hitToggle()
    {
        hitCheck = true;
    }


}
