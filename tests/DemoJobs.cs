/*
 * Checks the demo scenes end to end. Play opens scenes by name, and the Host steps frames with
 * Frame or with Run, which can hold keys down, and it also takes mouse position and button input.
 * Find, Get, Make and Place reach or move objects by name. The host steps 50 frames a second, as
 * the frame counter test shows, so frame counts here convert to time at that rate. The last two
 * tests build SpriteMesh and LayerEventSetting directly, with no scene.
 */
using System;
using FunkyCode;
using FunkyCode.Scriptable;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class DemoJobs : GameTest
{
    /// <summary>
    /// The hub opens Dungeon on its own and keeps its manager object while other scenes replace the
    /// demo. A press at height 880 lands on the Race button. Two frames are run because a queued
    /// load takes effect only at the start of the following frame.
    /// </summary>
    [Fact]
    public void DemoHub_LoadsFirstSceneAndStays_ButtonsLoadTheirScenes()
    {
        Play("Demos");
        Host.Frame();
        Assert.True(Loaded("Dungeon"));
        Assert.Equal(new[] { "Dungeon", "Lights", "Race" }, Host.Buttons);
        Host.MousePosition = new Vector3(100, 880);
        Host.Mouse = true;
        Host.Run(2);
        Assert.True(Loaded("Race") && !Loaded("Dungeon"));
        Assert.NotNull(Find("MainDemoManager"));
    }

    /// <summary>
    /// 120 frames at 50 a second cover more than the one-second window, so the first label should
    /// read about 50. The range allows for where the window edge falls. The second label shows the
    /// target rate after a slash.
    /// </summary>
    [Fact]
    public void FpsCounter_ShowsFramesInLastSecond_AndTarget()
    {
        Play("Dungeon");
        Host.Run(120);
        Assert.InRange(int.Parse(Host.Labels[0]), 49, 51);
        Application.targetFrameRate = 60;
        Host.Frame();
        Assert.EndsWith(" / 60", Host.Labels[1]);
    }

    /// <summary>
    /// The mouse pixel maps to world point (5, 1), while z keeps the 2 set beforehand, so only x
    /// and y follow the mouse.
    /// </summary>
    [Fact]
    public void FollowMouse_SitsAtMouseWorldPointKeepingZ()
    {
        Play("Dungeon");
        Find("Light").transform.position = new Vector3(0, 0, 2);
        Host.MousePosition = new Vector3(1500, 648);
        Host.Frame();
        Assert.Equal(new Vector3(5, 1, 2), Find("Light").transform.position);
    }

    /// <summary>
    /// At the start the light already reaches Box Near, which is tinted red, and never reaches Box
    /// Far, which keeps its default white. Moving the light away turns the near box green.
    /// </summary>
    [Fact]
    public void LightEvents_RedWhenReached_GreenWhenLeft()
    {
        Play("Lights");
        Assert.Equal(Color.red, Get<SpriteRenderer>("Box Near").color);
        Assert.Equal(Color.white, Get<SpriteRenderer>("Box Far").color);
        Place("Light", 20, 0);
        Assert.Equal(Color.green, Get<SpriteRenderer>("Box Near").color);
    }

    /// <summary>
    /// Samples are taken 51 frames apart, just over a second each. Each one is compared with the
    /// one before it, so the check only needs the colour to be moving toward the next target, not
    /// to have reached it.
    /// </summary>
    [Fact]
    public void LightColourCycle_EasesToEachColourInTurnAndWraps()
    {
        Play("Lights");
        var light = Get<Light2D>("Light");
        var seen = new Color[5];
        for (int i = 0; i < 5; i++)
        {
            seen[i] = light.color;
            Host.Run(51);
        }
        Assert.True(seen[1].g < 0.4f && seen[1].r == 1, "toward red");
        Assert.True(seen[2].g > seen[1].g && seen[2].r < seen[1].r, "toward green");
        Assert.True(seen[3].b > seen[2].b, "toward blue");
        Assert.True(seen[4].r > seen[3].r, "back to red");
    }

    /// <summary>
    /// Exactly one LightSprite2D is registered, and it shares the sprite of LightSpriteSample.
    /// </summary>
    [Fact]
    public void LightSprite_ActiveWithSpriteAtOrigin()
    {
        Play("Lights");
        var sprite = Assert.Single(LightSprite2D.List);
        Assert.Same(Get<LightSpriteSample>("LightSpriteSample").sprite, sprite.Sprite);
        Assert.Equal(Vector3.zero, sprite.Position);
    }

    /// <summary>
    /// On every frame of the 400 frames with W held, both traffic cars must stay less than 105
    /// units behind the racer, which shows that cars left behind are moved ahead again. Pitch is
    /// 0.5 plus speed over 70, so a speed of 100 gives about 1.93. Traffic volume is (100 − d) /
    /// 100 with the distance d capped at 100; for example, 40 units gives 0.6. Space raises the top
    /// speed to about 150, and D tilts the car to −9 degrees.
    /// </summary>
    [Fact]
    public void Racer_AcceleratesSteersCameraFollowsRoadAndTrafficRecycle()
    {
        Play("Race");
        var racer = Get<RacerController>("Racer");
        var forward = Find("Traffic Forward").transform;
        var backward = Find("Traffic Backward").transform;
        for (int i = 0; i < 400; i++)
        {
            Host.Run(1, KeyCode.W);
            Assert.True(forward.position.y - racer.transform.position.y > -105);
            Assert.True(backward.position.y - racer.transform.position.y > -105);
        }
        Assert.InRange(racer.speed, 99, 100);
        Assert.Equal(0.5f + racer.speed / 70, racer.audioSource.pitch, 4);
        Assert.Equal(racer.transform.position.y + 38, Find("Main Camera").transform.position.y, 3);
        Assert.Equal(49f, Get<Camera>("Main Camera").orthographicSize);
        Assert.InRange(Find("Road 1").transform.position.y - racer.transform.position.y, -81, 81);
        float distance = Math.Min(100, Vector3.Distance(forward.position, racer.transform.position));
        Assert.Equal((100 - distance) / 100, Get<AudioSource>("Traffic Forward").volume, 4);
        Host.Run(300, KeyCode.Space);
        Assert.InRange(racer.speed, 145, 150);
        Host.Run(10, KeyCode.D);
        Assert.Equal(-9f, racer.transform.eulerAngles.z, 3);
    }

    /// <summary>
    /// A null renderer, a renderer with no sprite, and a sprite with no texture all give null. For
    /// the real case, the 64×32 pixel rect at 32 pixels per unit is 2×1 units, so the corners are
    /// ±1 and ±0.5. The UVs divide the rect by the 512×256 texture: 128/512 = 0.25, (128+64)/512 =
    /// 0.375, 64/256 = 0.25, and (64+32)/256 = 0.375.
    /// </summary>
    [Fact]
    public void SpriteMesh_QuadFromTextureRect_NullWithoutTexture()
    {
        var mesh = new SpriteMesh();
        var renderer = Make<SpriteRenderer>("Sprite", 0, 0);
        Assert.Null(mesh.Get(null, Vector2.one, Vector2.zero, Vector2.one));
        Assert.Null(mesh.Get(renderer, Vector2.one, Vector2.zero, Vector2.one));
        renderer.sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
        Assert.Null(mesh.Get(renderer, Vector2.one, Vector2.zero, Vector2.one));
        renderer.sprite = Sprite.Create(new Texture2D(512, 256), new Rect(128, 64, 64, 32), Vector2.zero, 32);
        Mesh quad = mesh.Get(renderer, Vector2.one, Vector2.zero, Vector2.one);
        Assert.Equal(new Vector3(1, 0.5f), quad.vertices[2]);
        Assert.Equal(new Vector3(-1, -0.5f), quad.vertices[0]);
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, quad.triangles);
        Assert.Equal(new Vector2(0.25f, 0.25f), quad.uv[0]);
        Assert.Equal(new Vector2(0.375f, 0.25f), quad.uv[1]);
        Assert.Equal(new Vector2(0.375f, 0.375f), quad.uv[2]);
    }

    /// <summary>
    /// Any negative layer id is reported as −1, while a non-negative id passes through unchanged.
    /// </summary>
    [Fact]
    public void LayerId_NegativeIsMinusOne()
    {
        Assert.Equal(-1, new LayerEventSetting { layerID = -5 }.GetLayerID());
        Assert.Equal(3, new LayerEventSetting { layerID = 3 }.GetLayerID());
    }
}
