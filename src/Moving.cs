using UnityEngine;

public class Moving : MonoBehaviour {

	private Animator _ani;

	// Use this for initialization
	void Start () {
		//set anim
		_ani=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// GameManager sets "moving" on a miss and clears it one second later.
	/// </summary>
	public void MovingCamera(){
		_ani.SetBool ("moving", true);
	}

	public void StopMovingCamera(){
		_ani.SetBool ("moving",false);
	}
}
