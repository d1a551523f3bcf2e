/*
 * A place the camera can stand, under the key of the screen it shows.
 */
using UnityEngine;

[System.Serializable]
public class CameraPosition
{
    public PositionKey key;
    public Vector3 position;
}
