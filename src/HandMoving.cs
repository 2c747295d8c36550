/*
 * Each frame this script places its object in world space so that it follows the mouse pointer on
 * screen, measured from a fixed reference point on screen.
 */
using UnityEngine;

public class HandMoving : MonoBehaviour {

	private Transform m_transform;

	public float speed=3;
	private float timer;
	private bool isDead;
	public bool isMoving;

	private Vector3 startPos_x;
	private Vector3 mouseStartPos=new Vector3(337.5f,202.5f,0);
	private Vector2 handPos;
	private Camera _camera;


	// Use this for initialization
	void Start () {

		m_transform=GetComponent<Transform>();
		startPos_x=m_transform.localPosition;
		_camera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		// The x offset is mirrored, so moving the mouse right moves the object left. With the
		// pointer at mouseStartPos, the position is x = 1.35*pixelWidth/800 and y = 1.6, at a
		// fixed z of 20.99.
		m_transform.position=new Vector3(
			(mouseStartPos.x-Input.mousePosition.x)*7.27f/_camera.pixelWidth+1.35f*_camera.pixelWidth/800,
			(Input.mousePosition.y-mouseStartPos.y)*3.9f/_camera.pixelHeight+1.6f,
			20.99f
		);
	}


}
