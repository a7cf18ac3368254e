using UnityEngine;

public class orbiting : MonoBehaviour
{
    private static readonly float GMp = 10f;
    public float GM_Scale = 1;

    public Transform OrbitTarget;
    public Transform This;

    private Rigidbody ownRb;
    private Vector3 acceleration;
    private Vector3 velocity;

    // Start is called before the first frame update
    void Start()
    {
        This = transform;
        // Needs one object tagged Planet in the scene, otherwise target is null.
        GameObject target = GameObject.FindGameObjectWithTag("Planet");

        // set OrbitTarget to the transform of the Planet
        OrbitTarget = target.transform;

        // cache the reference to the ownRb
        ownRb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // direction of gravity
        Vector3 forwardDir = Vector3.Normalize(OrbitTarget.position - This.position);

        // distance between Planet position and particle position
        float dist = Vector3.Distance(OrbitTarget.position, This.position);

        // orbital velocity around a spherical mass
        velocity = Vector3.Cross(forwardDir, Vector3.up).normalized * Mathf.Sqrt(GMp / dist);

        // set the rigidbody to whatever velocity we just calculated
        ownRb.velocity = velocity;

        // use newton's law of gravitation for the acceleration
        acceleration = forwardDir * GM_Scale * GMp / (dist * dist);

        // apply our gravity force to the rigidbody as an acceleration
        ownRb.AddForce(acceleration, ForceMode.Acceleration);
    }

}
