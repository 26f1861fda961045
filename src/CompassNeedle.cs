/*
 * Each frame turns the object toward world forward while keeping its own up, stepping a share of
 * the remaining angle so it eases in.
 */
using System;
using UnityEngine;

public class CompassNeedle : MonoBehaviour
{

    // Attribute Fields
    public float rotationSnappiness;

    // Private Fields
    Quaternion angularVelocity; 

    void Start()
    {
    }

    void Update()
    {
        Quaternion target = Quaternion.LookRotation(Vector3.forward, transform.up);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, target, Time.deltaTime * rotationSnappiness * Quaternion.Angle(transform.rotation, target));
    }
}
