/*
 * Declares callbacks for streaming a view's state and for supplying and recycling prefab
 * instances.
 */
using UnityEngine;

public interface IPunObservable {
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public interface IPunPrefabPool {
	GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
	void Destroy(GameObject gameObject);
}
