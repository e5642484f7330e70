/*
 * Each time the object is enabled, the Image fill restarts at 1 and a coroutine drains it, then
 * closes Game_Manager's respawn dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fade_out : MonoBehaviour {
    Image img;
    float fill_amount = 1;

	// Use this for initialization
	void OnEnable () {
        fill_amount = 1;
        img = GetComponent<Image>();

        img.fillAmount = fill_amount;
        StartCoroutine("_Update");
	}

    IEnumerator _Update() {
        while (fill_amount > 0) {
            // At 0.003 per step, the fill takes about 334 steps to reach 0, one step per frame,
            // which is about 5.6 s at 60 frames per second.
            fill_amount -= 0.003f;
            img.fillAmount = fill_amount;

            yield return new WaitForSeconds(0f);
        }

        Game_Manager.instance.Respawn_dialogue(false);
        StopAllCoroutines();
    }
}
