/*
 * Kept as a singleton set in Start. reset_position calls reset_transform on every non-null
 * fall_objs entry, and each entry must carry a rigid_fall component.
 */
using UnityEngine;

public class reset_rigid_positions : MonoBehaviour {
    public static reset_rigid_positions instance;
    public GameObject[] fall_objs;

    void Start() {
        instance = this;
    }

   public void reset_position() {
        foreach (GameObject obj in fall_objs) {
            if(obj)
            obj.GetComponent<rigid_fall>().reset_transform();
        }
    }

}
