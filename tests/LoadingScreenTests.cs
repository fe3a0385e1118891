/*
 * Checks the restyle applied to the loading page after TestWorld.Patch. Each call to
 * Method_Public_Void_Boolean_Boolean_PDM_0 hides Element01 to Element08, rewrites both particle
 * systems' settings and materials, and restarts them before the page shows. The second test
 * removes one element to show that the steps run in order and stop at the first missing child,
 * leaving the page inactive.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LoadingScreenTests
{
    [Fact]
    public void EachShowHidesTheElementsAndRewritesAndRestartsBothParticleSystems()
    {
        StandInGame game = TestWorld.Fresh();
        TestWorld.Patch();
        Transform page = game.LoadingPage.transform;
        var dust = page.Find("LoadIcon/particleSystem").GetComponent<ParticleSystem>();
        var heat = page.Find("LoadIcon/heatParticle").GetComponent<ParticleSystem>();
        // The first show is followed by disturbing the state, so the second call must redo every
        // step rather than rely on the first.
        game.LoadingPage.Method_Public_Void_Boolean_Boolean_PDM_0(true, true);
        page.Find("Element03").gameObject.SetActive(true);
        dust.main.maxParticles = heat.main.maxParticles = 1;
        dust.time = heat.time = 5f;

        game.LoadingPage.Method_Public_Void_Boolean_Boolean_PDM_0(true, true);

        Assert.True(page.gameObject.activeSelf);
        // The Element0{i} format only builds the names for single-digit indexes.
        for (int i = 1; i <= 8; i++)
            Assert.False(page.Find($"Element0{i}").gameObject.activeSelf);
        Assert.Equal((3000, 1500), (dust.main.maxParticles, heat.main.maxParticles));
        Assert.Equal((4f, 6f), (dust.main.startLifetime.constantMin, dust.main.startLifetime.constantMax));
        Assert.Equal((80f, 40f), (dust.emission.rateOverTime.constantMin, heat.emission.rateOverTime.constantMin));
        Assert.True(dust.noise.enabled && heat.noise.enabled && dust.trails.enabled && heat.colorOverLifetime.enabled);
        Assert.Equal(0.8f, dust.colorOverLifetime.color.gradient.alphaKeys[1].alpha);
        Assert.Equal((0.5f, 1f), (dust.trails.ratio, heat.trails.ratio));
        Material material = dust.GetComponent<ParticleSystemRenderer>().sharedMaterial;
        Assert.Equal("Sprites/Default", material.shader.name);
        Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 0.3f), material.color);
        Assert.Equal(new Color(1f, 1f, 1f, 0.7f), heat.GetComponent<ParticleSystemRenderer>().sharedMaterial.color);
        // Playing with time 0 after time was set to 5 shows that both systems were restarted.
        Assert.True(dust.isPlaying && heat.isPlaying);
        Assert.Equal((0f, 0f), (dust.time, heat.time));
    }

    [Fact]
    public void APageMissingANamedChildStopsTheRestyleThereAndThePageStaysHidden()
    {
        StandInGame game = TestWorld.Fresh();
        TestWorld.Patch();
        Transform page = game.LoadingPage.transform;
        Object.DestroyImmediate(page.Find("Element05").gameObject);
        var dust = page.Find("LoadIcon/particleSystem").GetComponent<ParticleSystem>();

        // With Element05 gone, the lookup returns null and the call throws partway through.
        Assert.Throws<NullReferenceException>(() => game.LoadingPage.Method_Public_Void_Boolean_Boolean_PDM_0(true, true));

        // Element04 was hidden before the throw, Element06 was not, the particles keep 1000, and
        // the page stays inactive, so the particles and page activation come after the element
        // loop.
        Assert.False(page.Find("Element04").gameObject.activeSelf);
        Assert.True(page.Find("Element06").gameObject.activeSelf);
        Assert.Equal(1000, dust.main.maxParticles);
        Assert.False(page.gameObject.activeSelf);
    }
}
