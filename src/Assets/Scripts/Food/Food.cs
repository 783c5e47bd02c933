using UnityEngine;
using System.Collections;

public class Food : MonoBehaviour {
	private float speed = 0.1f;
	private float distance;
	private	GameObject	mousePosObj;
	private	bool		isStartDestroy;

	// Use this for initialization
	void Start () {
		mousePosObj = GameObject.Find("mouse_pos");
		
		distance = 0.1f;
	}
	
	// Update is called once per frame
	void Update () {	
		if(isStartDestroy){
			return;
		}

		//位置を取得
		if(Vector2.Distance(transform.position, mousePosObj.transform.position) < distance) {
			//エサが食べられた処理
			FindObjectOfType<FoodManager>().EatFood ();
			FindObjectOfType<FoodManager>().MinusCurrentFood (this.gameObject);
			StartCoroutine (DelayDestroy ());
		}
	}
	/// <summary>
	/// Delay the destroy.
	/// </summary>
	IEnumerator DelayDestroy(){	
		isStartDestroy = true;
		yield return new WaitForSeconds (0.1f);
		Destroy (this.gameObject);
	}
}
