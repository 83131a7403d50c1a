/*
 * Starts the first animation of this object's PackedSprite when there is one; nothing else runs.
 */
using UnityEngine;

public class SoulsTwister : MonoBehaviour {
    public float angularSpeed = 0;
    public Vector3 axis = new Vector3(0.0f,0.0f,1.0f);
	// Use this for initialization
	void Start () {
        PackedSprite packedSprite = GetComponent <PackedSprite>();
        if (packedSprite != null)
        {
            packedSprite.PlayAnim(0);
        }
	}
}
