/*
 * Replays the level's sky pick by seeding Unity's random generator and drawing the same roll the
 * level will draw, mapped into five bands of 20. Reseeding with the same seed before StartLevel
 * gives the level that same roll, so the skybox, the fog colour and the single background clone
 * must all match the predicted band. Seeds are tried until every band has been seen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void TheSkyBackgroundAndFogFollowTheRollAgainstTheLevelsCutOffs()
    {
        var seen = new bool[5];
        for (int seed = 0; seed < 50 && seen.Contains(false); seed++)
        {
            Random.InitState(seed);
            int roll = Random.Range(0, 100);
            // For example, a roll of 47 falls in band 2.
            int sky = roll < 20 ? 0 : roll < 40 ? 1 : roll < 60 ? 2 : roll < 80 ? 3 : 4;
            seen[sky] = true;
            Random.InitState(seed);
            StartLevel();
            Assert.Same(Scenes.Sky.SkyBoxes[sky], CameraControler.Instance.GetComponent<Skybox>().material);
            Assert.True(RenderSettings.fog);
            Assert.Equal(Scenes.Sky.SkyColors[sky], RenderSettings.fogColor);
            Assert.Equal(new[] { "Background" + sky + "(Clone)" }, Host.Objects.Where(o => o.name.StartsWith("Background")).Select(o => o.name));
        }
        Assert.DoesNotContain(false, seen);
    }
}
