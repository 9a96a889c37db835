// Stand-in for the object pool asset's Spawn extension: a copy of the prefab at that place and
// rotation.
using UnityEngine;

public static class ObjectPool
{
    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        return Object.Instantiate(prefab, position, rotation);
    }
}
