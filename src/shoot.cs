/*
 * StartShoot and EndShoot toggle the Animator's shoot bool; ShootBall sets isShoot on the
 * GameManager found by tag in Start, so Start must run first.
 */
using UnityEngine;

public class shoot : MonoBehaviour {

	private GameManager _gm;
	private Animator _ani;

	// Use this for initialization
	void Start () {
		_gm=GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		_ani=GetComponent<Animator>();
	}

	public void ShootBall(){
		_gm.isShoot = true;
	}
	public void StartShoot(){
		_ani.SetBool ("shoot", true);
	}
	public void EndShoot(){
		_ani.SetBool ("shoot",false);
	}
}
