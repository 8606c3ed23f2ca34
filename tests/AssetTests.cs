// The save types and the asset pieces that other code calls.
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class AssetTests
{
    /// <summary>
    /// Clearing the ES2 flag and type table first means the assertions can only pass if running the
    /// scene sets them up again.
    /// </summary>
    [Fact]
    public void ES2InitRegistersTheTypesAndAClipSavesAndLoadsBack()
    {
        ES2.initialised = false;
        ES2TypeManager.types.Clear();
        Play.Run("intro", "wait 1\n");
        Assert.True(ES2.initialised);
        Assert.IsType<ES2_AudioClip>(ES2TypeManager.types[typeof(AudioClip)]);
        Assert.IsType<ES2_Color>(ES2TypeManager.types[typeof(Color)]);
        Assert.DoesNotContain(EngineHost.Objects(), o => o.name == "ES2");

        // 3 samples on 2 channels take 6 values, so data fills the clip exactly.
        var clip = AudioClip.Create("ring", 3, 2, 8000, false, false);
        var data = new float[] { 0.1f, -0.2f, 0.3f, -0.4f, 0.5f, -0.6f };
        clip.SetData(data, 0);
        ES2.Save(clip, "sounds.txt?tag=ring");
        // A second tag in the same file checks that saving under another tag leaves the ring entry
        // loadable.
        ES2.Save(7, "sounds.txt?tag=other");
        var loaded = ES2.Load<AudioClip>("sounds.txt?tag=ring");
        Assert.Equal(("ring", 3, 2, 8000), (loaded.name, loaded.samples, loaded.channels, loaded.frequency));
        var samples = new float[6];
        loaded.GetData(samples, 0);
        Assert.Equal(data, samples);
    }

    [Fact]
    public void ConstraintsMoveByTheirWeightAndStayAtZero()
    {
        var t = new GameObject("held").transform;
        // Weight 0 leaves the transform at the origin; weight 0.5 moves it half of the 10 units
        // along x, to 5.
        var position = new ConstraintPosition(t) { position = new Vector3(10f, 0f, 0f), weight = 0f };
        position.UpdateConstraint();
        Assert.Equal(Vector3.zero, t.position);
        position.weight = 0.5f;
        position.UpdateConstraint();
        Assert.Equal(5f, t.position.x, 4);

        // The same for rotation: half of a 90-degree turn about y leaves 45 degrees from identity.
        var rotation = new ConstraintRotation(t) { rotation = Quaternion.Euler(0f, 90f, 0f), weight = 0f };
        rotation.UpdateConstraint();
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, t.rotation), 3);
        rotation.weight = 0.5f;
        rotation.UpdateConstraint();
        Assert.Equal(45f, Quaternion.Angle(Quaternion.identity, t.rotation), 2);
    }
}
