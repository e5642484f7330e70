/*
 * When a collider tagged Player enters this trigger, switches on the upcoming_objects group if one
 * is assigned. Nothing here switches it off again.
 */
using UnityEngine;

public class environment_activator : MonoBehaviour {

    public GameObject disable_objects;
    public GameObject upcoming_objects;

    void OnTriggerEnter(Collider coll) {

        if (coll.gameObject.tag == "Player") {
            if (upcoming_objects) {
                upcoming_objects.SetActive(true);

            }
        }
    }


}
