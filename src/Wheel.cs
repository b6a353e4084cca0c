/*
 * Simulates one wheel with a downward raycast instead of a wheel collider. On each physics step it
 * probes down from the wheel's transform; on a hit it sums spring, damping, forward-friction and
 * sideways-friction forces and applies them to the root rigidbody at the contact point. Slip
 * values computed in one step weaken friction in the next. Finally it places and spins a child
 * "Graphic" transform.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {

    RaycastHit hit;

    Rigidbody parent;
    Transform graphic;

    float wheelCircumference;

    /// <summary>
    /// These smoothed friction levels carry over between steps and start at zero, so grip ramps up
    /// after spawning.
    /// </summary>
    float usedSideFriction;
    float usedForwardFriction;

    float sideSlip;
    float forwardSlip;

    public float mass = 1;
    public float wheelRadius = 0.6f;

    public float suspensionRange = 0.15f;
    public float suspensionForce = 190;
    public float suspensionDamp = 17;
    public float compressionFrictionFactor = 0.7f;

    public float sidewaysFriction = 60;
    public float sidewaysDamp = 2;
    public float sidewaysSlipVelocity = 2;
    public float sidewaysSlipForce = 15;
    public float sidewaysSlipFriction = 23;
    public float sidewaysStiffnessFactor = 0.3f;

    public float forwardFriction = 40;
    public float forwardSlipVelocity = 10;
    public float forwardSlipForce = 50;
    public float forwardSlipFriction = 5;
    public float forwardStiffnessFactor = 0.5f;

    public float frictionSmoothing = 1;
    public Car car; // A reference to the car object.

    public bool driven;

    public float speed;

    public bool brake;
    public bool skidbrake;

    void Awake()
    {
        // The circumference is computed once here, so changing wheelRadius later does not change
        // the spin rate.
        parent = transform.root.rigidbody;
        graphic = transform.FindChild("Graphic");
        wheelCircumference = wheelRadius * Mathf.PI * 2;
    }

    void FixedUpdate()
    {
        Vector3 down = transform.TransformDirection(Vector3.down);
        
        // The ray reaches the wheel bottom at full extension, and the root check ignores the car's
        // own colliders.
        if (Physics.Raycast(transform.position, down, out hit, suspensionRange + wheelRadius)
            && hit.collider.transform.root != transform.root)
        {
            // Suspension force
            Vector3 pointVelocity = parent.GetPointVelocity(hit.point);
            float wheelSpringCompressionFactor = hit.distance / (suspensionRange + wheelRadius);
            // Compression is 0 at full extension and rises toward 1. For example, with a reach of
            // 0.15 + 0.6 = 0.75 and a hit at 0.6, compression is 0.2, giving an upward spring
            // force of 38.
            wheelSpringCompressionFactor = 1 - wheelSpringCompressionFactor;
            Vector3 suspensionForcePosition = -down * wheelSpringCompressionFactor * suspensionForce;
            Vector3 suspensionDampForce = transform.InverseTransformDirection(pointVelocity);
            // Only local vertical velocity is kept, so this term damps bouncing alone.
            suspensionDampForce.z = suspensionDampForce.x = 0;
            suspensionDampForce = transform.TransformDirection(suspensionDampForce) * -suspensionDamp;

            // This is the ground's speed along the wheel's forward axis minus the wheel's own
            // speed.
            float speedDelta = transform.InverseTransformDirection(pointVelocity).z - speed;
            // Longitudinal (acceleration) friction
            float xForceToUse = Mathf.Lerp(forwardFriction, forwardSlipFriction, forwardSlip * forwardSlip);
            // With the factor at 0.7, friction is 30% fixed plus 70% scaled by compression.
            xForceToUse = Mathf.Lerp(xForceToUse, xForceToUse * wheelSpringCompressionFactor, compressionFrictionFactor);
            if (frictionSmoothing > 0)
            {
                // Each step moves fixedDeltaTime/frictionSmoothing of the way toward the target,
                // for example 2% at 0.02 and 1. A zero setting skips this and avoids dividing by
                // zero.
                usedForwardFriction = Mathf.Lerp(usedForwardFriction, xForceToUse, Time.fixedDeltaTime / frictionSmoothing);
            }
            else
            {
                usedForwardFriction = xForceToUse;
            }
            Vector3 xForce = transform.TransformDirection(new Vector3(0, 0, -speedDelta)) * usedForwardFriction;

            // The slip blends force against slipForce with speed against slipVelocity. It is
            // squared when used next step, so its sign does not matter there.
            forwardSlip = Mathf.Lerp(xForce.magnitude / forwardSlipForce, speedDelta / forwardSlipVelocity, forwardStiffnessFactor);

            // Sideways (turning) friction

            float vel = transform.InverseTransformDirection(pointVelocity).x;
            float sideForceToUse = Mathf.Lerp(sidewaysFriction, sidewaysSlipFriction, sideSlip * sideSlip);
            sideForceToUse = Mathf.Lerp(sideForceToUse, sideForceToUse * wheelSpringCompressionFactor, compressionFrictionFactor);
            if (frictionSmoothing > 0)
            {
                usedSideFriction = Mathf.Lerp(usedSideFriction, sideForceToUse, Time.fixedDeltaTime / frictionSmoothing);
            }
            else
            {
                usedSideFriction = sideForceToUse;

            }
            Vector3 sideForce = transform.TransformDirection(new Vector3(-vel, 0, 0)) * usedSideFriction;

            sideSlip = Mathf.Lerp(sideForce.magnitude / sidewaysSlipForce, vel / sidewaysSlipVelocity, sidewaysStiffnessFactor);

            // Damp
            Vector3 dampForce = transform.InverseTransformDirection(pointVelocity);
            // Only local sideways velocity is kept, as extra lateral damping.
            dampForce.z = dampForce.y = 0;
            dampForce = transform.TransformDirection(dampForce) * -sidewaysDamp;


            // One combined force is applied at the contact point, so it also produces torque on
            // the body.
            parent.AddForceAtPosition(suspensionForcePosition + suspensionDampForce + xForce + sideForce + dampForce, hit.point);

            if (driven)
            {
                car.AddForceOnMotor(speedDelta * usedForwardFriction * Time.fixedDeltaTime);
            }
            else
            {
                // An undriven wheel takes on the ground speed.
                speed += speedDelta; //no spin up wheels
            }
            // Graphic
            graphic.position = transform.position + down * (hit.distance - wheelRadius);

        }
        else
        {
            // When airborne, the wheel graphic hangs at full extension.
            graphic.position = transform.position + down * suspensionRange;
        }

        // The turn is in degrees: at radius 0.6 (circumference about 3.77) and speed 3.77, it
        // turns 360 per second, or 7.2 per 0.02 s step.
        graphic.Rotate((360 * (speed / wheelCircumference)) * Time.fixedDeltaTime, 0, 0);
    }
}
