/*
 * One entry of a UIList; the list keeps its Index. Init indexes the item's own marked widgets and
 * activates it, and mInited makes every later call return at once, so the widget map is filled
 * only once.
 */
#region using

using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Windows.Speech;
using Zalvora.Common;
using Zalvora.Event;

#endregion

namespace Zalvora.UI
{
	public class UIListItem : UIObject
	{
        public int Index
        {
            get;
            set;
        }

        public int ID
        {
            get;
            set;
        }
        
        public void Init()
        {
            if (mInited)
            {
                return;
            }

            FindAllCanHandleWidget(transform);

            SetActive(true);

            mInited = true;
        }

        public void SetActive(bool actived)
        {
            if (null != this.gameObject)
            {
                this.gameObject.SetActive(actived);
            }
        }

        private bool mInited = false;
	}
}
