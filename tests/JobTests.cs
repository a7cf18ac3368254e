/*
 * xUnit tests load the example's scenes with Program.Load, advance them with Program.Run and check
 * the ring clones, an orbit, the camera glide, scene switching and the XR device. The engine's
 * state is static, so the constructor resets timeScale and the XR device and registers the scenes
 * again. Each test then loads a fresh scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.XR;
using Xunit;
using static Program;

// One class, so that the tests run one at a time on the engine's static state.
public class JobTests
{
    public JobTests()
    {
        Time.timeScale = 1;
        XRSettings.LoadDeviceByName("");
        Program.AddScenes();
    }

    /// <summary>
    /// True when this device is loaded and XR is on exactly when the name is not empty; XR("")
    /// means no device and XR off.
    /// </summary>
    static bool XR(string device) => XRSettings.loadedDeviceName == device && XRSettings.enabled == (device != "");

    [Fact]
    public void RingHoldsTemplateClones()
    {
        var ring = Load<createRingTemplate>("Rings");
        Run(1);
        var bodies = Object.FindObjectsOfType<Rigidbody>().Where(b => b.transform.parent == ring.transform).ToArray();
        Assert.Equal(ring.NumberofParticles, bodies.Length);
        foreach (var body in bodies)
        {
            float size = body.transform.localScale.x;
            Assert.InRange(body.transform.position.magnitude, ring.rMin - 1e-3f, ring.rMax + 1e-3f);
            Assert.Equal(0, body.transform.position.y);
            Assert.InRange(size, ring.MinimumParticleSize, ring.MaximumParticleSize);
            // Mass must match a sphere of radius size at density 900 within 0.1%: size 1 gives
            // about 3770.
            Assert.InRange(body.mass / (4 / 3f * Mathf.PI * size * size * size * 900), 0.999f, 1.001f);
            Assert.Equal("particle", body.GetComponent<MeshRenderer>().material.name);
        }
    }

    [Fact]
    public void ParticleOrbitsPlanet()
    {
        var particle = Load<orbiting>("Rings").transform;
        particle.position = new Vector3(10, 0, 0);
        Run(1);
        Assert.Equal("(0.00, 0.00, -1.00)", particle.GetComponent<Rigidbody>().velocity.ToString());
        Run(500);
        Assert.InRange(particle.position.magnitude, 9.9f, 10f);
        Assert.True(particle.position.x < 6);
    }

    [Fact]
    public void CameraGlidesToDestinationPlusOffsets()
    {
        var glide = Load<changeCamera>("Rings");
        Run(1);
        glide.updateX(1);
        glide.updateY(2);
        glide.updateZ(3);
        glide.MoveToDestination();
        Run(62);
        Vector3 end = glide.Destination.position + new Vector3(1, 2, 3), halfWay = glide.player.position;
        // The camera starts at the origin, so the remaining distance divided by end.magnitude is
        // the fraction of the way still to go; it should be about half after 62 frames, 1.24 s.
        Assert.InRange(Vector3.Distance(halfWay, end) / end.magnitude, 0.45f, 0.55f);
        // A timeScale of 0 makes Frame's deltaTime 0, so the glide must stand still.
        Time.timeScale = 0;
        Run(5);
        Assert.Equal(halfWay, glide.player.position);
        Time.timeScale = 1;
        Run(70);
        Assert.True(Vector3.Distance(end, glide.player.position) < 1e-4f);
    }

    [Fact]
    public void NextSceneLoadsOnlyASceneInTheBuild()
    {
        var button = Load<changeScene>("Menu");
        // An unknown scene only logs an error and keeps the current objects, so the same button is
        // still found.
        button.gotoScene = "Nowhere";
        button.NextScene();
        Assert.Same(button, Object.FindObjectsOfType<changeScene>()[0]);
        button.gotoScene = "Rings";
        button.NextScene();
        Assert.Empty(Object.FindObjectsOfType<changeScene>());
        Assert.NotNull(GameObject.FindGameObjectWithTag("Planet"));
    }

    [Fact]
    public void MenuStartsIn2DAndSwitchesToDaydreamAndBack()
    {
        var menu = Load<switchVR>("Menu");
        var still = new GameObject("Still").AddComponent<Camera>();
        still.stereoTargetEye = StereoTargetEyeMask.None;
        still.transform.localPosition = Vector3.up;
        XRSettings.LoadDeviceByName("cardboard");
        XRSettings.enabled = true;
        Run(2);
        Assert.True(XR(""));
        // allCameras[0] is the Menu's own camera, created first in the scene; the extra camera,
        // which targets no eye, must keep its position.
        Assert.Equal(Vector3.zero, Camera.allCameras[0].transform.localPosition);
        Assert.Equal(Vector3.up, still.transform.localPosition);
        menu.turnOnVR();
        Run(1);
        Assert.True(XR("daydream"));
        menu.turnOn2D();
        Run(1);
        Assert.True(XR(""));
    }

    [Fact]
    public void RingsStartsInCardboard()
    {
        Load<goVRmode>("Rings");
        Run(2);
        Assert.True(XR("cardboard"));
    }
}
