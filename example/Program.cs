// The start: plays Unity's part with the scenes that scene files would hold.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;

public static class Program
{
    public static void AddScenes()
    {
        // Each entry builds one scene; SceneManager.LoadScene clears all objects and routines
        // before calling it, so only what is created here exists afterwards.
        Engine.scenes["Menu"] = () =>
        {
            // A pose that head tracking left on the camera.
            new GameObject("Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0.1f, 1.6f, 0);
            new GameObject("Menu").AddComponent<switchVR>();
            // The target is "Rings", the other scene registered here, which Main reaches through
            // NextScene.
            new GameObject("Start").AddComponent<changeScene>().gotoScene = "Rings";
        };
        Engine.scenes["Rings"] = () =>
        {
            new GameObject("Planet").tag = "Planet";
            // The template is itself a live object with no parent, so the engine moves its
            // Rigidbody too; Main skips it by keeping only bodies that have a parent.
            var template = new GameObject("Particle");
            template.AddComponent<Rigidbody>();
            template.AddComponent<MeshRenderer>();
            template.AddComponent<orbiting>().transform.position = new Vector3(20, 0, 0);
            var ring = new GameObject("Ring").AddComponent<createRingTemplate>();
            ring.RingParticleTemplate = template;
            ring.NumberofParticles = 300;
            new GameObject("VR").AddComponent<goVRmode>();
            var glide = new GameObject("Main Camera").AddComponent<changeCamera>();
            glide.gameObject.AddComponent<Camera>();
            glide.player = glide.transform;
            glide.Destination = new GameObject("View").transform;
            glide.Destination.position = new Vector3(0, 30, -80);
        };
    }

    public static T Load<T>(string scene) where T : Object
    {
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
        // The first match in creation order is returned. If there is none, indexing the empty
        // array throws. An unknown scene name only logs an error, so the previous scene's objects
        // are searched instead.
        return Object.FindObjectsOfType<T>()[0];
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // At 0.02 s a frame, 50 frames make one second of game time at timeScale 1, so
            // Run(250) covers 5 s.
            Engine.Frame(0.02f);
        }
    }

    static string XR() => $"device '{XRSettings.loadedDeviceName}', XR on: {XRSettings.enabled}";

    public static void Main()
    {
        AddScenes();
        var menu = Load<switchVR>("Menu");
        // Two frames: Start runs in the first, and any routine it starts takes its next step only
        // in the second.
        Run(2);
        Debug.Log($"Menu: {XR()}, camera at {Camera.allCameras[0].transform.localPosition}");
        menu.turnOnVR();
        Run(1);
        Debug.Log($"VR button: {XR()}");
        Object.FindObjectsOfType<changeScene>()[0].NextScene();
        Run(1);
        var ring = Object.FindObjectsOfType<Rigidbody>().Where(b => b.transform.parent != null).ToArray();
        var one = ring[0];
        Debug.Log($"Rings: {XR()}; {ring.Length} particles, {ring.Min(b => b.transform.position.magnitude)} to {ring.Max(b => b.transform.position.magnitude)} out, size {ring.Min(b => b.transform.localScale.x)} to {ring.Max(b => b.transform.localScale.x)}; one at {one.transform.position}, mass {one.mass}, {one.GetComponent<MeshRenderer>().material}");
        Run(250);
        Debug.Log($"5 s later at {one.transform.position}, {one.transform.position.magnitude} out");
        var glide = Object.FindObjectsOfType<changeCamera>()[0];
        glide.updateY(5);
        glide.MoveToDestination();
        // 150 frames are 3 s of game time.
        Run(150);
        Debug.Log($"Camera at {glide.player.position}");
    }
}
