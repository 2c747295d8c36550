/*
 * This script drives the ball through a shot. Once the GameManager reports play, it whistles, and
 * after 1.5 seconds it starts the shooter. When a shot is requested, it picks a random animation
 * path and then spins the ball. Triggers push or remove the ball and set GameManager flags, and a
 * wall collision records its end position.
 */
using UnityEngine;

public class HitGoalkeeper : MonoBehaviour {

	private Rigidbody _rigid;
	private Animator _ani;

	private GameManager _gm;
	public float timer;
	private bool flag;
	private bool isCollider;

	private shoot _shooter;

	private bool isRight;

	void Awake(){
		_ani = GetComponent<Animator> ();
		_rigid = GetComponent<Rigidbody> ();

		_gm = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		_shooter=GameObject.FindGameObjectWithTag("Shooter").GetComponent<shoot>();
		// This starts true so that the whistle plays only once, on the first frame that play is
		// active.
		isRight = true;
	}

	// Update is called once per frame
	void Update () {

		if (isRight && _gm.isPlay) {
			_gm._as.PlayOneShot(_gm.Whistle);
			isRight=false;
		}

		if (_gm.isPlay) {
						timer += Time.deltaTime;
						// The flag makes StartShoot run only once per ball, and it also turns on
						// the spin below.
						if (timer >= 1.5f && !flag) {
								_shooter.StartShoot ();
								flag = true;
						}
						if (_gm.isShoot) {
								_shooter.EndShoot ();
								_gm._as.Play ();
								RadianChoose (0, _gm.max);
								_ani.speed = _gm.speed;
								// Clearing isShoot consumes the request, so this block runs only
								// once for each shot.
								_gm.isShoot = false;
						}

						if (flag) {
								transform.Rotate (Vector3.up * 8f);
						}
				}
	}

	void OnCollisionEnter(Collision other){
		// The final position is stored and isBreak is set before the object is destroyed.
		if (other.collider.tag == "Wall") {
			Debug.Log("WALL");
			_ani.Stop();
			_gm.EndPos=transform.position;
			_gm.isBreak=true;
			Destroy(gameObject);

		}
	}

	void OnTriggerEnter(Collider other){
		// Only the first trigger is handled. A Ground trigger always gets through and clears the
		// latch.
		if (!isCollider || other.tag == "Ground") {
						isCollider = true;
						switch (other.tag) {
			case "Left_Hand":
				Debug.Log("Left_Hand");
				_ani.Stop();
				_rigid.AddForce(70f,400f,50);
				break;
			
			case "Right_Hand":
				Debug.Log("Right_Hand");
				_ani.Stop();
				_rigid.AddForce(-70f,400f,50);
				break;
			
			case "UpMiss":
				Debug.Log ("Up_Miss");
				_ani.Stop ();
				_rigid.AddForce (0, 420f, 80f);
				break;

			case "Hand":
				Debug.Log("Hand");
				_ani.Stop();
				_rigid.AddForce(0,320f,-25f);
				_gm.isHand=true;
				break;

			case "Catch":
				Debug.Log("Catch");
				_ani.Stop();
				_gm.isCatch=true;
				Destroy(gameObject);
				break;
			case "Ground":
				isCollider=false;
				break;



			}
				}

	}

	/// <summary>
	/// Random.Range with int bounds excludes max. A max of 8 picks from 0 to 7, and any value above
	/// 7 sets no animation.
	/// </summary>
	private void RadianChoose(int min, int max){


		int i=Random.Range(min,max);
		Debug.Log (i);
		switch (i) {
		case 0:
			_ani.SetBool ("straight", true);
			Debug.Log ("straight"+_ani.GetBool ("straight"));
			break;
		case 1:	
			_ani.SetBool ("straight_1", true);
			Debug.Log ("straight_1"+_ani.GetBool ("straight_1"));
			break;
		case 2:	
			_ani.SetBool ("right_low", true);
			Debug.Log ("right_low"+_ani.GetBool ("right_low"));
			break;
		case 3:	
			_ani.SetBool ("right_center", true);
			Debug.Log ("right_center"+_ani.GetBool ("right_center"));
			break;
		case 4:	
			_ani.SetBool ("right_high", true);
			Debug.Log ("right_high"+_ani.GetBool ("right_high"));
			break;
		case 5:	
			_ani.SetBool ("left_low", true);
			Debug.Log ("left_low"+_ani.GetBool ("left_low"));
			break;
		case 6:	
			_ani.SetBool ("left_center", true);
			Debug.Log ("left_center"+_ani.GetBool ("left_center"));
			break;
		case 7:	
			_ani.SetBool ("left_high", true);
			Debug.Log ("left_high"+_ani.GetBool ("left_high"));
			break;
		
		}
	}
}
