// Replacement for NGUI (UILabel, UISprite, TweenPosition): only what GameManager uses, written for this project.
using UnityEngine;
using AnimationOrTween;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
}

public class TweenPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	private float factor;
	private Direction direction = Direction.Reverse;

	public void PlayForward () {
		direction = Direction.Forward;
	}

	public void PlayReverse () {
		direction = Direction.Reverse;
	}

	// Moves the transform from `from` to `to` (or back) as frames pass, over the duration.
	void Update () {
		factor = System.Math.Clamp(factor + (int)direction * Time.deltaTime / duration, 0f, 1f);
		transform.localPosition = from + (to - from) * factor;
	}
}
