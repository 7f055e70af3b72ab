/*
 * Fills a road tile with coins and traffic. Start draws 12 distinct points at random from the
 * first 24 coinPoints into RandomPoints and assigns each Vehicle's TrafficCarScript a route
 * through WayPoints. It then schedules the coin spawns for 1 second and the traffic spawns for 0.1
 * second. Each route walks the waypoints in order from its own starting offset and wraps to index
 * 0, so vehicles trace one loop from different places. The routes are written before the traffic
 * spawn fires, so each instantiated clone carries its route.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomTile : MonoBehaviour
{
    public GameObject Tile1;
    public GameObject CoinSet;
    public GameObject[] Vehicle;
    /// <summary>
    /// Start reads indices 0–23, so at least 24 points must be assigned.
    /// </summary>
    public Transform[] coinPoints;
    public Transform[] RandomPoints;
    public Transform[] TrafficPoints;
    public Transform[] WayPoints;

   
    /// <summary>
    /// j counts the random picks made in Start.
    /// </summary>
    int  Num, j = 0;
    
    void Start()
    {
        j = 0;
        // Copies the candidates into a list so each pick can be removed, which guarantees the 12
        // picks never repeat a point.
        List<Transform> temp = new List<Transform>(24);
        for (int i = 0; i < 24; i++)
        {
            temp.Add(coinPoints[i]);
        }
        j = 0;
        while (j < 12)
        {
            // The int overload of Random.Range excludes the upper bound, so index stays valid as
            // the list shrinks from 24 entries down to 13.
            int index = Random.Range(0, temp.Count);
            RandomPoints[j] = temp[index];
            temp.RemoveAt(index);

            j++;
        }



        Invoke("CoinSetInstantiate", 1f);
        Invoke("TrafficInstantiate", 0.1f);

        // Runs synchronously inside Start, so every route is in place before either Invoke fires.
        TrafficWayPointReferences();
    }

   
    void Update()
    {
      
    }

    /// <summary>
    /// Spawns Tile1 at this object's own position and rotation; Start does not call it.
    /// </summary>
    public void EnvironmentInstantiate()
    {
        Instantiate(Tile1, transform.position, transform.rotation);
    }
    public void CoinSetInstantiate()
    {
        for (int i = 0; i < 12;i++ )
        {
            Instantiate(CoinSet, RandomPoints[i].position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Pairs Vehicle[i] with TrafficPoints[i], so both arrays need at least 16 entries.
    /// </summary>
    public void TrafficInstantiate()
    {
        for(int i=0;i<16;i++)
        {
            Instantiate(Vehicle[i], TrafficPoints[i].position, Quaternion.identity );
        }
    }


    /// <summary>
    /// Each vehicle's target array must hold at least WayPoints.Length entries, because every
    /// branch writes that many.
    /// </summary>
    public void TrafficWayPointReferences()
    {
        int i = 0, j = 0, k = 0;
        for (; i < 16; i++)
        {
            // Vehicles 0–2 get the waypoints in their original order, starting at index 0.
            if (i < 3)
            {

                for (j = 0; j < WayPoints.Length; j++)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[j] = WayPoints[j];
                }
            }

            // Starts at WayPoints[1]. m counts the entries written, so the loop writes exactly
            // WayPoints.Length targets while k wraps to 0. For example, with 5 waypoints the route
            // is 1, 2, 3, 4, 0.
            if (i == 3)
            {
                k = 1;
                int m = 0;
                while (k < WayPoints.Length && m < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[m] = WayPoints[k];
                    m++;
                    k++;
                    if (k == WayPoints.Length)
                    {
                        k = 0;
                    }
                }

            }

            // The remaining branches repeat the same wrap-around walk, using offsets 2, 5, 7, 7,
            // 8, 9, 10, 11, 13, 14, 15 and 16 for vehicles 4 through 15.
            if (i == 4)
            {
                int s = 2,l=0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            if (i == 5)
            {
                int s = 5, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }

            // Vehicles 6 and 7 share offset 7, so they follow identical routes.
            if (i >5 && i<8)
            {
                int s = 7, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }

            if (i == 8)
            {
                int s = 8, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }

            if (i == 9)
            {
                int s = 9, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            if (i == 10)
            {
                int s = 10, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            if (i == 11)
            {
                int s = 11, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            if (i == 12)
            {
                int s = 13, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            if (i == 13)
            {
                int s = 14, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            if (i == 14)
            {
                int s = 15, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s = 0;
                    }
                }
            }
            // If an offset is at or beyond WayPoints.Length, the loop condition fails at once and
            // leaves that vehicle's targets unchanged; offset 16 needs at least 17 waypoints.
            if (i == 15)
            {
                int s = 16, l = 0;
                while (s < WayPoints.Length && l < WayPoints.Length)
                {
                    Vehicle[i].GetComponent<TrafficCarScript>().target[l] = WayPoints[s];
                    l++;
                    s++;
                    if (s == WayPoints.Length)
                    {
                        s= 0;
                    }
                }
            }

        }

    }
}
