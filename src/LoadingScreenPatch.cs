/*
 * Restyles a loading page by running a Harmony prefix each time one of its methods is called.
 * Initialize must run first, with a Harmony instance, to attach LoadingPatch. After that,
 * LoadingPatch receives the page object, hides eight child elements, then looks up two particle
 * systems under LoadIcon and rewrites their main, emission, noise, colour, trail and renderer
 * settings before restarting them. No state is kept between calls, so every call builds its
 * gradients and materials anew.
 */
using HarmonyLib;
using UnityEngine;
using Obsatia.SDK;

namespace App.Ui
{
    internal class LoadingScreenPatch
    {
        /// <summary>
        /// The argument must be a Harmony instance or the cast throws. HarmonyMethod is passed in
        /// the prefix position, so LoadingPatch runs before the original method body, and because
        /// it returns void it never stops that body from running. The null argument-type list makes
        /// Harmony find LoadingPatch by name alone.
        /// </summary>
        public static void Initialize(object harmony)
        {
            ((Harmony)harmony).Patch(
                AccessTools.Method(typeof(VRCUiPageLoading), nameof(VRCUiPageLoading.Method_Public_Void_Boolean_Boolean_PDM_0)),
                new HarmonyMethod(typeof(LoadingScreenPatch), nameof(LoadingPatch), null));

            Logger.Log("Loading screen patch applied.", LType.Info);
        }

        /// <summary>
        /// Harmony fills __instance, by that exact parameter name, with the object whose method was
        /// called, so renaming the parameter stops the injection.
        /// </summary>
        private static void LoadingPatch(object __instance)
        {
            VRCUiPageLoading instance = (VRCUiPageLoading)__instance;

            if (instance == null) return;

            // Transform.Find returns null for a missing child, so if any of these names is absent
            // the .gameObject access throws and the rest of the restyling is skipped.
            instance.transform.Find("Element01").gameObject.SetActive(false);
            instance.transform.Find("Element02").gameObject.SetActive(false);
            instance.transform.Find("Element03").gameObject.SetActive(false);
            instance.transform.Find("Element04").gameObject.SetActive(false);
            instance.transform.Find("Element05").gameObject.SetActive(false);
            instance.transform.Find("Element06").gameObject.SetActive(false);
            instance.transform.Find("Element07").gameObject.SetActive(false);
            instance.transform.Find("Element08").gameObject.SetActive(false);

            // Paths are relative to the page's own transform, and the same missing-child rule
            // applies here and to GetComponent.
            ParticleSystem particleSystem1 = instance.transform.Find("LoadIcon/particleSystem").GetComponent<ParticleSystem>();

            ParticleSystemRenderer renderer = particleSystem1.GetComponent<ParticleSystemRenderer>();

            particleSystem1.transform.localPosition = Vector3.zero;

            // Module properties return structs that write straight through to the particle system,
            // so setting fields on this local copy needs no reassignment.
            var main = particleSystem1.main;
            // Each MinMaxCurve(a, b) picks a random constant between a and b for each particle,
            // such as a lifetime somewhere from 4 to 6 seconds.
            main.startLifetime = new ParticleSystem.MinMaxCurve(4f, 6f);
            main.startSize = new ParticleSystem.MinMaxCurve(0.3f, 0.6f);
            main.startSpeed = new ParticleSystem.MinMaxCurve(8f, 12f);
            main.gravityModifier = 0.1f;
            main.startColor = new ParticleSystem.MinMaxGradient(new Color(0.7f, 0.7f, 0.7f, 0.6f), new Color(0.9f, 0.9f, 0.9f, 0.8f));
            main.maxParticles = 3000;

            var emission = particleSystem1.emission;
            // At 80 per second with 4 to 6 second lifetimes, about 320 to 480 particles are alive
            // at once, well under the 3000 cap.
            emission.rateOverTime = 80f;

            var noise = particleSystem1.noise;
            noise.enabled = true;
            noise.frequency = 0.3f;
            noise.strength = 0.4f;
            noise.scrollSpeed = 0.5f;

            var colorOverLifetime = particleSystem1.colorOverLifetime;
            colorOverLifetime.enabled = true;
            Gradient gradient = new Gradient();
            // Alpha rises from 0 to 0.8 over the first 20% of life, holds until 70%, then fades to
            // 0. For a 5 second particle that is a 1 second fade-in and a fade-out from 3.5 s to 5
            // s.
            gradient.SetKeys(
                new GradientColorKey[] {
                    new GradientColorKey(Color.white, 0.0f),
                    new GradientColorKey(Color.white, 1.0f) },
                new GradientAlphaKey[] {
                    new GradientAlphaKey(0.0f, 0.0f),
                    new GradientAlphaKey(0.8f, 0.2f),
                    new GradientAlphaKey(0.8f, 0.7f),
                    new GradientAlphaKey(0.0f, 1.0f) }
            );

            colorOverLifetime.color = gradient;

            var trails = particleSystem1.trails;
            trails.enabled = true;
            trails.mode = ParticleSystemTrailMode.PerParticle;
            // A ratio of 0.5 gives roughly half the particles a trail, while the heat system below
            // uses 1, so every heat particle gets one.
            trails.ratio = 0.5f;
            trails.lifetime = 0.3f;
            trails.minVertexDistance = 0.1f;
            trails.inheritParticleColor = false;
            trails.sizeAffectsWidth = true;
            trails.dieWithParticles = true;
            trails.widthOverTrail = 0.2f;

            renderer.material = new Material(Shader.Find("Sprites/Default"));
            renderer.material = renderer.material;
            renderer.sharedMaterial.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);

            // Heat particles
            ParticleSystem heatParticleSystem = instance.transform.Find("LoadIcon/heatParticle").GetComponent<ParticleSystem>();

            ParticleSystemRenderer heatRenderer = heatParticleSystem.GetComponent<ParticleSystemRenderer>();

            var heatMain = heatParticleSystem.main;
            heatMain.startLifetime = new ParticleSystem.MinMaxCurve(2f, 3.5f);
            heatMain.startSize = new ParticleSystem.MinMaxCurve(0.5f, 0.8f);
            heatMain.startSpeed = new ParticleSystem.MinMaxCurve(18f, 25f);
            heatMain.gravityModifier = 0.05f;
            heatMain.startColor = new ParticleSystem.MinMaxGradient(Color.white, new Color(0.95f, 0.95f, 1f));
            heatMain.maxParticles = 1500;

            var heatEmission = heatParticleSystem.emission;
            // At 40 per second with 2 to 3.5 second lifetimes, about 80 to 140 heat particles are
            // alive at once, against a cap of 1500.
            heatEmission.rateOverTime = 40f;

            var heatNoise = heatParticleSystem.noise;
            heatNoise.enabled = true;
            heatNoise.strength = 0.15f;
            heatNoise.frequency = 0.5f;

            var heatOverLifetime = heatParticleSystem.colorOverLifetime;
            heatOverLifetime.enabled = true;
            Gradient heatGradient = new Gradient();
            // Heat particles fade in faster, reaching full alpha by 15% of life, and stay at 0.9
            // or above until 80% before fading out.
            heatGradient.SetKeys(
                new GradientColorKey[] {
                new GradientColorKey(Color.white, 0.0f),
                new GradientColorKey(Color.white, 1.0f) },
                new GradientAlphaKey[] {
                new GradientAlphaKey(0.0f, 0.0f),
                new GradientAlphaKey(1.0f, 0.15f),
                new GradientAlphaKey(0.9f, 0.8f),
                new GradientAlphaKey(0.0f, 1.0f) }
            );

            heatOverLifetime.color = heatGradient;

            var heatTrails = heatParticleSystem.trails;
            heatTrails.enabled = true;
            heatTrails.mode = ParticleSystemTrailMode.PerParticle;
            heatTrails.ratio = 1f;
            heatTrails.lifetime = 0.5f;
            heatTrails.minVertexDistance = 0.05f;
            heatTrails.inheritParticleColor = false;
            heatTrails.sizeAffectsWidth = true;
            heatTrails.dieWithParticles = true;
            heatTrails.widthOverTrail = 0.3f;

            Material heatMaterial = new Material(Shader.Find("Sprites/Default"));
            heatMaterial.color = new Color(1f, 1f, 1f, 0.7f);
            heatRenderer.material = heatMaterial;
            heatRenderer.material = heatRenderer.material;

            // Turning each GameObject off and back on makes both systems begin again with the
            // settings changed above.
            particleSystem1.gameObject.SetActive(false);
            particleSystem1.gameObject.SetActive(true);
            heatParticleSystem.gameObject.SetActive(false);
            heatParticleSystem.gameObject.SetActive(true);
        }
    }
}
