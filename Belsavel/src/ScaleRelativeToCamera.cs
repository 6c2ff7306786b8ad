/*
 * Resizes its object every frame in proportion to its distance from the camera's view plane,
 * keeping a roughly steady on-screen size.
 */
using UnityEngine;

public class ScaleRelativeToCamera : MonoBehaviour
{

    public Camera cam;
    Vector3 initialScale;
    public float objectScale = .05f;

    // Use this for initialization
    void Start()
    {
        initialScale = transform.localScale;
        if (cam == null)
        {
            cam = Camera.main;
        }

    }

    // Update is called once per frame
    void Update()
    {
        Plane plane = new Plane(cam.transform.forward, cam.transform.position);

        float distance = plane.GetDistanceToPoint(transform.position);

        // Example: initial scale 1, distance 20 and objectScale 0.05 give a scale of 1.
        transform.localScale = initialScale * distance * objectScale;
    }
}
