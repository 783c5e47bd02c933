// iTween の代わり(small working replacement): Hash と MoveTo だけ。MoveTo は "x" / "y" へ毎秒 "speed" で
// フレームごとに動かす(ほかのキーは使わない)。
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	public static void MoveTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().args = args;
	}
	void Update() {
		Vector3 position = transform.position;
		Vector3 goal = new Vector3(args.ContainsKey("x") ? (float)args["x"] : position.x, args.ContainsKey("y") ? (float)args["y"] : position.y, position.z);
		transform.position = Vector3.MoveTowards(position, goal, (float)args["speed"] * Time.deltaTime);
	}
}
