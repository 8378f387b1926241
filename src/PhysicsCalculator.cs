/*
 * Finds the launch velocity that reaches the target after the given time: constant horizontal
 * speed over the ground distance, and a vertical speed that lands at the target height under
 * gravity.
 */
using UnityEngine;

internal class PhysicsCalculator {

    public static Vector3 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget) {
        Vector3 diff = target - origin;
        Vector3 diffDirection = diff;
        diffDirection.y = 0;
        float diffHeight = diff.y;
        float diffDistance = diffDirection.magnitude;
        // From rise = v*t - g*t*t/2; e.g. rise 1, t 1 and g 9.81 give 1 + 4.905 = 5.905.
        float ySpeed = diffHeight / timeToTarget + 0.5f * Physics.gravity.magnitude * timeToTarget;
        float xSpeed = diffDistance / timeToTarget;

        Vector3 result = diffDirection.normalized;
        result *= xSpeed;
        result.y = ySpeed;
        return result;
    }
}
