/*
 * Grid tile that drops into place, carries a pooled item (coin, decoration, flag, speed mark or
 * destination) and sinks away when done. Init picks the item by tile type and wires the item's
 * Show and Hide into the tile's one-shot callbacks. The drop tween from SetPosition shows the item
 * when it finishes, while HideSelf, StopAll or a landing in ColliderTile hide it. Each callback
 * is cleared after it fires, so an item is shown or hidden only once per use.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Tile : MonoBehaviour {

    public Int32 m_Row;
    public Int32 m_Colum;

    public Animator m_Animator;
    public Transform m_Transform;
	public MapManager mapManager;
	public TileType tileType;

	public Action<Transform> OnShowTile;

	public Action OnHideTile;

	/// <summary>
	/// Fires and clears any hide callback left from the tile's previous use, and drops a show
	/// callback its unfinished drop left, before a new item is attached; tile types without a case
	/// attach nothing.
	/// </summary>
	public void Init(Int32 row,Int32 column,MapManager mapManager,TileType tileType){
		this.m_Row = row;
		this.m_Colum = column;
		this.mapManager = mapManager;
		this.tileType = tileType;

		if (OnHideTile != null) {
			OnHideTile ();
			OnHideTile = null;
		}
		OnShowTile = null;
		switch(tileType){
		case TileType.decoration:
			AddDecoration ();
			break;
		case TileType.Destination:
			AddDestination ();
			break;
		case TileType.point:
			AddPoint ();
			break;
		case TileType.changespeedmark:
			AddChangeSpeedMark ();
			break;
		case TileType.Flag:
			AddFlag ();
			break;
		}

	}

	/// <summary>
	/// Pauses running tweens, then starts 3 units above pos and drops to it in 0.35 s; the item
	/// appears only when the drop finishes.
	/// </summary>
	public void SetPosition(Vector3 pos){
		m_Transform.DOPause ();
		m_Transform.position = pos + new Vector3 (0, 3, 0);
		m_Transform.DOMove (pos, 0.35f).onComplete += OnShowComplete;

	}

	public void OnShowComplete(){
		if (OnShowTile != null) {
            OnShowTile (m_Transform);
			OnShowTile = null;
		}


	}

    /// <summary>
    /// Sinks 5 units over 0.5 s; when that completes, the item is hidden, the tile is deactivated
    /// and it is returned to the map manager's pool.
    /// </summary>
    public Tile HideSelf(){
		m_Transform.DOMoveY (m_Transform.position.y - 5, 0.5f).onComplete += OnHideComplete;
        return this;
    }

	void OnHideComplete(){
		if (OnHideTile != null) {
			OnHideTile ();
			OnHideTile = null;
		}
		gameObject.SetActive (false);
		mapManager.AddToPool (this);
	}

	/// <summary>
	/// Stops at once without waiting for a tween and, unlike HideSelf, does not return the tile to
	/// the pool.
	/// </summary>
	public void StopAll(){
		m_Transform.DOPause ();
		if (OnHideTile != null) {
			OnHideTile ();
			OnHideTile = null;
		}
		transform.gameObject.SetActive (false);
	}

	public void AddDecoration(){
		// Random.Range with ints excludes the upper bound, so an ItemCount of 4 yields 1 to 4 and
		// the names decoration1 to decoration4.
		var index = UnityEngine.Random.Range (1, GameManager.Instance.m_SceneDefine.ItemCount+1);
		var tileBase = GameManager.Instance.m_MapManager.GetTileBase (index, "decoration" + index, GameManager.Instance.m_SceneDefine.Name);
		tileBase.gameObject.SetActive (false);
		this.OnShowTile += tileBase.Show;
		this.OnHideTile += tileBase.Hide;
	}

	public void AddPoint(){
		var tileBase = GameManager.Instance.m_MapManager.GetTileBase (MapManager.POINT_ID, "Coin", "Coin");
		tileBase.gameObject.SetActive (false);
		this.OnShowTile += tileBase.Show;
		this.OnHideTile += tileBase.Hide;
	}


	public void AddChangeSpeedMark(){
		var tileBase = GameManager.Instance.m_MapManager.GetTileBase (MapManager.CHANGE_SPEED_MARK_ID, "ChangeSpeedMark", "Game");
		tileBase.gameObject.SetActive (false);
		this.OnShowTile += tileBase.Show;
		this.OnHideTile += tileBase.Hide;
	}

	public void AddFlag(){
		var tileBase = GameManager.Instance.m_MapManager.GetTileBase (MapManager.FLAG_ID, "Flag", "Flag");
		tileBase.gameObject.SetActive (false);
		this.OnShowTile += tileBase.Show;
		this.OnHideTile += tileBase.Hide;
	}

	public void AddDestination(){
		var tileBase = GameManager.Instance.m_MapManager.GetTileBase (MapManager.DESTINATION_ID, "Destination", "Game");
		tileBase.gameObject.SetActive (false);
		this.OnShowTile += tileBase.Show;
		this.OnHideTile += tileBase.Hide;
	}

	void Start () {
	    gameObject.name = GameManager.Instance.m_SceneDefine.Name;
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Replays the jump animation from its first frame; the coin effect plays only for point tiles
	/// and only while an item is still attached.
	/// </summary>
	public void ColliderTile(){
		this.m_Animator.Play ("jump", 0, 0);
		if (OnHideTile != null) {
			if (tileType == TileType.point) {
				mapManager.ShowCoinEffect (m_Transform.position);
			}
			OnHideTile ();
			OnHideTile = null;
		}
	}
}
