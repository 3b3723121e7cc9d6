using UnityEngine;

// Drifts a background animation sideways across the screen while the game runs
public class AnimationObjectStrafe : MonoBehaviour {
	public MenuControlScript MCS;
	public float strafeSpeed = 1.5f;
	private float direction;

	// a random height above the screen, on the left or the right edge
	public void setStartPos () {
		direction = Random.Range(0, 2) == 0 ? 1 : -1;
		transform.position = new Vector3(-direction * 6f, Random.Range(10f, 20f), transform.position.z);
	}

	void Update () {
		if (MCS.CurrentMenuState == MenuControlScript.MenuState.closed) {
			transform.Translate(Vector3.right * direction * strafeSpeed * Time.deltaTime);
		}
	}
}
