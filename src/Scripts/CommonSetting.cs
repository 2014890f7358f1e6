/*
 * Each frame places the object at screen pixel x, y, z, with y negated so that a larger y moves
 * down.
 */
using UnityEngine;

public class CommonSetting : MonoBehaviour {
	// 画面のピクセル座標（yは下向き）
	public float x;
	public float y;
	public float z;

	void Update () {
		transform.localPosition = new Vector3 (x, -y, z);
	}
}
