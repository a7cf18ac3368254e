using UnityEngine;
using System.Collections;

public class createRingTemplate : MonoBehaviour
{

    public int NumberofParticles = 1000;
    public float rMin = 10;
    public float rMax = 50;
    private float particle_rho = 900;

    public float MinimumParticleSize = 0.01f;
    public float MaximumParticleSize = 10;
    private float particle_lambda = 5;

    GameObject sphere;

    private ArrayList rp;
    public GameObject RingParticleTemplate;

    private void Start()
    {
        Material def = (Material)Resources.Load("particle");

        rp = new ArrayList();

        for (int i = 0; i < NumberofParticles; ++i)
        {
            // copy each particle from the ring particle template
            sphere = Instantiate(RingParticleTemplate);

            // randomly distribute all the particles in the correct region
            float r = Random.Range(rMin, rMax);
            // Angle spans a full turn and y stays 0, so every particle starts flat in the band
            // between rMin and rMax.
            float theta = Random.Range(0, 2 * Mathf.PI);
            sphere.transform.position = new Vector3(r * Mathf.Cos(theta), 0, r * Mathf.Sin(theta));

            // parent each particle under the ring object
            sphere.transform.parent = gameObject.transform;

            // calculate particle size from the distribution
            float C = 1 / (Mathf.Exp(-particle_lambda * MinimumParticleSize) - Mathf.Exp(-particle_lambda * MaximumParticleSize));
            // Inverse of a truncated exponential size law, with C normalising it over the size
            // limits, so Random.value 0 gives MinimumParticleSize and 1 gives MaximumParticleSize.
            float particle_radius = -Mathf.Log((C * Mathf.Exp(-particle_lambda * MinimumParticleSize) - Random.value) / C) / particle_lambda;

            // calculate particle mass from the particle volume (spherical) and particle density
            float particle_mass = (4 / 3.0f) * Mathf.PI * Mathf.Pow(particle_radius, 3) * (particle_rho);

            // The template may already carry a Rigidbody; only add one when it is missing so mass
            // can be set below.
            if (sphere.GetComponent<Rigidbody>() == null) // this in here so i can add mass and scale
            {
                sphere.gameObject.AddComponent<Rigidbody>();
            }

            // Scale is the radius itself, so a radius of 2 makes a sphere twice the template size.
            sphere.gameObject.transform.localScale = Vector3.one * particle_radius;
            sphere.gameObject.GetComponent<Rigidbody>().mass = particle_mass;

            sphere.gameObject.GetComponent<MeshRenderer>().material = def;

            rp.Add(sphere);
        }
    }

    void Update()
    {
 
    }
}
