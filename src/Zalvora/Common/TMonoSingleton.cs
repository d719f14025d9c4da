/*
 * Unity singleton base: S finds the instance in the scene, or else creates the GameObject at the
 * path that the class's TMonoSingletonAttribute gives, such as "[Tools]/GameCenterHelper", adds T
 * to it and keeps it across scenes. OnSingletonInit runs once for each instance S hands out.
 */
using System;
using UnityEngine;

namespace Zalvora.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TMonoSingletonAttribute : Attribute
    {
        public string AbsolutePath { get; private set; }

        public TMonoSingletonAttribute(string path)
        {
            AbsolutePath = path;
        }
    }

    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T m_Instance;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType<T>();
                    if (m_Instance == null)
                    {
                        m_Instance = CreateAtPath().AddComponent<T>();
                    }
                    m_Instance.OnSingletonInit();
                }
                return m_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }

        private static GameObject CreateAtPath()
        {
            TMonoSingletonAttribute attribute = (TMonoSingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TMonoSingletonAttribute));
            string[] names = (attribute != null ? attribute.AbsolutePath : typeof(T).Name).Split('/');
            GameObject go = GameObject.Find("/" + names[0]);
            if (go == null)
            {
                go = new GameObject(names[0]);
            }
            for (int i = 1; i < names.Length; i++)
            {
                GameObject child = GameObject.Find("/" + string.Join("/", names, 0, i + 1));
                if (child == null)
                {
                    child = new GameObject(names[i]);
                    child.transform.SetParent(go.transform);
                }
                go = child;
            }
            DontDestroyOnLoad(go);
            return go;
        }
    }
}
