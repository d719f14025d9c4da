/*
 * Flag item whose Hide also passes itself to the map manager's HideDecoration.
 */
using UnityEngine;

public class RecordFlag : TileBase {

    public override void Hide(){
        base.Hide();
        GameManager.Instance.m_MapManager.HideDecoration(this);
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
