/*
 * Checks the RoadCrossing object helpers on generated meshes and timed behaviours: dynamic and
 * static mesh batching, a particle spawn pool, the one-time tutorial hint, the hi-score label and
 * small self-running components. Meshed builds meshes of unshared triangles so vertex counts and
 * positions are easy to trace, and Parts finds the batched pieces by name prefix. Timed tests move
 * the host clock with RunSeconds and set Time.timeScale themselves, so results such as the
 * rotation angle follow from both.
 */
using System.Linq;
using RoadCrossing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Mesh batching, effects pool, tutorial hint, hi-score label, self-running behaviours.
public class ObjectsTests : GameTest
{
    // An object with a mesh of separate triangles (3 vertices each) and one material.
    static GameObject Meshed(GameObject g, int tris, Material mat = null)
    {
        var m = new Mesh();
        // Vertex i sits at (i mod 3, i div 3), so every triangle has corners at x 0, 1 and 2 on
        // its own row, and indices run straight through so no vertex is shared.
        m.vertices = Enumerable.Range(0, tris * 3).Select(i => new Vector3(i % 3, i / 3, 0)).ToArray();
        m.triangles = Enumerable.Range(0, tris * 3).ToArray();
        g.AddComponent<MeshFilter>().sharedMesh = m;
        // A fresh material is made when none is passed, so such objects never share one.
        g.AddComponent<MeshRenderer>().sharedMaterial = mat ?? new Material();
        return g;
    }

    static MeshFilter[] Parts(GameObject g, string name)
    {
        // The true argument includes inactive children before the name filter.
        return g.GetComponentsInChildren<MeshFilter>(true).Where(f => f.name.StartsWith(name)).ToArray();
    }

    [Fact]
    public void DynamicBatchingSplitsBigAndScaledMeshes()
    {
        var r = new GameObject("r");
        GameObject big = Meshed(Child(r, "big"), 70), sc = Meshed(Child(r, "sc"), 1), small = Meshed(Child(r, "small"), 1);
        sc.transform.localScale = Vector3.one * 2;
        DynamicBatching.Batch(r);
        // 70 triangles are 210 vertices; they are split into a 180-vertex piece and a 30-vertex
        // piece, and the source loses its filter and renderer.
        Assert.Equal(new[] { 180, 30 }, Parts(big, "Dyn").Select(f => f.sharedMesh.vertexCount));
        Assert.True(big.GetComponent<MeshFilter>() == null && big.GetComponent<MeshRenderer>() == null);
        var s = Parts(sc, "Dyn").Single();
        // The scale is baked into the vertices, vertex 1 going from x 1 to x 2, and the
        // transform's scale returns to 1.
        Assert.True(s.sharedMesh.vertices[1] == new Vector3(2, 0, 0) && sc.transform.localScale == Vector3.one);
        // A one-triangle unscaled mesh is left in place with no batched piece.
        Assert.Equal(3, small.GetComponent<MeshFilter>().sharedMesh.vertexCount);
        Assert.Empty(Parts(small, "Dyn"));
    }

    [Fact]
    public void StaticBatchingCombinesPerMaterialAndCell()
    {
        Material a = new Material { name = "A" }, b = new Material { name = "B" };
        var r = new GameObject("r");
        var a1 = Meshed(Child(r, "a1"), 1, a);
        Meshed(Child(r, "a2"), 1, a).transform.position = new Vector3(10, 0, 0);
        Meshed(Child(r, "b1"), 1, b);
        var ig = Child(r, "ig");
        // Everything under ig is skipped, so kept still has its renderer afterwards.
        ig.AddComponent<StaticBatchingIgnore>();
        var kept = Meshed(Child(ig, "k"), 1, a);
        StaticBatching.Batch(r);
        EngineHost.RunFrames(1);
        var m = Parts(r, "BatchingItem_x0_y0_0").Select(f => f.sharedMesh).ToArray();
        // Pieces are grouped under one parent per material, named after it.
        Assert.Equal(new[] { "StaticBatchingBy_A", "StaticBatchingBy_B" }, Parts(r, "Batch").Select(f => f.transform.parent.name));
        Assert.Equal(new[] { 6, 3 }, m.Select(x => x.vertexCount));
        // a1 at the origin and a2 at x 10 share the x0_y0 cell, so material A's piece holds 6
        // vertices, including a2's x 2 vertex moved to 12.
        Assert.Contains(new Vector3(12, 0, 0), m[0].vertices);
        Assert.True(a1.GetComponent<MeshRenderer>() == null && a1.GetComponent<MeshFilter>() == null);
        Assert.True(kept.GetComponent<MeshRenderer>() != null);
        var s = new GameObject("s");
        Meshed(Child(s, "c"), 1, a).transform.position = new Vector3(120, 0, 0);
        Meshed(Child(s, "d"), 1, a);
        // c at x 120 gets its own cell, named x120, apart from d's x0 cell, and comes first among
        // the pieces.
        new StaticBatchingItem { minVertexCount = 0 }.Batch(s, s.transform);
        Assert.Equal(new[] { "BatchingItem_x120_y0_0", "BatchingItem_x0_y0_0" }, Parts(s, "Batch").Select(f => f.name));
    }

    [Fact]
    public void VfxPoolSpawnsFromFreeItems()
    {
        var p = new GameObject("pool").AddComponent<LBVfxSpawnPool>();
        p.items = new[] { new LBVfxSpawnPool.Item { prefab = EngineHost.NewPrefab("fx").AddComponent<ParticleSystem>(), maxCount = 2 } };
        EngineHost.RunFrames(1);
        Vector3 at = new Vector3(1, 2, 3);
        Quaternion q = Quaternion.Euler(0, 90, 0);
        var x = p.Spawn(0, at, q);
        // The instance takes the given pose, is activated and is playing.
        Assert.True(x.transform.position == at && x.transform.rotation == q && x.gameObject.activeSelf && x.isPlaying);
        Assert.NotSame(x, p.Spawn(0, at, q));
        // maxCount 2 is used up, so a third spawn gives null; after Despawn deactivates x, that
        // same instance is handed out again.
        Assert.Null(p.Spawn(0, at, q));
        p.Despawn(x);
        Assert.False(x.gameObject.activeSelf);
        Assert.Same(x, p.Spawn(0, Vector3.zero, q));
    }

    /// <summary>
    /// Built inactive so every field is set before the component's enable-time code runs on
    /// activation.
    /// </summary>
    static GameObject Tutorial(GameObject player, GameObject canvas)
    {
        var g = Inactive("tut");
        var t = g.AddComponent<TutorialManager>();
        t.playerObj = player.transform;
        t.renderer = g.AddComponent<MeshRenderer>();
        t.canvas = canvas;
        g.SetActive(true);
        return g;
    }

    [Fact]
    public void TutorialShownOnceFollowsAndFades()
    {
        var pl = new GameObject("pl");
        pl.transform.position = new Vector3(3, 1, 4);
        var cv = Inactive("cv");
        var g = Tutorial(pl, cv);
        Assert.True(cv.activeSelf);
        // The first showing turns the canvas on and stops time with timeScale 0; the test restarts
        // time itself.
        Assert.Equal(0, Time.timeScale);
        Time.timeScale = 1;
        EngineHost.RunSeconds(1);
        // After a second the hint sits under the player at the same X and Z, height 0.2, and its
        // alpha has dropped to about 0.9.
        Assert.True(g.transform.position == new Vector3(3, 0.2f, 4));
        Assert.InRange(g.GetComponent<MeshRenderer>().material.color.a, 0.89f, 0.91f);
        EngineHost.RunSeconds(8);
        Assert.True(g.activeSelf);
        EngineHost.RunSeconds(1);
        Assert.False(g.activeSelf);
        // It is still active at 9 seconds, gone by 10, and the shown flag is then saved as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialShown"));
        var cv2 = Inactive("cv2");
        // A second tutorial deactivates at once, leaves its canvas off and does not stop time.
        Assert.False(Tutorial(pl, cv2).activeSelf);
        Assert.False(cv2.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HiScoreLabelPlacedWithNameScoreAndIcon()
    {
        var l = new GameObject("l").AddComponent<HiScoreIngameLabel>();
        var t = Child(l.gameObject, "t").AddComponent<Text>();
        var i = Child(l.gameObject, "i").AddComponent<RawImage>();
        l.texts = new[] { t };
        l.icons = new[] { i };
        var tex = new Texture2D(1, 1);
        l.SetRecord("Ann", 12, tex);
        // A score of 12 puts the label at (11, 0.05, 0).
        Assert.True(l.transform.position == new Vector3(11, 0.05f, 0));
        Assert.Equal("Ann 12", t.text);
        Assert.True(i.gameObject.activeSelf && i.texture == tex);
        // The text is name and score joined by a space; the icon shows only when a texture is
        // passed and is hidden when it is omitted.
        l.SetRecord("Bob", 5);
        Assert.False(i.gameObject.activeSelf);
        Assert.Equal("Bob 5", t.text);
    }

    [Fact]
    public void SelfRunningBehaviours()
    {
        var rot = new GameObject("rot").AddComponent<SimpleRotation>();
        // At 90 degrees per second with timeScale 0.5, 1.8 seconds gives 90 × 0.5 × 1.8 = 81
        // degrees.
        rot.axis = new Vector3(0, 90, 0);
        var ra = new GameObject("ra").AddComponent<RCGRemoveAfter>();
        var cam = new GameObject("cam");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(30, 0, 0);
        var rd = new GameObject("rd").AddComponent<RCGRemoveAfterDistance>();
        rd.transform.position = new Vector3(11, 0, 50);
        Time.timeScale = 0.5f;
        EngineHost.RunSeconds(1.8f);
        Assert.True(ra != null && rd != null);
        Assert.InRange(rot.transform.eulerAngles.y, 80.9f, 81.1f);
        cam.transform.position = new Vector3(32, 0, 0);
        EngineHost.RunSeconds(0.4f);
        // Both objects still exist at 1.8 seconds and are gone by 2.2, with the camera moved to x
        // 32 in between.
        Assert.True(ra == null && rd == null);
        var cols = new[] { Color.red, Color.green, Color.blue };
        var seen = Enumerable.Range(0, 20).Select(n =>
        {
            var g = new GameObject("c");
            Child(g, "k").AddComponent<MeshRenderer>();
            g.AddComponent<MeshRenderer>();
            g.AddComponent<RCGRandomizeColor>().colorList = cols;
            EngineHost.RunFrames(1);
            // The object and its child get one shared colour from the list; across 20 objects more
            // than one colour comes up.
            var c = g.GetComponentsInChildren<MeshRenderer>().Select(x => x.material.color).Distinct().Single();
            Assert.Contains(c, cols);
            return c;
        }).Distinct();
        Assert.True(seen.Count() > 1);
        new GameObject("n").AddComponent<NoEvents>().SendMessage("OnClick");
        // A message with no handler is logged with its name.
        Assert.True(Logged("No event OnClick"));
    }
}
