/*
 * Point tile whose Hide returns it to the map's decoration pool and deactivates it after
 * JUMP_DELAY_TIME.
 */
using UnityEngine;
using System.Collections;

public class Point : TileBase
{
    public override void Hide()
    {
        // Activated first so the hide coroutine can start.
        gameObject.SetActive(true);
        this.StopAllCoroutines();
        StartCoroutine(HideSelf());
        GameManager.Instance.m_MapManager.HideDecoration(this);
        base.Hide();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator HideSelf()
    {
        yield return new WaitForSeconds(MapManager.JUMP_DELAY_TIME);
        gameObject.SetActive(false);
    }

}
