/*
 * Short logging calls: i for information, e for errors, through Unity's Debug.
 */
using UnityEngine;

namespace Zalvora.Common
{
    public static class Log
    {
        public static void i(string msg)
        {
            Debug.Log(msg);
        }

        public static void e(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
