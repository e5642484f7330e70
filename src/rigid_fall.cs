/*
 * Holds a platform frozen in place until an object tagged Player stays in contact, then lets
 * gravity take it. reset_transform puts it back at local position x, y, z with no rotation and
 * freezes it again.
 */
using UnityEngine;

public class rigid_fall : MonoBehaviour {

    int delay;

    public float x, y, z;

    void OnCollisionExit(Collision col) {
        if (col.gameObject.tag == "Player") {
            delay = 0;
        }
    }

    void OnCollisionStay(Collision coll) {
        Debug.Log("coll");
        if (coll.gameObject.tag == "Player") {
            
            fall_obj();
        }
    }

    void fall_obj() {
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

    public void reset_transform() {
        GetComponent<Rigidbody>().useGravity = false;
        // x, y and z must hold the starting local position, set in the inspector.
        transform.localPosition = new Vector3(x, y, z);
        transform.localRotation = Quaternion.identity;
        freez_rig();
    }

    void freez_rig() {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
}
