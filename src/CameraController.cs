/*
 * Moves the main camera between preset positions picked by key, and sizes its orthographic view
 * from the screen's aspect ratio. Awake sets the size and places the camera at the default preset.
 * AnimateTo then chooses a new target and restarts the timer. Animate must be called once per
 * frame until it returns false.
 */
using UnityEngine;
using System.Linq;

public class CameraController : MonoBehaviour
{
    [System.NonSerialized]
    public static CameraController main;
    public PositionKey defaultPosition;
    public float animationSpeed;
    public CameraPosition[] cameraPositions;
    Vector3 targetPosition;
    float timer;

    void Awake()
    {
        // Only the first instance becomes the shared reference; later instances leave it
        // unchanged.
        if (main == null) main = this;
        Camera.main.orthographicSize = CalcOrthographicSize();
        Camera.main.transform.position = GetCameraPosition(defaultPosition).position;
        targetPosition = Camera.main.transform.position;
    }

    public void AnimateTo(PositionKey positionKey)
    {
        targetPosition = GetCameraPosition(positionKey).position;
        timer = 0;
    }

    /// <summary>
    /// Each call eases from the current position toward the target with t = timer/animationSpeed.
    /// The timer advances after the step, so the first call after AnimateTo does not move the
    /// camera. Once t reaches 1 the camera lands on the target, and the next call returns false.
    /// </summary>
    public bool Animate()
    {
        Vector3 currentPosition = Camera.main.transform.position;
        if (currentPosition != targetPosition) {
            Vector3 newPosition = new Vector3(
                Mathf.SmoothStep(currentPosition.x, targetPosition.x, timer/animationSpeed),
                Mathf.SmoothStep(currentPosition.y, targetPosition.y, timer/animationSpeed),
                Mathf.SmoothStep(currentPosition.z, targetPosition.z, timer/animationSpeed)
            );
            Camera.main.transform.position = newPosition;
            timer += Time.unscaledDeltaTime;
        } else {
            return false;
        }
        return true;
    }

    CameraPosition GetCameraPosition(PositionKey key)
    {
        // First throws if no preset has this key, and takes the earliest preset when keys repeat.
        return cameraPositions.First(cp => cp.key == key);
    }

    float CalcOrthographicSize()
    {
        float phoneMaxRatio = 0.56f;
        float phoneMinRatio = 0.46f;
        float screenRatio = (float)Camera.main.pixelWidth/Camera.main.pixelHeight;
        // InverseLerp clamps, so a ratio of 0.56 or wider gives 23.6 and 0.46 or narrower gives
        // 28.8. A ratio of 0.51 gives 26.2.
        float percent = Mathf.InverseLerp(phoneMaxRatio, phoneMinRatio, screenRatio);
        return Mathf.Lerp(23.6f, 28.8f, percent);
    }
}
