/*
 * Fills a UI slider by 1.0 over about a hundred frames. A coroutine started in Start adds 0.00001
 * per step and yields one frame every 1000 steps.
 */
using System.Collections;
using UnityEngine;

public class myloopupdate_ui : MonoBehaviour {
    private float ss;
    private float once = -1;
    public GameObject slider;
    void Start () {
        StartCoroutine(go_loop());
    }
    IEnumerator go_loop() {
        int s = 1;
        for(int i = 0;i<100000; i++) {
            slider.GetComponent<UnityEngine.UI.Slider>().value += 0.00001f;
            if(i/1000f == s) {
                s++;
                yield return 0;
            }
        }
        Debug.Log("done");
    }


    void Update () {

    }
}
