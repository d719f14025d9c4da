/*
 * Pooled tile item: Show parents it to a tile and drops it from one unit up over 0.3 s, Hide
 * deactivates it, and isUsing records which state it is in.
 */
using DG.Tweening;
using UnityEngine;
public abstract class TileBase:MonoBehaviour {
    public Transform m_Transform;
    public int m_id;

    public bool isUsing;

     public void  Init(int id){
        m_id = id;
    }

	public virtual void Show(Transform parent){
		this.isUsing = true;
		StopAllCoroutines ();
		this.m_Transform.SetParent(parent);
		m_Transform.gameObject.SetActive (true);
		m_Transform.localScale = Vector3.one;
		m_Transform.localPosition = new Vector3 (0, 1, 0);
		m_Transform.DOLocalMoveY (0f, 0.3f);
	}

	public virtual void Hide(){
		this.isUsing = false;
		this.m_Transform.gameObject.SetActive (false);
	}
}
