/*
 * A container that owns its item children. On Awake it collects and numbers the existing
 * UIListItem children, AddItem clones ItemPrefab under the list, and DeleteItemByIndex removes one
 * item and renumbers the rest. Each item's GameObject name is its Index written as four digits.
 */
#region using

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Windows.Speech;
using Zalvora.Common;
using Zalvora.Event;

#endregion

namespace Zalvora.UI
{
	public class UIList : UIMark
	{
        public int Count
        {
            get { return mListItem.Count; }
        }

        public GameObject ItemPrefab;

        UnityEngine.UI.GridLayoutGroup mUIGrid;

        /// <summary>
        /// The order here is the item order; RefreshItem derives each Index and name from it.
        /// </summary>
        List<UIListItem> mListItem = new List<UIListItem>();
        
        public UIListItem AddItem()
        {
            if (null != ItemPrefab)
            {
                GameObject item = GameObject.Instantiate(ItemPrefab) as GameObject;

                if (null == item)
                {
                    Debug.LogError(ItemPrefab.name + "not a gameobject");
                    return null;
                }

                item.transform.SetParent(this.transform);

                // Zero offsets stretch the item to its anchors and reset its position; scale is
                // reset because SetParent keeps the world scale.
                item.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                item.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                item.transform.localScale = Vector3.one;

                UIListItem itemObj = item.GetComponent<UIListItem>();

                if (null == itemObj)
                {
                    itemObj = item.AddComponent<UIListItem>();
                }

                // The new item goes last, so a list of three items names it "0003" with Index 3,
                // as RefreshItem would.
                itemObj.name = string.Format("{0:0000}", mListItem.Count);

                itemObj.Index = mListItem.Count;

                itemObj.Init();

                mListItem.Add(itemObj);

                return itemObj;
            }
            return null;
        }

        public void DeleteItemByIndex(int index)
        {
            if (index >= 0 && index < mListItem.Count)
            {
                // Destroy takes effect at frame end, but the item leaves the list and the rest are
                // renumbered now: deleting index 1 of 0000–0002 leaves 0000 and 0001.
                GameObject.Destroy(mListItem[index].gameObject);
                mListItem.RemoveAt(index);
                RefreshItem();
            }
        }
        
        public UIListItem GetItemByIndex(int index)
        {
            if (index >= 0 && index < mListItem.Count)
            {
                return mListItem[index];
            }
            return null;
        }
        
        void Awake()
        {
            // Only direct children are scanned, and items are kept in child order.
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform child         = transform.GetChild(i);
                UIListItem itemObj      = child.GetComponent<UIListItem>();
                if (null != itemObj)
                {
                    itemObj.Init();
                    mListItem.Add(itemObj);
                }
            }

            RefreshItem();
        }
        
        void RefreshItem()
        {
            for (int i = 0; i < mListItem.Count; ++i)
            {
                mListItem[i].name = string.Format("{0:0000}", i);
                mListItem[i].Index     = i;
            }
        }
	}
}
