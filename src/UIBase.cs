using UnityEngine;

public class UIBase : MonoBehaviour {

    public virtual void ReceiveMessage(object[] messages)
    {

    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
