/*
 * Moves the object each frame in the mode chosen by obj_status. It spins at x, y, z degrees per
 * second, bobs vertically above center_val, or, once move_once_ is true, eases toward height y.
 */
using UnityEngine;

public class rotate_ : MonoBehaviour {
    public enum status { rotate, move, move_once };

    public float x, y, z;
    float delta_val;

    public float ping_pong_val;
    public float center_val;

    public status obj_status;
    public float speed;

    [HideInInspector]public bool move_once_;

    void Start() {
        move_once_ = false;
    }

	// Update is called once per frame
	void Update () {
        delta_val = Time.deltaTime;

        if (obj_status == status.rotate) {
            transform.Rotate(x * delta_val, y * delta_val, z * delta_val);
        }
        else if (obj_status == status.move) {
            // PingPong rises from 0 to ping_pong_val and back at 1.2 units per second. With
            // ping_pong_val at 2, each half takes about 1.7 s.
            transform.position = new Vector3(transform.position.x, center_val + Mathf.PingPong(Time.time * 1.2f, ping_pong_val), transform.position.z);
        }
        else if (obj_status == status.move_once && move_once_) {
            // Each frame covers a share of the remaining gap equal to deltaTime times speed, about
            // 5% at speed 3 and 60 fps. The motion slows near y and never lands exactly on it.
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, y, transform.position.z), delta_val*speed);
        }
	}
}
