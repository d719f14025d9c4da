/*
 * Base for panels and list items that finds named widgets. FindAllCanHandleWidget walks the
 * hierarchy and stores every UIMark child by GameObject name, and the Get overloads look them up.
 * Names must be unique within one owner.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalvora.UI
{
    public class UIObject : MonoBehaviour
    {
        protected Dictionary<string, Transform> mDicUINameToTrans = new Dictionary<string, Transform>();
        
        public T Get<T>(string strUIName)
        {
            // On a miss this logs an error and returns default(T), which is null for components.
            if (mDicUINameToTrans.ContainsKey(strUIName))
            {
                return mDicUINameToTrans[strUIName].GetComponent<T>();
            }
            else
            {
                Debug.LogError("sprite: '" + strUIName + "' not found!!!");
            }
            return default(T);
        }
        
        public Transform Get(string strUIName)
        {
            if (mDicUINameToTrans.ContainsKey(strUIName))
            {
                return mDicUINameToTrans[strUIName];
            }
            else
            {
                return null;
            }
        }
        
        protected void FindAllCanHandleWidget(Transform trans)
        {
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform child = trans.GetChild(i);
                UIMark UI = child.GetComponent<UIMark>();

                if (null != UI)
                {
                    // The first widget with a given name wins; later ones are only logged.
                    if (mDicUINameToTrans.ContainsKey(child.name))
                    {
                        Debug.LogError("Repeat Id: " + child.name);
                    }
                    else
                    {
                        mDicUINameToTrans.Add(child.name, child);
                    }

                    // A list's subtree is left to its items, whose Init indexes their own widgets,
                    // so item widgets never enter the owner's map.
                    if (typeof(UIList).IsAssignableFrom(UI.GetType()))
                    {
                        continue;
                    }
                }

                FindAllCanHandleWidget(child);
            }
        }
    }
}
