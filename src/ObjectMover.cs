/*
 * Moves an object from its current pose to a target pose in a short time. Each call of Moving moves
 * it on by one frame, so a WaitWhile that calls it once a frame runs the whole move.
 */
using UnityEngine;

public class ObjectMover
{
    float duration = 0.4f; //seconds

    GameObject movingObject;
    Vector3 startPosition;
    Quaternion startRotation;
    Vector3 targetPosition;
    Quaternion targetRotation;
    float timer;

    public ObjectMover(GameObject _movingObject, Vector3 _targetPosition, Quaternion _targetRotation)
    {
        movingObject = _movingObject;
        startPosition = movingObject.transform.position;
        startRotation = movingObject.transform.rotation;
        targetPosition = _targetPosition;
        targetRotation = _targetRotation;
    }

    public bool Moving()
    {
        timer += Time.unscaledDeltaTime;
        float t = Mathf.SmoothStep(0f, 1f, timer/duration);
        movingObject.transform.position = Vector3.Lerp(startPosition, targetPosition, t);
        movingObject.transform.rotation = Quaternion.Slerp(startRotation, targetRotation, t);
        return timer < duration;
    }
}
