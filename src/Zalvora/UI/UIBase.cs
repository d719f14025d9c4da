/*
 * Base for UI panels: Unity lifecycle messages are forwarded to virtual hooks that subclasses
 * override, and visibility, message handlers and teardown are handled here. Setup runs in a fixed
 * order: marked widgets are indexed, UIFactory picks a behaviour object by GameObject name and it
 * is initialised, then InitUI runs and the panel is shown. Showing and hiding report page begin
 * and end to UmengService. On destruction the panel closes if still active, releases its widget
 * map and behaviour, drops its message handlers and removes itself from UIManager.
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
    public class UIBase : UIObject
    {
        private void Awake()
        {
            OnAwake();
        }

        private void Start()
        {
            InnerInit();
            OnStart();
        }

        void Update()
        {
            OnUpdate();
        }

        private void LateUpdate()
        {
            OnLateUpdate();
        }

        void FixedUpdate()
        {
            OnFixedUpdate();
        }
        
        void OnDestroy()
        {
            // Close hides the panel before anything else, so Close(false) runs OnClose once, and
            // Close(true) arrives here with the panel inactive and skips OnClose.
            if (this.gameObject != null && this.gameObject.activeSelf)
            {
                OnClose();
            }

            DestroyUI();

            if (mDicUINameToTrans != null)
            {
                mDicUINameToTrans.Clear();
            }

            if (m_uiBehavior != null)
            {
                m_uiBehavior.Clear();
            }

            // Removes only the ids that RegisterSelf recorded.
            UnRegisterSelf();

            TSingleton<UIManager>.S.InternalRemoveMenu(this);
            
            Debug.Log(name + " unLoad Success");
         
        }
        
        public void Close(bool destroy = false)
        {
            SetVisible(false);
            // Destroying skips the OnClose call below; DestroyUI and the rest of OnDestroy run
            // instead.
            if (destroy == true)
            {
                GameObject.Destroy(this.gameObject);
            }
            else
            {
                OnClose();
            }
        }

        public void SetVisible(bool visible)
        {
            if (null == gameObject)
            {
                return;
            }
            
            gameObject.SetActive(visible);
            
            // OnShow runs on every call with true, even when the panel was already visible.
            if (visible)
            {
                UmengService.PageBegin(name);
                OnShow();
            }
            else
            {
                UmengService.PageEnd(name);
            }
        }
        
        public void ClickBackButton()
        {
            OnClickSpecialBackButton();
        }
        
        public virtual bool CanBeClosed
        {
            get { return true; }
        }
        
        public virtual bool IsTopUI
        {
            get { return false; }
        }
        
        void InnerInit()
        {
            // Widgets are indexed before InitUI, so subclasses can look them up by name there.
            FindAllCanHandleWidget(this.transform);
            
            // The behaviour is chosen by GameObject name; a name with no case in UIFactory leaves
            // the panel without one.
            m_uiBehavior = TSingleton<UIFactory>.S.CreateUIBehavior(this.name);

            if (m_uiBehavior != null)
            {
                m_uiBehavior.InitField();
            }

            InitUI();
            // Shown last, so OnShow sees the state that InitUI set up.
            SetVisible(true);
            
        }
        
        protected virtual void OnAwake() { }
        protected virtual void OnStart() { }

        protected virtual void InitUI() {}
        protected virtual void ProcessMsg(MsgEventArgs args) {}
        protected virtual void RegisterUIEvent() {}

        protected virtual void OnUpdate() {}
        protected virtual void OnLateUpdate() {}
        protected virtual void OnFixedUpdate() {}

        protected virtual void OnShow() {}
        protected virtual void OnClose() {}
        protected virtual void DestroyUI() {}
        
        protected virtual void OnClickSpecialBackButton() { }

        protected void SetUIBehavior(IUIBehavior uiBehavior)
        {
            m_uiBehavior = uiBehavior;
            m_uiBehavior.InitField();
        }

        protected void RegisterMsg<T>(T msgId) where T : IConvertible
        {
            TSingleton<UIManager>.S.RegisterMsg<T>(msgId, this.ProcessMsg);
        }
        
        protected void RegisterSelf(ushort[] msgIds)
        {
            // Kept so that UnRegisterSelf, called from OnDestroy, removes the same handlers.
            mMsgIds = msgIds;
            for (int i = 0; i < msgIds.Length; ++i)
            {
                TSingleton<UIManager>.S.RegisterMsg<ushort>(msgIds[i], this.ProcessMsg);
            }
        }

        protected ushort[] mMsgIds = null;

        protected void SendMsg<T>(T msgId, MsgEventArgs args) where T : IConvertible
        {
            // Overwrites any sender the caller set with this panel's GameObject name; args must
            // not be null.
            args.Sender = this.name;
            TSingleton<UIManager>.S.SendMsg<T>(msgId, args);
        }

        protected void UnRegisterSelf()
        {
            if (mMsgIds != null)
            {
                for (int i = 0; i < mMsgIds.Length; ++i)
                {
                    TSingleton<UIManager>.S.UnRegisterMsg<ushort>(mMsgIds[i], this.ProcessMsg);
                }
            }
        }

        protected virtual bool mUnloadAll
        {
            get { return false; }
        }

        protected IUIBehavior m_uiBehavior = null; 
    }
}
