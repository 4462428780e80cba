using UnityEngine;
using Xunit;

/// <summary>Components no scene holds, on objects built as a scene would hold them.</summary>
public class ComponentTests
{
    static GameObject Thing(string name, Vector3 at)
    {
        var g = new GameObject(name);
        g.transform.position = at;
        return g;
    }

    /// <summary>
    /// Rotation angle in degrees, whatever the axis, as 2·acos(|w|); the Abs treats q and -q as the
    /// same turn, and Min keeps rounding above 1 from giving NaN. For example, a 1° turn has w =
    /// cos(0.5°) ≈ 0.99996, which gives back 1°.
    /// </summary>
    static float Angle(Quaternion q) => 2 * System.MathF.Acos(System.Math.Min(1f, System.Math.Abs(q.w))) * 180 / System.MathF.PI;

    [Fact]
    public void TriangleExplosionBreaksTheMeshIntoFlyingTrianglesAndRemovesTheObject()
    {
        Engine.Reset();
        var car = Thing("Car", new Vector3(0, 1, 0));
        var mesh = new Mesh { vertices = new Vector3[120], normals = new Vector3[120], uv = new Vector2[120], triangles = new int[120] };
        // Vertex i sits at (i % 3, i / 3, 0), and the index list runs 0 to 119, so the 40
        // triangles each take one row of three points (vertex 5 is (2, 1, 0)).
        for (int i = 0; i < 120; i++) (mesh.vertices[i], mesh.triangles[i]) = (new Vector3(i % 3, i / 3, 0), i);
        car.AddComponent<MeshFilter>().mesh = mesh;
        car.AddComponent<MeshRenderer>().material = new Material();
        var box = car.AddComponent<BoxCollider>();
        car.AddComponent<TriangleExplosion>();
        Engine.Run(0.1f);
        var pieces = new[] { Engine.Named("Triangle 0"), Engine.Named("Triangle 1") };
        // These checks use the truth test of Unity objects, which is false once an object is
        // destroyed; after 0.1 s both pieces must exist and the car's collider and renderer must
        // be off.
        Assert.True(pieces[0] && pieces[1] && !box.enabled && !car.GetComponent<Renderer>().enabled);
        Assert.NotEqual(pieces[0].transform.position, pieces[1].transform.position);
        Engine.Run(0.2f);
        // By 0.3 s in all, the car object itself must be gone, while the pieces are left for the
        // later check.
        Assert.False(car);
        Engine.Run(10);
        Assert.False(pieces[0] || pieces[1]);
    }

    [Fact]
    public void TyresTurnOneDegreeEachFrame()
    {
        Engine.Reset();
        var tyre = Thing("Tyre", Vector3.zero).AddComponent<TireRotation>();
        Engine.Frame();
        // Precision 1 compares to one decimal place; one frame gives 1° and three frames give 3°.
        Assert.Equal(1f, Angle(tyre.transform.rotation), 1);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(3f, Angle(tyre.transform.rotation), 1);
    }

    [Fact]
    public void TargetRangeMeasuresTheEnemiesWhileOneIsInItsTrigger()
    {
        Engine.Reset();
        var range = Thing("Range", Vector3.zero);
        range.AddComponent<BoxCollider>().isTrigger = true;
        // A trigger 20 wide, centred at the origin, holds all three things placed within 5 of it.
        range.GetComponent<BoxCollider>().size = Vector3.one * 20;
        var targets = range.AddComponent<TargetRange>();
        var far = Thing("Far", new Vector3(0, 0, 5));
        var near = Thing("Near", new Vector3(3, 0, 0));
        var middle = Thing("Middle", new Vector3(0, 4, 0));
        far.AddComponent<BoxCollider>();
        targets.eo = new[] { new TargetRange.EnemyObject { enemy = far.transform }, new TargetRange.EnemyObject { enemy = near.transform }, new TargetRange.EnemyObject { enemy = middle.transform } };
        Engine.Run(0.1f);
        // Before Far is tagged "enemy", no distance is measured and the entry stays 0.
        Assert.Equal(0f, targets.eo[1].dist);
        far.tag = "enemy";
        Engine.Run(0.1f);
        // Distances from the range's origin: (0,0,5) → 5, (3,0,0) → 3, (0,4,0) → 4, and the
        // nearest is the smallest, 3.
        Assert.Equal((5f, 3f, 4f, 3f), (targets.eo[0].dist, targets.eo[1].dist, targets.eo[2].dist, targets.nearesttarget));
    }

    [Fact]
    public void FollowCameraEasesTowardTheTargetAndItsLevelHeading()
    {
        Engine.Reset();
        var target = Thing("Target", new Vector3(10, 0, 0));
        // Pitch 30 and yaw 90 give a forward of about (0.87, -0.5, 0).
        target.transform.rotation = Quaternion.Euler(30, 90, 0);
        var follow = Thing("Camera", Vector3.zero).AddComponent<FollowTargetCamera>();
        follow.Target = target.transform;
        Engine.Frame();
        // After one frame the camera has covered a fifth of the 10 m gap.
        Assert.Equal(2f, follow.transform.position.x, 3);
        Engine.Run(5);
        Assert.Equal(10f, follow.transform.position.x, 2);
        // A forward x of 1 means the 30° pitch was dropped and only the level heading along +x was
        // kept.
        Assert.Equal(1f, follow.transform.forward.x, 2);
    }

    [Fact]
    public void SimpleBulletMovesAlongItsXAxisAfterFireclickAndHidesOffScreen()
    {
        Engine.Reset();
        var cam = Thing("Main Camera", Vector3.zero);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var shot = Thing("Bullet", new Vector3(0, 0, 10));
        shot.AddComponent<MeshRenderer>();
        var b = shot.AddComponent<bullet>();
        // The default camera at the origin faces +z, so the bullet at z = 10 is in view; before
        // fireclick it does not move.
        Engine.Run(0.5f);
        Assert.Equal(0f, shot.transform.position.x);
        b.fireclick();
        Engine.Run(0.5f);
        // 5 units in 0.5 s is 10 units per second along x; at z = 10 the view spans |x| ≤ 10·tan
        // 30°·16/9 ≈ 10.26, so x = 5 is still seen.
        Assert.Equal(5f, shot.transform.position.x, 2);
        Assert.True(shot.activeSelf);
        Engine.Run(1);
        // After another second x is about 15, past the 10.26 edge of the view, and the object must
        // be inactive.
        Assert.False(shot.activeSelf);
    }

    [Fact]
    public void FanAnimationFlagsAreSetAndClearedOneSecondLater()
    {
        Engine.Reset();
        var fan = Thing("Fan", Vector3.zero);
        var animator = fan.AddComponent<Animator>();
        var open = fan.AddComponent<fanopen>();
        open.forwardanim();
        // forwardanim sets "close" at once, and the flag must still hold at 0.9 s but be cleared
        // by 1.1 s.
        Assert.True(animator.GetBool("close"));
        Engine.Run(0.9f);
        Assert.True(animator.GetBool("close"));
        Engine.Run(0.2f);
        Assert.False(animator.GetBool("close"));
        open.driveanim();
        // driveanim follows the same one-second pattern with "open".
        Assert.True(animator.GetBool("open"));
        Engine.Run(1.1f);
        Assert.False(animator.GetBool("open"));
    }
}
