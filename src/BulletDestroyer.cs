/*
 * Destroys its object two seconds after its first Update, scheduling only once.
 */
using UnityEngine;

public class BulletDestroyer : MonoBehaviour {

	void Update () {
        if (!IsInvoking("AutoDestruct")) Invoke("AutoDestruct", 2.0f);
    }

    void AutoDestruct() {
        Destroy(gameObject);
    }
}
