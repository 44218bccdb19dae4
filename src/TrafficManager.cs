/*
 * Manages a fixed pool of traffic cars. AddCar records spawn points reported from elsewhere and
 * tries to spawn at them. Update spawns at a random recent point whenever the timer allows, and
 * deactivates cars that are more than 10 units above or below the player or outside 1.2 times the
 * traffic radius. activeCount tracks how many pool cars are switched on. Each spawned car stays
 * unrendered for about 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class TrafficManager : MonoBehaviour
{
    public static TrafficManager instance;
    public GameObject[] carPool;
    public SphereCollider trafficCollider;

    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Number of pool cars switched on by SpawnCar. Update, ClearTraffic and RemoveCar lower it.
    /// </summary>
    int activeCount;
    public float spawnTime = 3;

    private System.Collections.Generic.List<Transform> lastSP = new System.Collections.Generic.List<Transform>();
 
    /// <summary>
    /// Seconds until the next spawn is allowed. It starts at 2, so the first spawn waits two
    /// seconds, and each spawn resets it to spawnTime.
    /// </summary>
    private float _spawnTimer = 2;
    private Transform _lastSP;
    private bool inCity = true;

    private Transform player;

    private void Start()
    {
        player = GameManager.instance.player;
    }


    private void Update()
    {
        _spawnTimer -= Time.deltaTime;
        // activeCount <= carPool.Length-1 means a slot is free. SpawnCar checks this again and
        // also refuses points closer than 120 units to the player.
        if (activeCount <= carPool.Length-1 && lastSP.Count > 0 && _spawnTimer < 0)
        {
            SpawnCar(lastSP[Random.Range(0, lastSP.Count)]);
        }

        // Active cars more than 10 units above or below the player are turned off and uncounted.
        foreach (GameObject car in carPool)
        {
            if(car.activeSelf && Mathf.Abs(car.transform.position.y - player.position.y) > 10)
            {
                activeCount--;
                car.SetActive(false);
            }
        }

        if(activeCount > 0)
        {
            foreach (GameObject car in carPool)
            {
                // Cars farther away than 1.2 times the traffic radius are dropped: 180 units in
                // the city (radius 150) and 300 outside (radius 250).
                if (car.activeSelf && Vector3.Distance(car.transform.position, player.position) > trafficCollider.radius * 1.2f)
                {
                    activeCount--;
                    car.SetActive(false);
                }
            }
        }
    }




    /// <summary>
    /// Picks the nearest recent point that is more than 40 units from the player and differs from
    /// the previous pick. If none qualifies, it returns this manager's own transform, and points
    /// 10000 or more units away never qualify.
    /// </summary>
    private Transform FindClosestSP()
    {
        float minDistance = 10000;
        Transform tmpPos = transform;
        foreach (Transform point in lastSP)
        {
            float distance = Vector3.Distance(point.position, player.position);
            if (distance > 40 && distance < minDistance && point != _lastSP)
            {
                tmpPos = point;
                minDistance = distance;
            }
        }

        _lastSP = tmpPos;
        
        return tmpPos;
    }

    public void ClearTraffic()
    {

        // Resetting the counter together with deactivating every car keeps the two in step.
        activeCount = 0;
        foreach (GameObject obj in carPool)
        {
            obj.SetActive(false);
        }
    }

    public void AddCar(Transform tr)
    {
        lastSP.Add(tr);
        // Adding the tenth point drops the oldest, so at most nine are kept. A point reported
        // twice is stored twice and so is more likely to be picked by Update.
        if (lastSP.Count >= 10)
        {
            lastSP.Remove(lastSP[0]);
        }
        // SpawnCar may still refuse because of the timer, a full pool or the 120-unit distance.
        SpawnCar(tr);
    }

    /// <summary>
    /// Passes the flag to every pooled car, inactive ones included, and sets the traffic radius to
    /// 150 in the city or 250 outside. The stored flag also applies to cars spawned later.
    /// </summary>
    public void UpdateSpeeds(bool inCityNow)
    {
        inCity = inCityNow;
        foreach (GameObject item in carPool)
        {
            item.GetComponent<CarAI>().UpdateSpeeds(inCityNow);
        }
        if (inCity)
            trafficCollider.radius = 150;
        else
            trafficCollider.radius = 250;
    }


    private void SpawnCar(Transform tr)
    {
        if (activeCount >= carPool.Length) return;
        if (_spawnTimer > 0) return;
        if (Vector3.Distance(tr.position, player.position) < 120) return;

        foreach (GameObject car in carPool)
        {
            if (!car.activeSelf)
            {
                // Places the car 2 units above the point and gives it the point's first neighbour
                // as its next node, so the point needs a Waypoint with possibleNodes[0] set.
                car.transform.position = new Vector3(tr.position.x, tr.position.y + 2, tr.position.z);
                car.transform.rotation = tr.rotation;
                
                
                car.GetComponent<CarAI>().curNode = tr.gameObject.GetComponent<Waypoint>().possibleNodes[0];
     
                
                // Renderers are switched off before activation so the car is never drawn on its
                // first frames; UnhideCar switches them back on.
                HideCar(car);
                
                car.SetActive(true);

                StartCoroutine(UnhideCar(car));

                car.GetComponent<CarAI>().UpdateSpeeds(inCity);
                activeCount++;
                _spawnTimer = spawnTime;
                break;
            }
        }
    }

    private void HideCar(GameObject car)
    {
        if (car.GetComponent<MeshRenderer>())
            car.GetComponent<MeshRenderer>().enabled = false;
        if (car.GetComponentsInChildren<MeshRenderer>().Length == 0) return;
        foreach (MeshRenderer mr in car.GetComponentsInChildren<MeshRenderer>())
            mr.enabled = false;
    }

    /// <summary>
    /// Ten waits of 0.15 seconds give about 1.5 seconds of scaled time before the renderers return.
    /// </summary>
    private IEnumerator UnhideCar(GameObject car) //because of 10 car render error
    {
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.15f);
        }

        if (car.GetComponent<MeshRenderer>())
            car.GetComponent<MeshRenderer>().enabled = true;
        if (car.GetComponentsInChildren<MeshRenderer>().Length > 0)
            foreach (MeshRenderer mr in car.GetComponentsInChildren<MeshRenderer>())
                mr.enabled = true;
    }


    public void RemoveCar(GameObject car)
    {
        car.SetActive(false);
        // The counter drops whether or not the car was active.
        activeCount = activeCount - 1;
    }

    /// <summary>
    /// Keeps the first registered instance and destroys this GameObject at once if a different one
    /// already holds it.
    /// </summary>
    public void singleton()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

}
