/*
 * Makes a light flicker by easing its intensity, range and world position toward new random
 * targets several times a second, all around the values it had in Start. Every 1/changesPerSecond
 * unscaled seconds it picks new targets. Update then interpolates toward them over that period.
 */
using UnityEngine;

public class FlickeringLight : MonoBehaviour
{
    [Range(0, 30)]
    public float changesPerSecond;
    [Range(0, 10)]
    public float intensityVariation;
    [Range(0, 10)]
    public float rangeVariation;
    [Range(0, 10)]
    public float positionVariation;
    Light myLight;

    // Intensity and Range
    float timer;
    float intensityOrigin;
    float rangeOrigin;
    Vector3 positionOrigin;

    float halfIntDelta;
    float halfRangeDelta;
    float halfPosDelta;

    float currentIntensity;
    float targetIntensity;

    float currentRange;
    float targetRange;

    Vector3 currentPosition;
    Vector3 targetPosition;

    void Start()
    {
        myLight = GetComponent<Light>();

        intensityOrigin  = myLight.intensity;
        rangeOrigin      = myLight.range;
        positionOrigin   = transform.position;

        // The variations are full widths centred on the origin, so intensity 2 with variation 1
        // ranges from 1.5 to 2.5.
        halfIntDelta     = intensityVariation/2;
        halfRangeDelta   = rangeVariation/2;
        halfPosDelta     = positionVariation/2;

        currentIntensity = intensityOrigin;
        targetIntensity  = currentIntensity;

        currentRange     = rangeOrigin;
        targetRange      = currentRange;

        currentPosition  = positionOrigin;
        targetPosition   = currentPosition;
    }

    void Update()
    {
        // A zero or negative rate freezes the light where it is.
        if (changesPerSecond <= 0) return;

        if (timer > 1f/changesPerSecond) {
            // Intensity and range share one random value, so they brighten and widen together;
            // position uses a separate random value per axis.
            float coRand = Random.value;

            // Each new ease starts from the light's present values, so it continues from where the
            // last one stopped.
            currentIntensity = myLight.intensity;
            targetIntensity = Mathf.Lerp(intensityOrigin - halfIntDelta, intensityOrigin + halfIntDelta, coRand);
            
            currentRange = myLight.range;
            targetRange = Mathf.Lerp(rangeOrigin - halfRangeDelta, rangeOrigin + halfRangeDelta, coRand);

            Vector3 posRand = new Vector3(Random.value, Random.value, Random.value);

            currentPosition = transform.position;
            targetPosition = new Vector3(
                Mathf.Lerp(positionOrigin.x - halfPosDelta, positionOrigin.x + halfPosDelta, posRand.x),
                Mathf.Lerp(positionOrigin.y - halfPosDelta, positionOrigin.y + halfPosDelta, posRand.y),
                Mathf.Lerp(positionOrigin.z - halfPosDelta, positionOrigin.z + halfPosDelta, posRand.z)
            );

            timer = 0;
        }

        // The fraction of the period elapsed, clamped by Lerp. At 10 changes per second, 0.05 s
        // into the period is halfway.
        myLight.intensity = Mathf.Lerp(currentIntensity, targetIntensity, timer/(1f/changesPerSecond));
        myLight.range = Mathf.Lerp(currentRange, targetRange, timer/(1f/changesPerSecond));
        // Position is set in world space around the position captured in Start.
        myLight.transform.position = Vector3.Lerp(currentPosition, targetPosition, timer/(1f/changesPerSecond));

        timer += Time.unscaledDeltaTime;
    }
}
