using UnityEngine;

/// <summary>
/// Used to inject and use your own pooling mechanism to reduce GC and Instantiate()/Destroy() calls.
/// </summary>
public interface IPunPrefabPool
{
	/// <summary>
	/// Called to get an instance of a prefab (from your pool).
	/// </summary>
	/// <param name="prefabId">ID of the prefab to use for instantiation.</param>
	/// <param name="position">Spatial position of the new instance.</param>
	/// <param name="rotation">Rotation of the new instance.</param>
	/// <returns>The instance of the prefab.</returns>
	GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    /// <summary>
    /// Called to destroy (pool) an GameObject.
    /// </summary>
    /// <param name="gameObject">The instance to destroy.</param>
    void Destroy(GameObject gameObject);
}
