/*
 * Xunit tests for the moving world of the gameplay scene. They cover tiles laid ahead by the end
 * trigger, coin sets on coin points, traffic cars following waypoints, the patrolling walker,
 * spinning coins, wheels and turntable, the rear look-at and the anti-roll bar. Angles are
 * measured with Turned, and positions by distances within small tolerances.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class RoadTests : Play
{
    static readonly Vector3 forward = new Vector3(0, 0, 1);

    /// <summary>
    /// The angle in degrees between where the two rotations send +z. Clamp keeps rounding from
    /// pushing the dot past ±1, where Acos gives NaN.
    /// </summary>
    static double Turned(Quaternion from, Quaternion to) =>
        Math.Acos(Math.Clamp(Vector3.Dot(from * forward, to * forward), -1, 1)) * 180 / Math.PI;

    [Fact]
    public void EndTriggerLaysTheNextTile662UnitsOn()
    {
        GamePlay();
        Run("tap OkButtonClicked", "touch EndTrigger", "wait 0.1");
        var tiles = Engine.Objects.Where(o => o.GetComponent<RandomTile>() != null).ToList();
        Assert.Equal(2, tiles.Count);
        Assert.Equal(662, tiles[1].transform.position.z, 3);
    }

    [Fact]
    public void TilePutsCoinSetsOfThreeCoinsOnTwelveDifferentPointsAfterASecond()
    {
        GamePlay();
        Run("tap OkButtonClicked", "wait 0.9");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "CoinSet(Clone)" || o.tag == "Item");
        Run("wait 0.2");
        var sets = Engine.Objects.Where(o => o.name == "CoinSet(Clone)").Select(o => o.transform.position).ToList();
        Transform[] points = Find("Tile").GetComponent<RandomTile>().coinPoints;
        Assert.Equal(12, sets.Count);
        // Each of the 12 sets must sit on a coin point, and no two on the same one, so 12 of the
        // tile's 24 points are used.
        Assert.Equal(12, sets.Select(p => points.Single(c => Vector3.Distance(c.position, p) < 0.01f)).Distinct().Count());
        Run("touch Item", "touch EndTrigger", "wait 1.1");
        // Skip(12) leaves the sets laid for the new tile, relying on the first tile's twelve
        // coming first in Engine.Objects.
        var laid = Engine.Objects.Where(o => o.name == "CoinSet(Clone)").Skip(12).ToList();
        Assert.Equal(12, laid.Count);
        Assert.All(laid, set => Assert.Equal(3, Engine.Objects.Count(o => o.tag == "Item" && o.transform.parent == set.transform)));
    }

    [Fact]
    public void TileSendsSixteenCarsAlongTheWaypointsFromTheirOwnStart()
    {
        GamePlay();
        Run("tap OkButtonClicked", "wait 0.2");
        var cars = Engine.Objects.Select(o => o.GetComponent<TrafficCarScript>()).Where(c => c != null).ToList();
        Transform[] way = Find("Tile").GetComponent<RandomTile>().WayPoints;
        Assert.Equal(16, cars.Count);
        // Each car's targets are the 18 waypoints turned to start at its own point and wrapping
        // round: car 3 starts at way[1] and ends at way[0].
        Assert.Same(way[0], cars[2].target[0]);
        Assert.Same(way[1], cars[3].target[0]);
        Assert.Same(way[0], cars[3].target[17]);
        Assert.Same(way[7], cars[7].target[0]);
        Assert.Same(way[13], cars[12].target[0]);
        Assert.Same(way[15], cars[15].target[17]);
        float before = Vector3.Distance(cars[3].transform.position, way[1].position);
        Run("wait 1");
        // Speed 10 brings the car 10 units nearer its first waypoint in one second.
        Assert.Equal(before - 10, Vector3.Distance(cars[3].transform.position, way[1].position), 1);
        // A car already on its only waypoint must stay put.
        cars[4].target = new[] { way[4] };
        cars[4].transform.position = way[4].position;
        Run("wait 0.1");
        Assert.Equal(way[4].position, cars[4].transform.position);
    }

    [Fact]
    public void WalkerGoesRoundItsPoints()
    {
        GamePlay();
        var agent = Find("Walker").GetComponent<NavMeshAgent>();
        Transform[] points = Find("Walker").GetComponent<Patrol>().points;
        Run("tap OkButtonClicked", "wait 3");
        // After 3 seconds the walker heads for the last point, and after 6 back to the first,
        // while standing between z 17 and 19.5.
        Assert.Equal(points[2].position, agent.destination);
        Run("wait 3");
        Assert.Equal(points[0].position, agent.destination);
        Assert.InRange(agent.transform.position.z, 17, 19.5f);
    }

    [Fact]
    public void CoinsAndWheelsSpinAndTheRearLookAtFacesAway()
    {
        GamePlay();
        Run("tap OkButtonClicked", "wait 1.1");
        Transform coin = Engine.Objects.First(o => o.tag == "Item").transform, wheel = Find("WheelForward").transform;
        Quaternion coinBefore = coin.rotation, wheelBefore = wheel.rotation;
        Run("wait 0.5");
        Assert.Equal(30, Turned(coinBefore, coin.rotation), 1);
        // Coins turn 30 degrees in the half second. The wheel turns 20 × 25 = 500 degrees, which
        // Turned sees as 140.
        Assert.Equal(20 * 25 % 360, Turned(wheelBefore, wheel.rotation), 1);
        Transform rear = Find("RearLookAt").transform, target = Find("LookTarget").transform;
        // A dot of -1 with the unit direction to the target means the rear point faces exactly
        // away from it.
        Assert.Equal(-1, Vector3.Dot(rear.rotation * forward, target.position - rear.position) / Vector3.Distance(target.position, rear.position), 3);
    }

    [Fact]
    public void TurntableVehicleSpins()
    {
        Menu();
        Run("tap Play");
        Quaternion before = Find("Bike").transform.rotation;
        Run("wait 1");
        // The turntable turns 25 degrees a second.
        Assert.Equal(25, Turned(before, Find("Bike").transform.rotation), 1);
    }

    [Fact]
    public void AntiRollBarPushesTheWheelsApartByTheirCompressionDifference()
    {
        GamePlay();
        var bar = Find("AntiRollBar").GetComponent<TSAntiRollBar>();
        bar.wheel1.compression = 0.3f;
        bar.wheel2.compression = 0.1f;
        Run("tap OkButtonClicked");
        // A compression difference of 0.2 gives 1200, pushing the two wheels equally and
        // oppositely.
        Assert.Equal(1200, bar.wheel1.AntiRollBarForce, 1);
        Assert.Equal(-1200, bar.wheel2.AntiRollBarForce, 1);
    }
}
