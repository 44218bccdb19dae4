/*
 * Checks the road network and the cars on it in mission 1: waypoint linking, pooled traffic cars
 * spawned at reported points and switched off when far away, bots driving between nodes, and the
 * MonoPull object pool. Speeds are measured as distance over Frames: 10 units per second normally
 * and 20 after UpdateSpeeds(false).
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    private static Transform Player { get { return GameManager.instance.player; } }

    /// <summary>
    /// Node0's possibleNodes has four slots: Node3 at index 0, Node1 at index 2, the rest null. The
    /// node's renderer is off and its rigidbody ignores collisions.
    /// </summary>
    [Fact]
    public void NodesLinkToTheNodesTheirRaysMeet()
    {
        StartMission(1);
        Waypoint node = Find<Waypoint>("Node0");

        Assert.Equal(new[] { GameObject.Find("Node3"), null, GameObject.Find("Node1"), null }, node.possibleNodes);
        Assert.False(node.GetComponent<MeshRenderer>().enabled);
        Assert.False(node.GetComponent<Rigidbody>().detectCollisions);
    }

    /// <summary>
    /// After the 2 s wait, the first pool car appears at (0, 2, 140) heading for Node0 and closes
    /// 10 units in 1 s. UpdateSpeeds(false) sets the traffic collider radius to 250 and moves the
    /// car 10 units per 0.5 s. Moving the player to z -400 switches the car off.
    /// </summary>
    [Fact]
    public void AReportedSpawnPointGetsATrafficCarThatDrivesAndGoesOffFarAway()
    {
        StartMission(1);
        Frames(2);
        GameObject car = TrafficManager.instance.carPool[0];

        TrafficManager.instance.AddCar(GameObject.Find("SpawnPoint").transform);
        Assert.True(car.activeSelf);
        Assert.Equal(new Vector3(0, 2, 140), car.transform.position);
        Assert.Same(GameObject.Find("Node0"), car.GetComponent<CarAI>().curNode);

        Vector3 node = GameObject.Find("Node0").transform.position;
        float away = Vector3.Distance(car.transform.position, node);
        Frames(1);
        Assert.Equal(away - 10f, Vector3.Distance(car.transform.position, node), 1);

        TrafficManager.instance.UpdateSpeeds(false);
        Assert.Equal(250f, TrafficManager.instance.trafficCollider.radius);
        Vector3 before = car.transform.position;
        Frames(0.5f);
        Assert.Equal(10f, Vector3.Distance(before, car.transform.position), 1);

        Player.position = new Vector3(0, 0, -400);
        Frames(0);
        Assert.False(car.activeSelf);
    }

    /// <summary>
    /// A request made right after start stays pending. With the player at z 30, 110 from where cars
    /// appear at z 140, it still waits; at z -20, 160 away, it spawns with no new call. A second
    /// request waits for a cooldown shorter than 3.1 s. Cars at z 400 go off, as does one raised to
    /// y 20. RemoveCar and ClearTraffic switch cars off directly.
    /// </summary>
    [Fact]
    public void TrafficSpawnsOnlyFarFromThePlayerAfterTheCooldownAndEachCarGoesOff()
    {
        StartMission(1);
        TrafficManager traffic = TrafficManager.instance;
        Transform spawnPoint = GameObject.Find("SpawnPoint").transform;
        GameObject[] cars = traffic.carPool;

        traffic.AddCar(spawnPoint);
        Assert.False(cars[0].activeSelf);
        Player.position = new Vector3(0, 0, 30);
        Frames(2);
        Assert.False(cars[0].activeSelf);

        Player.position = new Vector3(0, 0, -20);
        Frames(0);
        Assert.True(cars[0].activeSelf);
        traffic.AddCar(spawnPoint);
        Assert.False(cars[1].activeSelf);
        Frames(3.1f);
        Assert.True(cars[1].activeSelf);

        // One car gone far, then the other: each goes off in its turn.
        cars[0].transform.position = new Vector3(0, 2, 400);
        Frames(0.1f);
        Assert.False(cars[0].activeSelf);
        cars[1].transform.position = new Vector3(0, 2, 400);
        Frames(0);
        Assert.False(cars[1].activeSelf);

        Frames(3.1f);
        cars[0].transform.position = new Vector3(0, 20, 140);
        Frames(0);
        Assert.False(cars[0].activeSelf);

        Frames(3.1f);
        traffic.RemoveCar(cars[0]);
        Assert.False(cars[0].activeSelf);
        Frames(3.1f);
        traffic.ClearTraffic();
        Assert.False(cars[0].activeSelf || cars[1].activeSelf);
    }

    /// <summary>
    /// The bot covers 5 units in 0.5 s, which is 10 per second. When 500 units from the player it
    /// is off after 1 s, and it turns back on once the player returns.
    /// </summary>
    [Fact]
    public void BotsDriveAndTurnOffWhenFarFromThePlayer()
    {
        StartMission(1);
        GameObject bot = GameObject.Find("Bot");
        Vector3 start = bot.transform.position;

        Frames(0.5f);
        Assert.Equal(5f, Vector3.Distance(start, bot.transform.position), 2);

        Player.position = new Vector3(500, 0, 0);
        Frames(1);
        Assert.False(bot.activeSelf);
        Player.position = new Vector3(0, 0, -20);
        Frames(1);
        Assert.True(bot.activeSelf);
    }

    /// <summary>
    /// A bot reaching Node1 from Node0 must pick Node2 on all eight tries rather than turn back.
    /// Once Node2 links only to Node1, the bot returns there, and with curNode null it stays where
    /// it is.
    /// </summary>
    [Fact]
    public void CarsTurnBackOnlyAtADeadEndAndStandWithoutANode()
    {
        StartMission(1);
        CarAI bot = Find<CarAI>("Bot");
        GameObject node0 = GameObject.Find("Node0"), node1 = GameObject.Find("Node1");

        // The pick is random, so it is tried a few times.
        for (int i = 0; i < 8; i++)
        {
            bot.transform.position = node0.transform.position;
            bot.curNode = node0;
            Frames(0);
            bot.curNode = node1;
            Frames(1);
            Assert.Same(GameObject.Find("Node2"), bot.curNode);
        }

        Waypoint deadEnd = Find<Waypoint>("Node2");
        deadEnd.possibleNodes = new[] { node1, null };
        Frames(1);
        Assert.Same(node1, bot.curNode);

        bot.curNode = null;
        Vector3 standing = bot.transform.position;
        Frames(1);
        Assert.Equal(standing, bot.transform.position);
    }

    /// <summary>
    /// The first Pop returns the ready instance Popup1. The second is active, parented under Popup,
    /// and has its InGamePopup text linked to its own Text. Return switches an object off, and the
    /// next Pop hands that same object back.
    /// </summary>
    [Fact]
    public void PoolHandsOutReadyInstancesAndClonesWhenEmpty()
    {
        StartMission(1);
        MonoPull pool = MonoPull.Instance;

        GameObject first = pool.Pop("Popup");
        GameObject second = pool.Pop("Popup");
        Assert.Equal("Popup1", first.name);
        Assert.True(second.activeSelf);
        Assert.Same(GameObject.Find("Popup").transform, second.transform.parent);
        Assert.Same(second.GetComponent<UnityEngine.UI.Text>(), second.GetComponent<InGamePopup>().text);

        pool.Return(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.Pop("Popup"));
    }
}
