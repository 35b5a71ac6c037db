/*
 * Exercises the math and engine helper layer through the GameTest host: billboard facing,
 * oriented-box intersection with its collision event and gizmos, the MathX bounds and number
 * helpers, system extensions, parenting helpers and the Result type. Each test builds its objects
 * directly, drives the engine with EngineHost.RunFrames or RunSeconds so updates and coroutines
 * run, then checks transforms or the engine log through Logged. Near is the shared vector check,
 * and Box and B build two-unit boxes for the collision and bounds tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ME;
using UnityEngine;
using Xunit;
using XB = MathX.Bounds;

// Facing the camera, oriented-box collision, helpers for callers.
public class MathsTests : GameTest
{
    /// <summary>
    /// Compares by distance with a 0.001 tolerance because angles and positions come back with
    /// float error; the message prints both vectors on failure.
    /// </summary>
    static void Near(Vector3 e, Vector3 a)
    {
        Assert.True((e - a).magnitude < 1e-3f, e + " != " + a);
    }

    [Fact]
    public void BillboardTurnsOnlyYTowardCameraOrCopiesIt()
    {
        var c = new GameObject("c");
        // Tagged MainCamera so it is the camera both billboards are checked against.
        c.tag = "MainCamera";
        c.AddComponent<Camera>();
        c.transform.position = new Vector3(10, 5, 10);
        c.transform.eulerAngles = new Vector3(30, 60, 0);
        var a = new GameObject("a");
        a.transform.eulerAngles = new Vector3(10, 0, 20);
        // With lookAt set only the Y angle is expected to change: X 10 and Z 20 stay, and Y
        // becomes 45, the heading from the origin toward the camera at (10, 5, 10).
        a.AddComponent<Billboard>().lookAt = true;
        // Without lookAt the billboard is expected to copy the camera rotation exactly, which is
        // why == on the quaternions is used here instead of Near.
        var b = new GameObject("b").AddComponent<Billboard>();
        EngineHost.RunFrames(1);
        Near(new Vector3(10, 45, 20), a.transform.eulerAngles);
        Assert.True(b.transform.rotation == c.transform.rotation);
    }

    /// <summary>
    /// Builds a collider cube of scale 2 centred at x on the X axis and turned y degrees about Y; x
    /// is put in the name so the boxes differ.
    /// </summary>
    static MECollider Box(float x, float y)
    {
        var g = new GameObject("b" + x);
        g.transform.position = new Vector3(x, 0, 0);
        g.transform.eulerAngles = new Vector3(0, y, 0);
        g.transform.localScale = Vector3.one * 2;
        return g.AddComponent<MECollider>();
    }

    [Fact]
    public void RotatedBoxesCollideWithHitPointEventAndGizmos()
    {
        // Turned 45 degrees, a reaches about 1.41 along X, while b spans 1.2 to 3.2, so they
        // overlap; c spans -4 to -2, leaving a gap from a's -1.41.
        MECollider a = Box(0, 45), b = Box(2.2f, 0), c = Box(-3, 0);
        MEMath.Bounds.HitInfo h;
        Assert.True(a.Intersects(b, out h));
        Assert.True(b.GetBounds().Contains(h.collisionPoint));
        Assert.False(a.Intersects(c));
        var hits = new List<MECollider>();
        // Both b and c wait for a, but only b touches it, so after one frame the event list holds
        // b alone.
        foreach (var m in new[] { b, c })
        {
            m.waitForObjectCollision = a;
            m.eventOnObjectCollision = hits.Add;
        }
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { b }, hits);
        var t = new GameObject("t").AddComponent<BoundsTest>();
        t.col1 = a;
        t.col2 = c;
        // With a and c apart the gizmo pass draws no sphere.
        t.SendMessage("OnDrawGizmos");
        Assert.False(Logged("DrawSphere"));
        t.col2 = b;
        t.SendMessage("OnDrawGizmos");
        b.SendMessage("OnDrawGizmos");
        // Once col2 is b, the sphere is drawn at the same point Intersects reported, and b's own
        // gizmo draws a wire cube at its centre with its size of 2.
        Assert.True(Logged("Gizmos.DrawSphere " + h.collisionPoint));
        Assert.True(Logged("Gizmos.DrawWireCube (2.2, 0.0, 0.0) (2.0, 2.0, 2.0)"));
    }

    /// <summary>
    /// A MathX box of size 2 centred at (x, 0, z) and turned y degrees; the defaults give an
    /// unrotated box on the X axis.
    /// </summary>
    static XB B(float x, float z = 0, float y = 0)
    {
        return new XB(new Vector3(x, 0, z), Vector3.one * 2, new Vector3(0, y, 0));
    }

    [Fact]
    public void MathXBoundsContainAndCrossBack()
    {
        XB r = B(0, 0, 45), small = new XB(Vector3.zero, Vector3.one, Vector3.zero);
        // Turned 45 degrees, r reaches 1.41 along X, so 1.3 is inside, but its edge crosses the
        // diagonal at about 0.71, so (0.9, 0, 0.9) is outside.
        Assert.True(r.Contains(new Vector3(1.3f, 0, 0)));
        Assert.False(r.Contains(new Vector3(0.9f, 0, 0.9f)));
        // Both directions are true although r does not fit inside the unit box, so the box form of
        // Contains acts as an overlap test; B(3) starts at x 2, past r's 1.41 reach, and fails.
        Assert.True(r.Contains(small) && small.Contains(r));
        Assert.False(r.Contains(B(3)));
        bool right;
        Vector3 p;
        // Second box at x 2 and third at x -3, both at z 5: the call succeeds with right set and
        // point (0, 0, 6); moving the third box to z 6 still succeeds but clears right.
        Assert.True(B(0).IsBack(B(2, 5), B(-3, 5), out right, out p));
        Assert.True(right);
        Near(new Vector3(0, 0, 6), p);
        Assert.True(B(0).IsBack(B(2, 5), B(-3, 6), out right));
        Assert.False(right);
        // Fails when the second box is at x -2, and when both boxes sit on the same side at x 5
        // and 3.
        Assert.False(B(0).IsBack(B(-2, 5), B(-3, 5)));
        Assert.False(B(0).IsBack(B(5, 5), B(3, 5)));
    }

    /// <summary>
    /// A value field plus a list let the test see whether the clone shares the list or holds its
    /// own.
    /// </summary>
    [Serializable]
    public class D
    {
        public int n;
        public List<string> l;
    }

    [Fact]
    public void SystemExtensionsCloneDrawTruncateReplace()
    {
        var d = new D { n = 3, l = new List<string> { "a" } };
        var k = d.DeepClone();
        Assert.NotSame(d, k);
        Assert.NotSame(d.l, k.l);
        Assert.Equal(3, k.n);
        Assert.Equal(d.l, k.l);
        var counts = new int[3];
        // With weights 1, 0 and 3 the returned index follows the weights: index 1 never comes up
        // and index 2 comes about three times as often as index 0 over 4000 draws, the 2.5 to 3.5
        // range allowing for chance.
        for (int i = 0; i < 4000; i++) counts[SystemExtensions.GetRandom(new[] { 1, 0, 3 })]++;
        Assert.Equal(0, counts[1]);
        Assert.InRange(counts[2] / (float)counts[0], 2.5f, 3.5f);
        // 145.326 gives 145.33, so the last kept digit is rounded, not cut.
        Assert.Equal(145.33f, 145.326f.Truncate(2));
        // Each run of digits, "1" and "22", is replaced by a single "#".
        Assert.Equal("a#b#", "a1b22".RegExpReplace(@"\d+", "#"));
    }

    [Fact]
    public void MathXNumbersAndLayouts()
    {
        // Two decimals are kept for both signs: 1.234 gives 1.23 and -1.234 gives -1.23.
        Assert.Equal(1.23f, MathX.RoundBy2(1.234f));
        Assert.Equal(-1.23f, MathX.RoundBy2(-1.234f));
        Assert.Equal(0.25f, MathX.GetPerc(1, 4));
        // GetPerc is a plain ratio, 1 of 4 giving 0.25, and gives 0 instead of dividing when the
        // total is 0.
        Assert.Equal(0f, MathX.GetPerc(3, 0));
        // The int overload takes a percent, 50 percent of 7 giving 3 in whole numbers; the float
        // overload takes a fraction, 0.5 of 7 giving 3.5.
        Assert.Equal(3, MathX.GetPercentFrom(50, 7));
        Assert.Equal(3.5f, MathX.GetPercentFrom(0.5f, 7f));
        // Item 1 of 4 over 360 degrees at radius 2 lands at (2, 0); a 90-degree offset moves it to
        // (0, -2).
        Assert.True(MathX.ArrangeByCircle(1, 4, 360, 2) == new Vector2(2, 0));
        Assert.True(MathX.ArrangeByCircle(1, 4, 360, 2, 90) == new Vector2(0, -2));
        // Each axis goes to a multiple of the 2-unit cell with halves going up: 3/2 = 1.5 gives 4
        // and -3/2 = -1.5 gives -2.
        Assert.True(MathX.ByGrid(new Vector2(3, -3), new Vector2(2, 2)) == new Vector2(4, -2));
        int[] t;
        MathX.GenerateTriangles(3, 2, out t);
        // Two quads of two triangles each, ordered 0,1,2 then 1,3,2, the second quad offset by 4
        // vertices.
        Assert.Equal(new[] { 0, 1, 2, 1, 3, 2, 4, 5, 6, 5, 7, 6 }, t);
        // Vector3.right is the pivot: the offset (1, 0, 0) turned a quarter turn becomes (0, 0,
        // -1), giving (1, 0, -1).
        Near(new Vector3(1, 0, -1), new Vector3(2, 0, 0).RotateAround(Vector3.right, 90));
    }

    [Fact]
    public void ParentingLayersChildrenAndEvents()
    {
        var p = new GameObject("p");
        p.transform.position = new Vector3(5, 0, 0);
        p.layer = 3;
        var kid = Child(p, "k");
        kid.SetActive(false);
        // Layers reach inactive children too: kid was deactivated first and still ends on layer 8.
        p.SetLayers(8);
        Assert.Equal(8, kid.layer);
        var g = new GameObject("g");
        g.transform.localScale = Vector3.one * 2;
        // g lands on p's origin at (5, 0, 0), its scale of 2 returns to 1, and it takes p's layer
        // 8.
        g.SetParentAndReset(p);
        Near(new Vector3(5, 0, 0), g.transform.position);
        Assert.True(g.transform.localScale == Vector3.one && g.layer == 8);
        p.transform.RemoveChildren();
        EngineHost.RunFrames(1);
        // The removed children compare equal to null only after a frame has run.
        Assert.True(kid == null && g == null);
        var m = new GameObject("m").AddComponent<MonoBehaviourExt>();
        m.transform.position = new Vector3(1, 2, 3);
        m.transform.localScale = Vector3.one * 2;
        // NoScaleAndPosition keeps the world position (1, 2, 3) and scale 2, while the default
        // form resets to the parent's origin and unit scale.
        m.SetParent(p.transform, MonoBehaviourExt.ParentType.NoScaleAndPosition);
        Near(new Vector3(1, 2, 3), m.transform.position);
        Near(Vector3.one * 2, m.transform.localScale);
        m.SetParent(p.transform);
        Near(new Vector3(5, 0, 0), m.transform.position);
        Near(Vector3.one, m.transform.localScale);
        bool called = false;
        MonoBehaviourExt gone = null;
        // The callback must not run at 0.9 seconds and must have run by 1.1, bracketing the
        // 1-second wait.
        m.StartCoroutine(m.WaitAndCall(1, () => called = true));
        m.OnDestroyEvent += s => gone = s;
        EngineHost.RunSeconds(0.9f);
        Assert.False(called);
        EngineHost.RunSeconds(0.2f);
        Assert.True(called);
        UnityEngine.Object.Destroy(m.gameObject);
        EngineHost.RunFrames(1);
        // The destroy event passes the destroyed behaviour itself.
        Assert.Same(m, gone);
    }

    [Fact]
    public void GizmosDeviceAndResults()
    {
        GizmosExt.DrawCube(new Vector3(1, 2, 3), Vector3.one, Quaternion.Euler(0, 30, 0));
        // The trailing true switches the filled cube to a wire cube, as the two log lines show.
        GizmosExt.DrawCube(new Vector3(4, 5, 6), Vector3.one, Quaternion.identity, true);
        Assert.True(Logged("Gizmos.DrawCube (1.0, 2.0, 3.0)"));
        Assert.True(Logged("Gizmos.DrawWireCube (4.0, 5.0, 6.0)"));
        EngineHost.InstalledPackages.Add("x.y");
        // Adding "x.y" to the host's package list makes it count as installed, while the unlisted
        // "x.z" is reported missing.
        Assert.True(UnityExtensions.IsAppInstalled("x.y"));
        var o = new GameObject("o");
        var copy = ObjectExt.Instantiate(o);
        Assert.True(copy && copy != o);
        Assert.False(UnityExtensions.IsAppInstalled("x.z"));
        Result<int> got = null;
        // Without an error HandleError returns false and skips the callback; with one it returns
        // true and passes a Result<int> carrying the same error text, and a null value alone also
        // counts as an error.
        Assert.False(new Result<string>("v").HandleError<int>(r => got = r));
        Assert.Null(got);
        Assert.True(new Result<string>(null).HasError);
        Assert.True(new Result<string>("v", "e").HandleError<int>(r => got = r));
        Assert.Equal("e", got.error);
        Assert.True(got.HasError);
    }
}
