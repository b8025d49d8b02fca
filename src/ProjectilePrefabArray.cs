using UnityEngine;


public class ProjectilePrefabArray : MonoBehaviour {

    /// <summary>
    /// Set in Start, so it is still null for anything reading it before the first frame.
    /// </summary>
    public static ProjectilePrefabArray instance = null;
	public GameObject[] prefabs;

	void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
