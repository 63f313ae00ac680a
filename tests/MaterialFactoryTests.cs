/*
 * Checks that MaterialFactory makes one material per found shader, names it, caches it, throws
 * ArgumentException for unknown shaders and destroys its materials on Dispose.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// The stand-in has one scene, so tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MaterialFactoryTests
{
    [Fact]
    public void GetCachesOneMaterialPerShaderAndDisposeDestroysThem()
    {
        Host.NewScene();
        // In the stub, Shader.Find sees only shaders already constructed, so each must be made
        // before Get.
        new Shader("Hidden/Post FX/Bloom");
        MaterialFactory factory = new MaterialFactory();

        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));

        Assert.Throws<ArgumentException>(() => factory.Get("Grain"));
        new Shader("Grain");
        Assert.Equal("PostFX - Grain", factory.Get("Grain").name);

        Material grain = factory.Get("Grain");
        factory.Dispose();
        Assert.True(bloom == null && grain == null);
    }
}
