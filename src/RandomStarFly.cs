/*
 * Spawns a shooting star every 3 to 8 seconds. Its x is within 10 units of the sun's x and its
 * height is between -2 and 4. It is turned toward the sun's x at a random height from -4 to 4,
 * then reset to start its flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomStarFly : MonoBehaviour {
    public GameObject mStarFly;
    public Transform mSunTrasform;
    public Transform mParentTransform;

    void Start() {
        StartCoroutine(RandomStar());
	}
	
	void Update() {
	}

    IEnumerator RandomStar() {
        while(true) {
            yield return new WaitForSeconds(Random.Range(3f, 8f));

            Vector3 pos = new Vector3(Random.Range(mSunTrasform.position.x - 10f, mSunTrasform.position.x + 10f), Random.Range(-2f, 4f));

            GameObject o = Instantiate(mStarFly, pos, Quaternion.Euler(0, 0, LookAtToPoint.LookAt(pos, new Vector3(mSunTrasform.position.x, Random.Range(-4f, 4f)))));
            o.GetComponent<StarFly>().Reset();
        }
    }
}
