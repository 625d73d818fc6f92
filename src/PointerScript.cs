using UnityEngine;

public partial class PointerScript : MonoBehaviour {
	int exits;

	public void Start () {
	
	}
	
	public void Update () {
        // Counts frames; on the second Update the object destroys itself.
        exits = exits + 1;
        if (exits >= 2) Destroy(this.gameObject);
	}
}
