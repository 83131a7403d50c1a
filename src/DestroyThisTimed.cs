/*
 * Once lifetime seconds have passed after Start, the object is destroyed; any PlayingSound found
 * on it or its children goes back to the sounds pool first.
 */
using UnityEngine;

public class DestroyThisTimed : MonoBehaviour {
	public float lifetime = 5.0f;
	float startTime = 0.0f;

	void Start() {
		startTime = Time.time;
	}
	
	void Update () {
		if (Time.time > (startTime + lifetime)) {
			PlayingSound sound = transform.GetComponentInChildren<PlayingSound>();
			if (sound != null)
			{
				PoolsAggregator.instance.soundsPool.recycleGameObject(sound.gameObject);
			}

			Destroy(gameObject);
		}
	}
}
